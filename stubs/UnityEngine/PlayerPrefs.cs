// Stand-in for the Unity engine: PlayerPrefs, kept in a file in the host's data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values;
		static string s_file;

		static Dictionary<string, object> Values
		{
			get
			{
				string file = Path.Combine(EngineHost.DataFolder, "PlayerPrefs.txt");
				if (s_values != null && file == s_file) return s_values;
				s_file = file;
				s_values = new Dictionary<string, object>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Uri.UnescapeDataString(p[1]), val = Uri.UnescapeDataString(p[2]);
						s_values[key] = p[0] == "i" ? int.Parse(val, CultureInfo.InvariantCulture)
							: p[0] == "f" ? (object)float.Parse(val, CultureInfo.InvariantCulture) : val;
					}
				return s_values;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}
		/// <summary>
		/// Unity keeps changes in memory until Save or quitting; this stub writes the file on every
		/// set.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }

		/// Writes every value to the file (Set* and Delete* also write at once).
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string val = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(kind + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(val));
			}
			Directory.CreateDirectory(EngineHost.DataFolder);
			File.WriteAllLines(s_file, lines);
		}

		internal static void Forget() { s_values = null; }
	}
}
