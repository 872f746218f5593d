// Stand-in for Unity's LayerMask: a bit set of layers, and the project's layer names.
namespace UnityEngine
{
	public struct LayerMask
	{
		int _mask;

		// The project's layers (its tag manager): Unity's built-in ones and the game's own.
		// Road is 24: FireBomb goes off only on layer 24, the road it lands on.
		public static readonly string[] LayerNames = new string[]
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "",
			"NGUI", "Hide", "ScreenRender", "myPlayer", "otherPlayer", "zombie", "Wall", "damagableWall",
			"damagableItem", "ground", "", "", "", "", "", "",
			"Road", "", "", "", "", "", "", ""
		};

		public int value
		{
			get { return _mask; }
			set { _mask = value; }
		}

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			return System.Array.IndexOf(LayerNames, layerName);
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask._mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask m;
			m._mask = intVal;
			return m;
		}
	}
}
