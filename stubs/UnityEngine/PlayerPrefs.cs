// Stand-in for the Unity engine's PlayerPrefs: kept in memory; the player gives it a plain-text
// file, read at start and written at the end of each frame that changed it.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;
		static bool changed;

		/// <summary>
		/// Reads the file when it exists; later changes are written to it.
		/// </summary>
		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					string[] pair = line.Split('\t', 2);
					if (pair.Length == 2)
						values[pair[0]] = pair[1];
				}
		}

		internal static void Flush()
		{
			if (changed && file != null)
			{
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, string> pair in values)
					lines.Add(pair.Key + "\t" + pair.Value);
				File.WriteAllLines(file, lines);
			}
			changed = false;
		}

		static void Set(string key, string value)
		{
			values[key] = value;
			changed = true;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return values.ContainsKey(key) && int.TryParse(values[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value.Replace("\n", " "));
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.ContainsKey(key) ? values[key] : defaultValue;
		}
	}
}
