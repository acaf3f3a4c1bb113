using System.Text;

public static class StringBuilderExtensions
{
	/// <summary>
	/// Appends the numbers with the separator between them, e.g. "0,2,1". Helper.ParseStringToIntArray
	/// reads them back.
	/// </summary>
	public static StringBuilder AppendCollection(this StringBuilder builder, int[] collection, char separator = ',')
	{
		for (int i = 0; i < collection.Length; i++)
		{
			if (i > 0)
			{
				builder.Append(separator);
			}
			builder.Append(collection[i]);
		}
		return builder;
	}

	// Removes the last character.
	public static void RemoveLast(this StringBuilder builder)
	{
		builder.Length--;
	}

	public static void Clear(this StringBuilder builder)
	{
		builder.Length = 0;
	}
}
