// Stand-in for Unity's LineRenderer: keeps the line's points and widths; draws nothing.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float startWidth = 1f;
		public float endWidth = 1f;

		public void SetVertexCount(int count)
		{
			Vector3[] next = new Vector3[count];
			System.Array.Copy(positions, next, System.Math.Min(count, positions.Length));
			positions = next;
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}
	}
}
