// Stand-in for UnityEngine.PlayerPrefs: typed keys kept in a text file in persistentDataPath, loaded on first use.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>
		/// Every platform keeps its prefs in this one text file, where Unity uses the registry on
		/// Windows and a plist on macOS.
		/// </summary>
		const string fileName = "playerprefs.txt";
		static Dictionary<string, object> values;

		// One key a line: a type letter (i, f, s), the key and the value, tab-separated, escaped.
		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				string path = Path.Combine(Application.persistentDataPath, fileName);
				if (!File.Exists(path)) return values;
				foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
				{
					var parts = line.Split('\t');
					if (parts.Length != 3) continue;
					string key = Unescape(parts[1]), text = Unescape(parts[2]);
					int i;
					float f;
					if (parts[0] == "i" && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) values[key] = i;
					else if (parts[0] == "f" && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) values[key] = f;
					else if (parts[0] == "s") values[key] = text;
				}
				return values;
			}
		}

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }

		public static void SetFloat(string key, float value) { Values[key] = value; }

		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }

		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }

		public static void DeleteKey(string key) { Values.Remove(key); }

		/// <summary>Writes the file (nothing to do when PlayerPrefs were never used).</summary>
		public static void Save()
		{
			if (values == null) return;
			var text = new StringBuilder();
			foreach (var pair in values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName), text.ToString(), new UTF8Encoding(false));
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var text = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				text.Append(c);
			}
			return text.ToString();
		}
	}
}
