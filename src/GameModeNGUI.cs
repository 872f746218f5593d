/// <summary>
/// The game modes as the NGUI menus name them.
/// </summary>
public class GameModeNGUI
{
	/// <summary>
	/// One player through the story maps.
	/// </summary>
	public const GameMode SINGLE_PLAYER = GameMode.SingleMission;
}
