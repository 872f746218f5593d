// Stand-in for Unity's Time: the clock of the frame loop; it advances by EngineHost.DeltaTime each frame.
namespace UnityEngine
{
	public static class Time
	{
		internal static float _time;
		internal static float _deltaTime;
		internal static float _unscaledTime;
		internal static float _unscaledDeltaTime;
		internal static float _fixedTime;
		internal static int _frameCount;
		internal static bool _inFixedStep;
		static float _timeScale = 1f;

		public static float fixedDeltaTime = 0.02f;

		public static float time
		{
			get { return _inFixedStep ? _fixedTime : _time; }
		}

		public static float deltaTime
		{
			get { return _inFixedStep ? fixedDeltaTime : _deltaTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return _unscaledDeltaTime; }
		}

		/// <summary>
		/// Unity reads the real clock here; this stub returns the stored unscaled frame time
		/// instead.
		/// </summary>
		public static float realtimeSinceStartup
		{
			get { return _unscaledTime; }
		}

		public static int frameCount
		{
			get { return _frameCount; }
		}

		public static float timeScale
		{
			get { return _timeScale; }
			set { _timeScale = value < 0f ? 0f : value; }
		}
	}
}
