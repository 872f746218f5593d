// Stand-in for Unity's Light: keeps its colour, intensity and range, and whether it is on; lights nothing.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
	}
}
