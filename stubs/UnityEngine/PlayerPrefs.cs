// Stand-in for the Unity engine: PlayerPrefs, kept in memory and, once the host names a file, loaded from and saved to it (lines key=value).
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> sValues = new Dictionary<string, string>();
		static string sFile;

		// 0 when the key is missing or holds no integer.
		public static int GetInt(string key) => sValues.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
		public static void SetInt(string key, int value)
		{
			sValues[key] = value.ToString();
			Save();
		}
		static void Save()
		{
			if (sFile != null)
				File.WriteAllLines(sFile, sValues.Select(p => p.Key + "=" + p.Value));
		}

		// Host: loads the file now, if it exists, and saves there from now on.
		public static void UseFile(string path)
		{
			sFile = path;
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int i = line.IndexOf('=');
					if (i > 0)
						sValues[line.Substring(0, i)] = line.Substring(i + 1);
				}
		}

		internal static void Clear()
		{
			sValues.Clear();
			sFile = null;
		}
	}
}
