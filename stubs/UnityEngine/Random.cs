// Stand-in for Unity's Random: a seeded generator, so runs repeat exactly for a given seed.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int _seed;
		static System.Random _rng = new System.Random(0);

		public static int seed
		{
			get { return _seed; }
			set { InitState(value); }
		}

		public static void InitState(int newSeed)
		{
			_seed = newSeed;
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

		public static Vector3 onUnitSphere
		{
			get
			{
				double z = _rng.NextDouble() * 2.0 - 1.0;
				double angle = _rng.NextDouble() * Math.PI * 2.0;
				double r = Math.Sqrt(1.0 - z * z);
				return new Vector3((float)(Math.Cos(angle) * r), (float)(Math.Sin(angle) * r), (float)z);
			}
		}

		public static Vector3 insideUnitSphere
		{
			get { return onUnitSphere * (float)Math.Pow(_rng.NextDouble(), 1.0 / 3.0); }
		}

		public static Quaternion rotation
		{
			get { return Quaternion.AngleAxis(Range(0f, 360f), onUnitSphere); }
		}
	}
}
