// Stand-in for HOTween's HOTween: starts tweens and runs them on the engine's frame loop.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public class HOTween
	{
		private static readonly List<ABSTweenComponent> _running = new List<ABSTweenComponent>();
		private static bool _hooked;

		/// <summary>
		/// Tweens the target's fields or properties named in the parms from their current values
		/// to the given ones over p_duration seconds, starting now.
		/// </summary>
		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			Tweener tweener = new Tweener(p_target, p_duration, p_parms);
			AddRunning(tweener);
			return tweener;
		}

		internal static void AddRunning(ABSTweenComponent component)
		{
			if (!_hooked)
			{
				_hooked = true;
				EngineHost.FrameHooks.Add(Update);
				EngineHost.ResetHooks.Add(_running.Clear);
			}
			if (!_running.Contains(component))
				_running.Add(component);
		}

		internal static void RemoveRunning(ABSTweenComponent component)
		{
			_running.Remove(component);
		}

		private static void Update()
		{
			float deltaTime = Time.deltaTime;
			ABSTweenComponent[] running = _running.ToArray();
			for (int i = 0; i < running.Length; i++)
			{
				ABSTweenComponent component = running[i];
				if (component.isPaused || !_running.Contains(component))
					continue;
				if (component.Advance(deltaTime))
					_running.Remove(component);
			}
		}
	}
}
