// Stand-in for UnityEngine.Resources and TextAsset: Resources/<path>.txt files beside the assemblies, then assets the host registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>A TextAsset from Resources/&lt;path&gt;.txt (cached), else the host's asset for that path (a prefab as its GameObject), else null.</summary>
		public static Object Load(string path)
		{
			TextAsset text;
			if (texts.TryGetValue(path, out text)) return text;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (File.Exists(file))
			{
				text = new TextAsset(File.ReadAllText(file, Encoding.UTF8)) { name = Path.GetFileNameWithoutExtension(file) };
				texts[path] = text;
				return text;
			}
			Object asset;
			if (!assets.TryGetValue(path, out asset)) return null;
			return asset is Component ? ((Component)asset).gameObject : asset;
		}
	}

	public class TextAsset : Object
	{
		readonly string content;

		/// <summary>Not Unity 4 API: for the host, a text asset with that content.</summary>
		public TextAsset(string text) { content = text ?? ""; }

		public string text { get { return content; } }
	}
}
