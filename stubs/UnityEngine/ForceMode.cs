// Stand-in for Unity's ForceMode: how Rigidbody.AddForce turns a force into a change of velocity.
namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		Acceleration = 5
	}
}
