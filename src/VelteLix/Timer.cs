using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 计时器: sends TIMER every delay milliseconds while running, at most once a frame. A
	/// repeatCount of 0 repeats until stop; a larger one stops after that many ticks.
	/// </summary>
	public class Timer : EventDispatcher
	{
		private float _delay;
		private int _repeatCount;
		private int _currentCount;
		private bool _running;
		private float _elapsed;
		private Events _timerEvt = new Events(Events.TIMER);

		public Timer(int delay, int repeatCount = 0)
		{
			_delay = delay / 1000f;
			_repeatCount = repeatCount;
		}

		public bool running
		{
			get { return _running; }
		}

		public void start()
		{
			if (_running)
			{
				return;
			}
			_running = true;
			BatchManager.instance.addTimer(this);
		}

		public void stop()
		{
			_running = false;
			BatchManager.instance.removeTimer(this);
		}

		/// <summary>
		/// Starts the count and the wait for the next tick over; a running timer keeps running.
		/// </summary>
		public void reset()
		{
			_currentCount = 0;
			_elapsed = 0f;
		}

		/// <summary>
		/// Called by BatchManager each frame with the real seconds that passed.
		/// </summary>
		internal void tick(float deltaTime)
		{
			if (!_running)
			{
				return;
			}
			_elapsed += deltaTime;
			if (_elapsed < _delay)
			{
				return;
			}
			// A frame longer than several delays still gives one tick; the rest is dropped.
			_elapsed = _delay > 0f ? _elapsed % _delay : 0f;
			_currentCount++;
			if (_repeatCount > 0 && _currentCount >= _repeatCount)
			{
				stop();
			}
			dispatch(_timerEvt);
		}
	}
}
