// Stand-in for Unity's Debug: writes the log lines to EngineHost.Log.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			EngineHost.Log(Text(message));
		}

		public static void LogWarning(object message)
		{
			// Unity marks warnings by log type, not text prefix.
			EngineHost.Log("Warning: " + Text(message));
		}

		public static void LogError(object message)
		{
			EngineHost.Log("Error: " + Text(message));
		}

		public static void LogException(Exception exception)
		{
			EngineHost.Log("Exception: " + exception);
		}

		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}
}
