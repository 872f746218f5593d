// Stand-in for HOTween's TweenParms: what a tween changes (properties by name and their end
// values) and how (ease, loops, delay, speed-based). Chained calls.
using System.Collections.Generic;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType easeType = EaseType.EaseOutQuad;
		internal int loops = 1;
		internal float delay;
		internal bool speedBased;

		public TweenParms Prop(string p_propName, object p_endVal)
		{
			props.Add(new KeyValuePair<string, object>(p_propName, p_endVal));
			return this;
		}

		public TweenParms Ease(EaseType p_easeType)
		{
			easeType = p_easeType;
			return this;
		}

		/// <summary>
		/// How many times the tween plays; every second time it goes back (YoyoInverse, the one loop
		/// type there is).
		/// </summary>
		public TweenParms Loops(int p_loops, LoopType p_loopType)
		{
			loops = p_loops;
			return this;
		}

		public TweenParms Delay(float p_delay)
		{
			delay = p_delay;
			return this;
		}

		/// <summary>
		/// With true, the duration given to HOTween.To is a speed in units per second.
		/// </summary>
		public TweenParms SpeedBased(bool p_speedBased)
		{
			speedBased = p_speedBased;
			return this;
		}
	}
}
