// Stand-in for Unity's Coroutine: a running IEnumerator of a MonoBehaviour, stepped by the frame loop.
// What it waits for: null (next frame), WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate,
// another Coroutine or IEnumerator (runs nested until it ends), or anything with an isDone flag.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal enum Phase { Update, FixedUpdate, EndOfFrame }

		internal readonly MonoBehaviour _owner;
		internal readonly IEnumerator _routine;
		internal readonly string _methodName;
		readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal bool _done;
		internal Phase _phase = Phase.Update;
		float _resumeTime;
		int _yieldFrame;
		int _yieldFixedStep;
		int _yieldEndOfFrame;
		Coroutine _waitFor;
		object _waitDone;
		PropertyInfo _waitDoneProperty;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			_owner = owner;
			_routine = routine;
			_methodName = methodName;
			_stack.Push(routine);
		}

		internal void Stop()
		{
			_done = true;
		}

		// Tiny slack so that waits ending on a frame boundary are not put off by float rounding.
		internal const float Slack = 1e-4f;

		// Whether the coroutine may go on now, in the given phase of the frame.
		internal bool Ready(Phase phase)
		{
			if (_done || phase != _phase)
				return false;
			if (phase == Phase.Update && Time.frameCount <= _yieldFrame)
				return false;
			if (phase == Phase.FixedUpdate && EngineHost._fixedStepCount <= _yieldFixedStep)
				return false;
			if (phase == Phase.EndOfFrame && EngineHost._endOfFrameCount <= _yieldEndOfFrame)
				return false;
			if (Time.time + Slack < _resumeTime)
				return false;
			if (_waitFor != null && !_waitFor._done)
				return false;
			if (_waitDone != null && !(bool)_waitDoneProperty.GetValue(_waitDone, null))
				return false;
			return true;
		}

		// Runs the coroutine to its next yield.
		internal void Advance()
		{
			_resumeTime = 0f;
			_waitFor = null;
			_waitDone = null;
			_phase = Phase.Update;
			while (!_done && _stack.Count > 0)
			{
				IEnumerator top = _stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (System.Exception e)
				{
					EngineHost.ReportException(e);
					_done = true;
					return;
				}
				if (_done)
					return;
				if (!more)
				{
					_stack.Pop();
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					_stack.Push(nested);
					continue;
				}
				Wait(y);
				return;
			}
			_done = true;
			EngineHost.ResumeWaiters(this);
		}

		internal bool WaitsFor(Coroutine other)
		{
			return !_done && _waitFor == other && _phase == Phase.Update && Time.time + Slack >= _resumeTime;
		}

		void Wait(object y)
		{
			_yieldFrame = Time.frameCount;
			_yieldFixedStep = EngineHost._fixedStepCount;
			_yieldEndOfFrame = EngineHost._endOfFrameCount;
			if (y is WaitForSeconds)
				_resumeTime = Time.time + ((WaitForSeconds)y)._seconds;
			else if (y is WaitForEndOfFrame)
				_phase = Phase.EndOfFrame;
			else if (y is WaitForFixedUpdate)
				_phase = Phase.FixedUpdate;
			else if (y is Coroutine)
				_waitFor = (Coroutine)y;
			else if (y != null)
			{
				PropertyInfo isDone = y.GetType().GetProperty("isDone", BindingFlags.Public | BindingFlags.Instance);
				if (isDone != null && isDone.PropertyType == typeof(bool))
				{
					_waitDone = y;
					_waitDoneProperty = isDone;
				}
			}
		}
	}
}
