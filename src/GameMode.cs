/// <summary>
/// How the player entered battle: story maps, the endless challenge, or a multiplayer game.
/// </summary>
public enum GameMode
{
    NormalMode,
    NormalStory,
    SingleMission,
    EndlessChallenge,
    LANGame,
    InterGame,
}
