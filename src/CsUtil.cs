/// <summary>
/// Text helpers of the battle screens.
/// </summary>
public class CsUtil
{
	/// <summary>
	/// Seconds as "mm:ss", or "h:mm:ss" from an hour on; below zero counts as zero.
	/// </summary>
	public static string GetFullStrBySeconds(int seconds)
	{
		if (seconds < 0)
		{
			seconds = 0;
		}
		int hours = seconds / 3600;
		int minutes = seconds / 60 % 60;
		int secs = seconds % 60;
		if (hours > 0)
		{
			return string.Format("{0}:{1:00}:{2:00}", hours, minutes, secs);
		}
		return string.Format("{0:00}:{1:00}", minutes, secs);
	}
}
