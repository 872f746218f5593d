/// <summary>
/// Horizontal list driven by a single touch. The exchange window turns it off while a purchase
/// is under way, so the list cannot be dragged until the payment ends.
/// </summary>
public class HorizontalTouchSlidePanel
{
    private bool active = true;

    public bool Active
    {
        get
        {
            return active;
        }

        set
        {
            active = value;
        }
    }
}
