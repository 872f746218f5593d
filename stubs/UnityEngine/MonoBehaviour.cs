// Stand-in for Unity's MonoBehaviour: a script component; the engine calls its messages
// (Awake, OnEnable, Start, Update, ...) by name and runs its invokes and coroutines.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Hands invokes and coroutines to EngineHost; StartCoroutine by name calls the method, and
	/// when it gives no IEnumerator it logs an error and returns null.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _onEnableCalled;
		internal bool _started;
		internal bool _startQueued;
		internal bool _deferred;

		public void Invoke(string methodName, float time)
		{
			EngineHost.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineHost.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName)
		{
			EngineHost.CancelInvokes(this, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineHost.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = EngineHost.Call(this, methodName, value, true) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return EngineHost.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			EngineHost.StopCoroutines(this, methodName);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.Stop();
		}

		public void StopAllCoroutines()
		{
			EngineHost.StopCoroutines(this, null);
		}
	}
}
