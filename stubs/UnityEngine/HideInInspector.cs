// Stand-in for Unity's HideInInspector: marks a field the inspector does not show; no effect here.
using System;

namespace UnityEngine
{
	public sealed class HideInInspector : Attribute
	{
	}
}
