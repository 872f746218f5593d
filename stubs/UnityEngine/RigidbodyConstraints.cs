// Stand-in for Unity's RigidbodyConstraints: axes a Rigidbody may not move or turn on.
using System;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezeRotation = 112,
		FreezeAll = 126
	}
}
