// Stand-in for Unity's legacy ParticleEmitter: keeps whether it emits and how many particles it gave out; shows none.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission = 10f;
		public float maxEnergy = 3f;

		int _count;

		public int particleCount
		{
			get { return _count; }
		}

		// Gives out a burst of particles (as many as minEmission).
		public void Emit()
		{
			Emit(Mathf.RoundToInt(minEmission));
		}

		public void Emit(int count)
		{
			_count += count;
		}

		public void ClearParticles()
		{
			_count = 0;
		}
	}
}
