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

		public Material[] materials
		{
			get { return (object)mat == null ? new Material[0] : new[] { material }; }
			set { material = value != null && value.Length > 0 ? value[0] : null; }
		}

		public Material[] sharedMaterials
		{
			get { return (object)mat == null ? new Material[0] : new[] { mat }; }
			set { sharedMaterial = value != null && value.Length > 0 ? value[0] : null; }
		}

		// A clone shares the material this renderer shows.
		internal override void Cloned() { own = false; }
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = (object)shader != null ? shader.name : "Material";
			colors["_Color"] = Color.white;
		}

		/// <summary>A copy of the source's shader and properties.</summary>
		public Material(Material source)
		{
			if ((object)source == null) { colors["_Color"] = Color.white; return; }
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
		}

		internal override Object Copy() { return new Material(this); }

		public Shader shader { get; set; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public Vector2 mainTextureScale { get; set; } = Vector2.one;

		public Vector2 mainTextureOffset { get; set; } = Vector2.zero;

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f); }

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

		public float GetFloat(string propertyName) { float f; return floats.TryGetValue(propertyName, out f) ? f : 0f; }

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }

		/// <summary>_Color and _MainTex, and any property set on it.</summary>
		public bool HasProperty(string propertyName)
		{
			return propertyName == "_Color" || propertyName == "_MainTex" || colors.ContainsKey(propertyName) || floats.ContainsKey(propertyName) || textures.ContainsKey(propertyName);
		}
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		Shader() { }

		/// <summary>Every name gives a shader (the same one for the same name).</summary>
		public static Shader Find(string name)
		{
			Shader shader;
			if (!shaders.TryGetValue(name, out shader)) shaders[name] = shader = new Shader { name = name };
			return shader;
		}

		public static void WarmupAllShaders() { }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }

		public virtual int height { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";

		public Color color { get; set; } = Color.white;

		public int fontSize { get; set; }

		public float characterSize { get; set; } = 1f;
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];

		public Vector2[] uv { get; set; } = new Vector2[0];

		public int[] triangles { get; set; } = new int[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
		}
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }

		public Mesh mesh { get { if ((object)sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; } set { sharedMesh = value; } }
	}
}
