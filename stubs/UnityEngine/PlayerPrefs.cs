// Stand-in for UnityEngine.PlayerPrefs: the save, kept as a JSON file in the folder the host names.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_Values = new Dictionary<string, JsonElement>();
		static string s_File;

		internal static void Open(string folder)
		{
			Directory.CreateDirectory(folder);
			s_File = Path.Combine(folder, "PlayerPrefs.json");
			s_Values = File.Exists(s_File)
				? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(s_File))
				: new Dictionary<string, JsonElement>();
		}

		static void Set(string key, object value)
		{
			s_Values[key] = JsonSerializer.SerializeToElement(value);
			// Every set writes the file at once in this stub, while Unity keeps changes in memory
			// until Save or application quit.
			Save();
		}

		public static void Save() { File.WriteAllText(s_File, JsonSerializer.Serialize(s_Values)); }

		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }

		public static void DeleteAll() { s_Values.Clear(); Save(); }

		public static void SetInt(string key, int value) { Set(key, value); }

		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			return s_Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			return s_Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
	}
}
