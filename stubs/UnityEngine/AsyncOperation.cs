// Stand-in for Unity's AsyncOperation: a load that finishes on a later frame; coroutines may wait on it.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool _isDone;
		internal float _progress;

		public bool allowSceneActivation = true;
		public int priority;

		public bool isDone
		{
			get { return _isDone; }
		}

		public float progress
		{
			get { return _progress; }
		}
	}
}
