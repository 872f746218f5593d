/// <summary>
/// One item of a touch slide panel: its height, and drawing itself at the offset the panel gives.
/// </summary>
public interface ITouchSlidePanelView
{
    float Height { get; }

    /// <summary>
    /// Draws the item at x, y inside the panel; clickable is false while a finger drags the list.
    /// </summary>
    void OnDrawView(float x, float y, bool clickable);
}
