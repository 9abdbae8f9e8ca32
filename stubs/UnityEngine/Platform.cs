// Stand-in for the Unity engine (not Unity's code): saved settings, bundled resources, web
// requests to this machine, and the Android Java layer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	/// <summary>
	/// Kept in the file that the setting PLAYERPREFS_FILE names (default playerprefs.txt in the
	/// working folder), one "key<tab>value" a line, written on each change.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath {
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
		}

		internal static void Reload()
		{
			values = new Dictionary<string, string>();
			if (File.Exists(FilePath)) {
				foreach (string line in File.ReadAllLines(FilePath)) {
					int tab = line.IndexOf('\t');
					if (tab > 0) {
						values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				}
			}
		}

		static void Set(string key, string value)
		{
			if (values == null) {
				Reload();
			}
			values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) {
				lines.Add(kv.Key + "\t" + kv.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}

		static string Get(string key)
		{
			if (values == null) {
				Reload();
			}
			string value;
			return values.TryGetValue(key, out value) ? value : null;
		}

		public static void SetString(string key, string value) { Set(key, value); }
		public static string GetString(string key) { return Get(key) ?? string.Empty; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return int.TryParse(Get(key), out value) ? value : defaultValue;
		}
	}

	/// <summary>Reads src/Resources, copied beside the build: text files load as TextAsset, sound files as AudioClip.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) {
				return null;
			}
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*")) {
				string ext = Path.GetExtension(file);
				if (ext == ".json" || ext == ".txt") {
					return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
				}
				if (ext == ".wav" || ext == ".ogg") {
					return new AudioClip { name = Path.GetFileName(path) };
				}
			}
			return null;
		}
	}

	/// <summary>Fetches a file:// URL or an http URL on this machine; done when constructed.</summary>
	public class WWW
	{
		public string text;
		public string error;

		public WWW(string url)
		{
			try {
				Uri uri = new Uri(url);
				if (uri.IsFile) {
					text = File.ReadAllText(uri.LocalPath);
				} else if (uri.IsLoopback) {
					using (HttpClient client = new HttpClient()) {
						text = client.GetStringAsync(uri).Result;
					}
				} else {
					error = "only this machine is reachable: " + url;
				}
			} catch (Exception e) {
				error = e.Message;
			}
		}
	}

	/// <summary>
	/// The Android Java layer: each static call is printed as "android: method(args)" and kept in
	/// calls. Its answers come back through the host as messages to scene objects.
	/// </summary>
	public class AndroidJavaClass : IDisposable
	{
		public static List<string> calls = new List<string>();

		public AndroidJavaClass(string className)
		{
		}

		public void CallStatic(string methodName, params object[] args)
		{
			string call = methodName + "(" + string.Join(", ", args) + ")";
			calls.Add(call);
			Console.WriteLine("android: " + call);
		}

		public void Dispose()
		{
		}
	}
}
