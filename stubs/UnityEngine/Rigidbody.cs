// Stand-in for Unity's Rigidbody: keeps its settings and a velocity that forces change.
// Physics moves a body that is not kinematic by its velocity each frame, lets it fall onto a solid
// collider below it and stops it at solid colliders; there is no rotation, bounce or friction.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		Vector3 _velocity;
		public float mass = 1f;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		internal bool _sleeping;

		// Setting a velocity wakes a sleeping body.
		public Vector3 velocity
		{
			get { return _velocity; }
			set
			{
				_velocity = value;
				_sleeping = false;
			}
		}

		static Rigidbody()
		{
			Physics.Install();
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
				return;
			switch (mode)
			{
				case ForceMode.Force:
					velocity += force / mass * Time.fixedDeltaTime;
					break;
				case ForceMode.Acceleration:
					velocity += force * Time.fixedDeltaTime;
					break;
				case ForceMode.Impulse:
					velocity += force / mass;
					break;
				default:
					velocity += force;
					break;
			}
			_sleeping = false;
		}

		// A push away from the explosion centre, weaker with distance and nothing beyond the radius;
		// the upwards modifier lowers the centre so the push lifts the body.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 dir = transform.position - from;
			float distance = dir.magnitude;
			if (explosionRadius > 0f && distance > explosionRadius)
				return;
			float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			if (distance < 1E-05f)
				dir = Vector3.up;
			AddForce(dir.normalized * (explosionForce * falloff), mode);
		}

		public void Sleep()
		{
			_sleeping = true;
			velocity = Vector3.zero;
		}
	}
}
