// Stand-in for HOTween's ABSTweenComponent: what tweens and sequences share (play state, elapsed
// time, completion).
namespace Holoville.HOTween
{
	public abstract class ABSTweenComponent
	{
		internal bool isPaused;
		internal bool isComplete;
		// Time run so far, delay included.
		internal float elapsed;

		/// <summary>
		/// Play time of all loops, delay included, as known before the tween starts.
		/// </summary>
		internal abstract float fullDuration { get; }

		/// <summary>
		/// Runs the tween on by deltaTime seconds; true once it has completed (or its target is gone).
		/// </summary>
		internal abstract bool Advance(float deltaTime);

		public void Play()
		{
			isPaused = false;
			HOTween.AddRunning(this);
		}

		protected void Complete()
		{
			isComplete = true;
		}
	}
}
