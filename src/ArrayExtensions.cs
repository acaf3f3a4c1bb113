/*
 * Random helpers for arrays built on Unity's integer Random.Range, whose upper bound is exclusive:
 * GetRandom needs a non-empty array, and Shuffle swaps elements in place from the end backward.
 */
using UnityEngine;

public static class ArrayExtensions
{
	public static T GetRandom<T>(this T[] array)
	{
		return array[Random.Range(0, array.Length)];
	}

	/// <summary>
	/// Shuffles the array in place.
	/// </summary>
	public static void Shuffle<T>(this T[] array)
	{
		for (int i = array.Length - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T temp = array[i];
			array[i] = array[j];
			array[j] = temp;
		}
	}
}
