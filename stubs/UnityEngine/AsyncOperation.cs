// Stand-in for Unity's AsyncOperation: a load that finishes on a later frame; coroutines may wait on it.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool _isDone;

		public bool isDone
		{
			get { return _isDone; }
		}
	}
}
