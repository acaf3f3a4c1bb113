// Stand-in for UnityEngine.Random: one shared generator, reseeded by setting seed.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int currentSeed = Environment.TickCount;
		static System.Random rng = new System.Random(currentSeed);

		public static int seed
		{
			get { return currentSeed; }
			set { currentSeed = value; rng = new System.Random(value); }
		}

		/// <summary>0..1, both ends included.</summary>
		public static float value { get { return rng.Next(0, 0x1000001) / (float)0x1000000; } }

		/// <summary>min..max, both ends included.</summary>
		public static float Range(float min, float max) { return min + (max - min) * value; }

		/// <summary>min..max-1 (max excluded); min when they are equal.</summary>
		public static int Range(int min, int max)
		{
			if (min < max) return rng.Next(min, max);
			if (min > max) return rng.Next(max + 1, min + 1);
			return min;
		}
	}
}
