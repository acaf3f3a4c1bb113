using System;

public static class Helper
{
	/// <summary>
	/// Reads back what StringBuilderExtensions.AppendCollection writes: "0,2,1" gives { 0, 2, 1 },
	/// an empty string an empty array.
	/// </summary>
	public static int[] ParseStringToIntArray(string text, char separator = ',')
	{
		if (text.Length == 0)
		{
			return new int[0];
		}

		string[] tokens = text.Split(separator);
		int[] result = new int[tokens.Length];
		for (int i = 0; i < tokens.Length; i++)
		{
			result[i] = int.Parse(tokens[i]);
		}
		return result;
	}
}
