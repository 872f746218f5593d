// Stand-in for HOTween's Sequence: tweens laid out on one timeline, played together once Play is
// called.
using System.Collections.Generic;

namespace Holoville.HOTween
{
	public class Sequence : ABSTweenComponent
	{
		private readonly List<ABSTweenComponent> _items = new List<ABSTweenComponent>();
		private readonly List<float> _startTimes = new List<float>();
		private float _duration;

		public Sequence()
		{
			isPaused = true;
		}

		internal override float fullDuration
		{
			get { return _duration; }
		}

		/// <summary>
		/// Adds the tween after everything already in the sequence; returns the new length.
		/// </summary>
		public float Append(ABSTweenComponent p_twMember)
		{
			return Insert(_duration, p_twMember);
		}

		/// <summary>
		/// Adds the tween to start at p_time on the timeline; it no longer runs on its own.
		/// </summary>
		public float Insert(float p_time, ABSTweenComponent p_twMember)
		{
			HOTween.RemoveRunning(p_twMember);
			p_twMember.isPaused = false;
			_items.Add(p_twMember);
			_startTimes.Add(p_time);
			if (p_time + p_twMember.fullDuration > _duration)
				_duration = p_time + p_twMember.fullDuration;
			return _duration;
		}

		internal override bool Advance(float deltaTime)
		{
			elapsed += deltaTime;
			bool allComplete = true;
			for (int i = 0; i < _items.Count; i++)
			{
				ABSTweenComponent item = _items[i];
				if (item.isComplete)
					continue;
				if (elapsed > _startTimes[i])
					item.Advance(elapsed - _startTimes[i] - item.elapsed);
				if (!item.isComplete)
					allComplete = false;
			}
			if (!allComplete)
				return false;
			Complete();
			return true;
		}
	}
}
