// Stand-in for Unity's rendering, which draws nothing: renderers, materials, textures, shaders, meshes, text meshes.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material mat;
		bool own;	// mat is this renderer's own material

		public bool enabled { get; set; } = true;

		/// <summary>The renderer's own material: on first access a copy of the shared one (or a new one when none).</summary>
		public Material material
		{
			get
			{
				if (!own)
				{
					mat = (object)mat != null ? new Material(mat) { name = mat.name + " (Instance)" } : new Material((Shader)null);
					own = true;
				}
				return mat;
			}
			set { mat = value; own = true; }
		}

		public Material sharedMaterial { get { return mat; } set { mat = value; own = false; } }

		// A clone shares the material this renderer shows.
		internal override void Cloned() { own = false; }
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader shader)
		{
			name = (object)shader != null ? shader.name : "Material";
			colors["_Color"] = Color.white;
		}

		/// <summary>A copy of the source's properties.</summary>
		public Material(Material source)
		{
			if ((object)source == null) { colors["_Color"] = Color.white; return; }
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
		}

		internal override Object Copy() { return new Material(this); }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public Vector2 mainTextureScale { get; set; } = Vector2.one;

		public Vector2 mainTextureOffset { get; set; } = Vector2.zero;

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f); }

		/// <summary>
		/// The value is dropped, so this material holds no float properties; Unity stores the
		/// value, and GetFloat returns it.
		/// </summary>
		public void SetFloat(string propertyName, float value) { }

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
	}

	public sealed class Shader : Object
	{
		Shader() { }

		/// <summary>
		/// Does nothing here; Unity prewarms all loaded shaders so that their first use does not
		/// stall.
		/// </summary>
		public static void WarmupAllShaders() { }
	}

	public class Texture : Object { }

	public sealed class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored and no pixel data exists; Unity creates a texture of that
		/// size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";

		public Color color { get; set; } = Color.white;
	}

	public sealed class Mesh : Object { }
}
