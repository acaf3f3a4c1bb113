using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NameManager
{
	// All of the random names available to an opponent
	private static string[] baseNames;
	
	// Puts an xxx or XX around a name
	private static string[] xxDecorators = { "xXx", "Xx", "xX", "x", "X" };
	private static string[] ooDecorators = { "oOo", "Oo", "oO", "o", "O" };
	
	// Remember the names that were just used
	private static Queue<string> lastUsedNames = new Queue<string>();
	
	/*****************************************
	* FUNCTIONS - Control                    *
	*****************************************/
	public static void Init()
	{
		// Get all of the available names from the file
		TextAsset baseNameText = Resources.Load("Common/Text/names") as TextAsset;
		baseNames = baseNameText.text.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
	}
	
	// Puts together an array of random opponent names
	public static string[] GetRandomNames(int count)
	{
		// Generate the number of names requested
		string[] names = new string[count];
		
		for (int i = 0; i < count; i++)
		{
			// Get the player name
			names[i] = GetRandomName();
		}
		
		// Pass back the list of names
		return names;
	}
	
	// Return a single random name with crazy decoration
	public static string GetRandomName()
	{
		string baseName;
		
		// Get a random name
		do
		{
			baseName = baseNames.GetRandom();
		}
		while (lastUsedNames.Contains(baseName) && lastUsedNames.Count < baseNames.Length);
		
		// Add it to the used list
		lastUsedNames.Enqueue(baseName);
		if (lastUsedNames.Count > 5)	// Only remember the last 5 names
		{
			lastUsedNames.Dequeue();
		}
		
		// Decorate the name and return it
		return DecorateName(baseName);
	}
	
	// Pass in a name and it gets decorated
	public static string DecorateName(string name)
	{
		// Do the decorating
		StringBuilder toAppend = new StringBuilder();
		if (Random.Range(0, 10) == 0)	// Raaaandom capitalization
		{
			char[] letters = name.ToCharArray();
			for (int i = 0; i < letters.Length; i++)
			{
				if (Random.Range(0,2) == 0)
				{
					toAppend.Append(char.ToUpper(letters[i]));
				}
				else
				{
					toAppend.Append(letters[i]);
				}
			}
		}
		else if (Random.Range(0, 3) == 0)	// Capitalizes the first or last letter
		{
			toAppend.Append(name);
			if (Random.Range(0, 2) == 0)
			{
				toAppend[0] = char.ToUpper(toAppend[0]);
			}
			else
			{
				toAppend[toAppend.Length - 1] = char.ToUpper(toAppend[toAppend.Length - 1]);
			}
		}
		else
		{
			toAppend.Append(name);
		}
		
		// Add a number
		if (Random.Range(0, 8) == 0)
		{
			toAppend.Append(Random.Range(1, 2014));
		}
		
		// Add the stuff to the front and back
		if (Random.Range(0, 10) == 0)
		{
			// Select the prepend
			string decorator;
			if (Random.Range(0, 4) == 0)
			{
				decorator = ooDecorators.GetRandom();
			}
			else
			{
				decorator = xxDecorators.GetRandom();
			}
			toAppend.Insert(0, decorator).Append(decorator);
		}
		
		return toAppend.ToString();
	}
}
