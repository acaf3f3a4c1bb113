public static class StringExtensions
{
	// Cuts the text to at most maxLength characters.
	public static string ShortenTo(this string text, int maxLength)
	{
		if (text.Length > maxLength)
		{
			return text.Substring(0, maxLength);
		}
		return text;
	}
}
