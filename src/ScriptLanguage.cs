/// <summary>
/// Language of the game's texts; Default means "follow the device".
/// </summary>
public enum ScriptLanguage
{
	Default,
	Chinese,
	English,
}
