using UnityEngine;

public static class MaterialExtensions
{
	// Changes only the alpha of the material's colour.
	public static void SetAlpha(this Material mat, float alpha)
	{
		Color color = mat.color;
		color.a = alpha;
		mat.color = color;
	}
}
