using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// MonoBehaviour form of EventDispatcher, for components that send events to their listeners.
	/// </summary>
	public class UnityDispatcher : MonoBehaviour
	{
		private EventDispatcher _dispatcher;

		/// <summary>
		/// Creates the dispatcher if there is none yet; listeners already added are kept.
		/// </summary>
		protected void initDispatcher()
		{
			if (_dispatcher == null)
			{
				_dispatcher = new EventDispatcher();
			}
		}

		public void addEventListener(string type, Dispatcher.Method method)
		{
			initDispatcher();
			_dispatcher.addEventListener(type, method);
		}

		public void removeEventListener(string type, Dispatcher.Method method)
		{
			initDispatcher();
			_dispatcher.removeEventListener(type, method);
		}

		public bool contains(string type, Dispatcher.Method method)
		{
			initDispatcher();
			return _dispatcher.contains(type, method);
		}

		public bool hasEventListener(string type)
		{
			initDispatcher();
			return _dispatcher.hasEventListener(type);
		}

		public void dispatch(Events evt)
		{
			initDispatcher();
			_dispatcher.dispatch(evt);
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
