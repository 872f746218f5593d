using System;
using System.Net;
using System.Net.Sockets;

namespace NetTime
{
	/// <summary>
	/// Asks a time server (NTP over UDP) for the time, so daily rewards do not follow the phone's
	/// own clock. The servers are CsConst.NTP_HOST_LIST on CsConst.NTP_PORT, each given
	/// CsConst.TIME_TIMEOUT seconds; when none answers the phone's clock is used.
	/// </summary>
	public class NTPTimeClient
	{
		private static readonly DateTime NtpEpoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// The server's time as local time.
		/// </summary>
		public static DateTime GetInternetTime()
		{
			string[] hosts = CsConst.NTP_HOST_LIST;
			for (int i = 0; i < hosts.Length; ++i)
			{
				try
				{
					return queryTime(hosts[i]).ToLocalTime();
				}
				catch (Exception e)
				{
					UnityEngine.Debug.Log("NTP " + hosts[i] + " failed: " + e.Message);
				}
			}
			return DateTime.Now;
		}

		/// <summary>
		/// One client request (version 3, mode 3); the answer's transmit time, in UTC.
		/// </summary>
		private static DateTime queryTime(string host)
		{
			byte[] data = new byte[48];
			data[0] = 0x1B;
			using (UdpClient client = new UdpClient())
			{
				client.Client.ReceiveTimeout = CsConst.TIME_TIMEOUT * 1000;
				client.Connect(host, CsConst.NTP_PORT);
				client.Send(data, data.Length);
				IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
				data = client.Receive(ref remote);
			}
			if (data.Length < 48)
			{
				throw new Exception("short answer");
			}
			// Transmit timestamp: seconds and fraction since 1900, big-endian, at byte 40.
			ulong seconds = ((ulong)data[40] << 24) | ((ulong)data[41] << 16) | ((ulong)data[42] << 8) | data[43];
			ulong fraction = ((ulong)data[44] << 24) | ((ulong)data[45] << 16) | ((ulong)data[46] << 8) | data[47];
			double milliseconds = seconds * 1000.0 + fraction * 1000.0 / 0x100000000L;
			return NtpEpoch.AddMilliseconds(milliseconds);
		}
	}
}
