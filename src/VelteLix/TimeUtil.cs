using System;

namespace VelteLix
{
	/// <summary>
	/// 时间工具: milliseconds since 1970 by the phone's clock and by the time server.
	/// </summary>
	public class TimeUtil
	{
		private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		/// <summary>
		/// How far the phone's clock may be from the time server's and still count as right.
		/// </summary>
		private const double MaxClockDiffMinutes = 10;

		public static long currentTimeMillis()
		{
			return (long)(DateTime.UtcNow - UnixEpoch).TotalMilliseconds;
		}

		/// <summary>
		/// The time server's time; the phone's when no server answers.
		/// </summary>
		public static long serverTimeMillis()
		{
			return (long)(NetTime.NTPTimeClient.GetInternetTime().ToUniversalTime() - UnixEpoch).TotalMilliseconds;
		}

		/// <summary>
		/// False when the phone's clock was set more than ten minutes away from the time server's.
		/// </summary>
		public static bool LocalTimeIsRight()
		{
			double diff = Math.Abs((DateTime.Now - NetTime.NTPTimeClient.GetInternetTime()).TotalMinutes);
			return diff <= MaxClockDiffMinutes;
		}
	}
}
