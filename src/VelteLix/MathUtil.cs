using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 数学工具
	/// </summary>
	public class MathUtil
	{
		/// <summary>
		/// True when the two points are the same within tolerance on each axis.
		/// </summary>
		public static bool comparePosition(Vector3 a, Vector3 b, float tolerance = 0.001f)
		{
			return Mathf.Abs(a.x - b.x) <= tolerance && Mathf.Abs(a.y - b.y) <= tolerance && Mathf.Abs(a.z - b.z) <= tolerance;
		}

		/// <summary>
		/// Distance on the ground plane, height left out.
		/// </summary>
		public static float distanceXZ(Vector3 a, Vector3 b)
		{
			float dx = a.x - b.x;
			float dz = a.z - b.z;
			return Mathf.Sqrt(dx * dx + dz * dz);
		}

		/// <summary>
		/// Cheap distance without a square root: |dx| + |dy| + |dz|. It is never less than the true
		/// distance.
		/// </summary>
		public static float getSimpleDistance(Vector3 a, Vector3 b)
		{
			return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y) + Mathf.Abs(a.z - b.z);
		}

		/// <summary>
		/// The same on the ground plane, height left out: |dx| + |dz|.
		/// </summary>
		public static float getSimple2DDistance(Vector3 a, Vector3 b)
		{
			return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.z - b.z);
		}

		public static float getDistanceSqr(Vector3 a, Vector3 b)
		{
			return (a - b).sqrMagnitude;
		}

		/// <summary>
		/// Angle in degrees (0 to 180) between the two directions seen from above.
		/// </summary>
		public static float angleXZ(Vector3 a, Vector3 b)
		{
			a.y = 0f;
			b.y = 0f;
			return Vector3.Angle(a, b);
		}

		/// <summary>
		/// A float from min to max.
		/// </summary>
		public static float random(float min, float max)
		{
			return Random.Range(min, max);
		}

		/// <summary>
		/// A whole number from min to max, both included.
		/// </summary>
		public static int randomInt(int min, int max)
		{
			return Random.Range(min, max + 1);
		}
	}
}
