using UnityEngine;
using System.Collections.Generic;

namespace VelteLix
{
	/// <summary>
	/// 事件派发器: keeps listeners per event type and calls them in the order they were added. A
	/// method is added once per type. ENTER_FRAME listeners are called every frame by BatchManager.
	/// </summary>
	public class EventDispatcher
	{
		private Dictionary<string, List<Dispatcher.Method>> _listenerMap = new Dictionary<string, List<Dispatcher.Method>>();
		private Events _enterFrameEvt;

		public void addEventListener(string type, Dispatcher.Method method)
		{
			if (type == null || method == null)
			{
				return;
			}
			List<Dispatcher.Method> list;
			if (!_listenerMap.TryGetValue(type, out list))
			{
				list = new List<Dispatcher.Method>();
				_listenerMap[type] = list;
			}
			if (list.Contains(method))
			{
				return;
			}
			list.Add(method);
			if (type == Events.ENTER_FRAME)
			{
				BatchManager.instance.addFrameDispatcher(this);
			}
		}

		public void removeEventListener(string type, Dispatcher.Method method)
		{
			List<Dispatcher.Method> list;
			if (type == null || method == null || !_listenerMap.TryGetValue(type, out list))
			{
				return;
			}
			list.Remove(method);
			if (type == Events.ENTER_FRAME && list.Count == 0)
			{
				BatchManager.instance.removeFrameDispatcher(this);
			}
		}

		public bool contains(string type, Dispatcher.Method method)
		{
			List<Dispatcher.Method> list;
			if (type == null || method == null || !_listenerMap.TryGetValue(type, out list))
			{
				return false;
			}
			return list.Contains(method);
		}

		public bool hasEventListener(string type)
		{
			List<Dispatcher.Method> list;
			return type != null && _listenerMap.TryGetValue(type, out list) && list.Count > 0;
		}

		/// <summary>
		/// Calls the listeners of evt.type with evt. A listener may add or remove listeners while
		/// it runs; the change counts from the next dispatch.
		/// </summary>
		public void dispatch(Events evt)
		{
			List<Dispatcher.Method> list;
			if (evt == null || evt.type == null || !_listenerMap.TryGetValue(evt.type, out list) || list.Count == 0)
			{
				return;
			}
			Dispatcher.Method[] methods = list.ToArray();
			for (int i = 0; i < methods.Length; ++i)
			{
				methods[i](evt);
			}
		}

		/// <summary>
		/// Sends ENTER_FRAME to this dispatcher's listeners; BatchManager calls it once a frame.
		/// </summary>
		internal void enterFrame()
		{
			if (_enterFrameEvt == null)
			{
				_enterFrameEvt = new Events(Events.ENTER_FRAME);
			}
			dispatch(_enterFrameEvt);
		}

		/// <summary>
		/// Seconds since the game started, not slowed by Time.timeScale.
		/// </summary>
		public float getTimer()
		{
			return Time.realtimeSinceStartup;
		}
	}
}
