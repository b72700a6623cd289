// Stand-in for UnityEngine.Random (Unity engine API): a seeded, deterministic random source (same numbers every run).
using System;

namespace UnityEngine
{
	public static class Random
	{
		/// <summary>The seed every run starts from, so that runs repeat.</summary>
		public const int DefaultSeed = 12345;

		private static readonly object sync = new object();
		private static System.Random generator = new System.Random(DefaultSeed);

		/// <summary>A number in 0..1, both ends included.</summary>
		public static float value
		{
			get
			{
				lock (sync)
				{
					return generator.Next(0, 0x1000000 + 1) / (float)0x1000000;
				}
			}
		}

		/// <summary>A whole number from min (included) up to max (excluded); min when they are equal.</summary>
		public static int Range(int min, int max)
		{
			if (min == max)
			{
				return min;
			}
			lock (sync)
			{
				if (min < max)
				{
					return (int)(min + (long)(generator.NextDouble() * ((long)max - min)));
				}
				// max below min: a number in (max, min].
				return (int)(min - (long)(generator.NextDouble() * ((long)min - max)));
			}
		}

		/// <summary>A number from min to max, both ends included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>A point on the sphere of radius 1, evenly spread.</summary>
		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f);
				float angle = value * 2f * Mathf.PI;
				float r = (float)Math.Sqrt(Math.Max(0f, 1f - z * z));
				return new Vector3((float)Math.Cos(angle) * r, (float)Math.Sin(angle) * r, z);
			}
		}

		/// <summary>A point inside the sphere of radius 1, evenly spread.</summary>
		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 direction = onUnitSphere;
				return direction * (float)Math.Pow(value, 1.0 / 3.0);
			}
		}
	}
}
