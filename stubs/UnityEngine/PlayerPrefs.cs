// Stand-in for UnityEngine.PlayerPrefs: values in memory, written by Save to a file that the next start reads back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class PlayerPrefs {
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, object> values = Read();

		/// <summary>
		/// The file that Save writes; setting it reads the values saved there, as a new start does.
		/// </summary>
		public static string path {
			get { return file; }
			set { file = value; values = Read(); }
		}

		static Dictionary<string, object> Read() {
			Dictionary<string, object> read = new Dictionary<string, object>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file)) {
					string[] parts = line.Split('\t');
					read[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2]) : float.Parse(parts[2], CultureInfo.InvariantCulture);
				}
			return read;
		}

		public static int GetInt(string key) {
			return values.TryGetValue(key, out object value) && value is int ? (int)value : 0;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static float GetFloat(string key) {
			return values.TryGetValue(key, out object value) && value is float ? (float)value : 0;
		}

		public static void SetFloat(string key, float value) {
			values[key] = value;
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static void DeleteAll() {
			values.Clear();
			File.Delete(file);
		}

		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
				lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "float") + "\t" + ((IFormattable)pair.Value).ToString(null, CultureInfo.InvariantCulture));
			File.WriteAllLines(file, lines);
		}
	}
}
