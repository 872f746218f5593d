using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
	/// <summary>
	/// 批处理管理器: runs delayed tasks, ticks the running Timers and sends ENTER_FRAME, once a
	/// frame. It lives on its own object that survives scene loads and counts real time, so tasks
	/// also run while the game is paused with Time.timeScale 0.
	/// </summary>
	public class BatchManager : MonoBehaviour
	{
		private class TaskBean
		{
			public Events evt;
			public Dispatcher.Method method;
			public float time;
		}

		private static BatchManager _instance;
		public static BatchManager instance
		{
			get
			{
				if (_instance == null)
				{
					GameObject go = new GameObject("BatchManager");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<BatchManager>();
				}
				return _instance;
			}
		}

		// The lists outlive the driving object, so a BatchManager made again after the old one was
		// destroyed goes on with the waiting tasks and running timers.
		private static List<TaskBean> _taskList = new List<TaskBean>();
		private static List<Timer> _timerList = new List<Timer>();
		private static List<EventDispatcher> _frameList = new List<EventDispatcher>();
		private float _lastTime = -1f;

		/// <summary>
		/// Calls method with evt (null allowed) once, delay seconds from now. With only set, a task
		/// of the same method that is still waiting is dropped first, so only the latest one runs.
		/// </summary>
		public void addTask(Events evt, Dispatcher.Method method, float delay, bool only = false)
		{
			if (method == null)
			{
				return;
			}
			if (only)
			{
				removeTask(method);
			}
			TaskBean bean = new TaskBean();
			bean.evt = evt;
			bean.method = method;
			bean.time = Time.realtimeSinceStartup + delay;
			_taskList.Add(bean);
		}

		/// <summary>
		/// Drops every waiting task of method.
		/// </summary>
		public void removeTask(Dispatcher.Method method)
		{
			for (int i = _taskList.Count - 1; i >= 0; --i)
			{
				if (_taskList[i].method == method)
				{
					_taskList.RemoveAt(i);
				}
			}
		}

		internal void addTimer(Timer timer)
		{
			if (!_timerList.Contains(timer))
			{
				_timerList.Add(timer);
			}
		}

		internal void removeTimer(Timer timer)
		{
			_timerList.Remove(timer);
		}

		internal void addFrameDispatcher(EventDispatcher dispatcher)
		{
			if (!_frameList.Contains(dispatcher))
			{
				_frameList.Add(dispatcher);
			}
		}

		internal void removeFrameDispatcher(EventDispatcher dispatcher)
		{
			_frameList.Remove(dispatcher);
		}

		void Update()
		{
			float now = Time.realtimeSinceStartup;
			float deltaTime = _lastTime < 0f ? 0f : now - _lastTime;
			_lastTime = now;
			// Frames since the last save request; PlayerStoreData saves after a quiet spell.
			GameData.frameCount++;

			// Due tasks are taken out before they run, so a task may add or remove tasks.
			List<TaskBean> dueList = null;
			for (int i = 0; i < _taskList.Count; ++i)
			{
				if (_taskList[i].time <= now)
				{
					if (dueList == null)
					{
						dueList = new List<TaskBean>();
					}
					dueList.Add(_taskList[i]);
				}
			}
			if (dueList != null)
			{
				for (int i = 0; i < dueList.Count; ++i)
				{
					_taskList.Remove(dueList[i]);
				}
				for (int i = 0; i < dueList.Count; ++i)
				{
					dueList[i].method(dueList[i].evt);
				}
			}

			Timer[] timers = _timerList.ToArray();
			for (int i = 0; i < timers.Length; ++i)
			{
				timers[i].tick(deltaTime);
			}

			EventDispatcher[] dispatchers = _frameList.ToArray();
			for (int i = 0; i < dispatchers.Length; ++i)
			{
				dispatchers[i].enterFrame();
			}
		}
	}
}
