using System;

/// <summary>
/// Where the game's servers are: the game server (ranking, nicknames), the time server and the
/// web server of the scene packages. Each is read from an environment variable when set, else it
/// is this machine (127.0.0.1); the network check follows them.
/// </summary>
public class ServerSetting
{
	/// <summary>
	/// Game server and time server address (GAME_SERVER_HOST).
	/// </summary>
	public static string Host = read("GAME_SERVER_HOST", "127.0.0.1");
	/// <summary>
	/// Folder URL the scene packages are downloaded from (GAME_SCENE_URL).
	/// </summary>
	public static string SceneURL = read("GAME_SCENE_URL", "http://127.0.0.1:8080/apk/");
	/// <summary>
	/// What the network check fetches (CsConst.CHECK_URL, without "http://"): the root of the web
	/// server, at the game server's host and the scene packages' port.
	/// </summary>
	public static string CheckURL = Host + ":" + new Uri(SceneURL).Port + "/";
	/// <summary>
	/// UDP port of the time server (GAME_NTP_PORT); NTP's own port 123 needs root.
	/// </summary>
	public static int NtpPort = int.Parse(read("GAME_NTP_PORT", "12300"));

	private static string read(string name, string defaultValue)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? defaultValue : value;
	}
}
