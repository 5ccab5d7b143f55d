// Stand-in for PreviewLabs.PlayerPrefs: values kept in memory; Flush writes them to a file that
// the next run reads back. path names that file.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static string file = Path.Combine(Path.GetTempPath(), "PlayerPrefs.txt");
		static Dictionary<string, string> values;

		public static string path { get { return file; } set { file = value; values = null; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(file) ? File.ReadLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return values;
			}
		}

		public static bool GetBool(string key, bool defaultValue) { return Values.TryGetValue(key, out string v) ? bool.Parse(v) : defaultValue; }
		public static void SetBool(string key, bool value) { Values[key] = value.ToString(); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void Flush() { File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value)); }
	}
}
