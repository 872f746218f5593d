// Stand-in for Unity's Random: a seeded generator, so runs repeat exactly for a given seed.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random _rng = new System.Random(0);

		public static void InitState(int newSeed)
		{
			_rng = new System.Random(newSeed);
		}

		/// <summary>A float in [0, 1], both ends included.</summary>
		public static float value
		{
			get { return (float)(_rng.Next(0, 16777217) / 16777216.0); }
		}

		/// <summary>A float in [min, max], both ends included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>An int in [min, max), max excluded; min when max &lt;= min.</summary>
		public static int Range(int min, int max)
		{
			if (max <= min)
				return min;
			return _rng.Next(min, max);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = _rng.NextDouble() * Math.PI * 2.0;
				double r = Math.Sqrt(_rng.NextDouble());
				return new Vector2((float)(Math.Cos(angle) * r), (float)(Math.Sin(angle) * r));
			}
		}
	}
}
