// Stand-in for Unity's GUIUtility: turns GUI.matrix about a point.
namespace UnityEngine
{
	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0f);
			Matrix4x4 turn = Matrix4x4.TRS(pivot, Quaternion.Euler(0f, 0f, angle), Vector3.one)
				* Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one);
			GUI.matrix = turn * GUI.matrix;
		}
	}
}
