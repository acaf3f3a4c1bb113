// Stand-in for UnityEngine.Random: one shared generator.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random(Environment.TickCount);

		/// <summary>min..max-1 (max excluded); min when they are equal.</summary>
		public static int Range(int min, int max)
		{
			if (min < max) return rng.Next(min, max);
			if (min > max) return rng.Next(max + 1, min + 1);
			return min;
		}
	}
}
