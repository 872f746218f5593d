/// <summary>
/// Panels of the start scene. Each name is also the name of the panel object in the scene.
/// </summary>
public enum PanelName
{
	CheckLinePanel,
	CheckNetPanelNoWeb,
	CheckNetPanelWeb,
	MuitGameName,
	MuitGamePass,
}
