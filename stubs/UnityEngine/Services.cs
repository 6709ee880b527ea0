// Stand-in for the engine's (Unity's) services: Debug, Application (scene loads and the phone's
// browser), Screen, Input, PlayerPrefs (kept in a file), Resources, GUI, Profiler and SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write(Convert.ToString(message)); }

		public static void LogError(object message)
		{
			Engine.Errors.Add(Convert.ToString(message));
			Write("Error: " + message);
		}

		static void Write(string line)
		{
			Engine.Log.Add(line);
			if (Engine.Echo) Console.WriteLine(line);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>The last URL handed to the browser.</summary>
		public static string lastURL { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }

		public static void OpenURL(string url)
		{
			lastURL = url;
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Screen
	{
		/// <summary>Set by the host; a phone-sized 640 x 1136 unless it says otherwise.</summary>
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
	}

	public static class Input
	{
		internal static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
		/// <summary>Host side: holds or releases a key; a new hold is pressed down on the next frame.</summary>
		public static void Hold(KeyCode key, bool down) { if (!down) held.Remove(key); else if (!held.ContainsKey(key)) held[key] = Time.frameCount + 1; }
		public static bool GetKeyDown(KeyCode key) { return held.TryGetValue(key, out int frame) && frame == Time.frameCount; }
	}

	/// <summary>Saved strings, written to a file on each change and read back by a new run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		/// <summary>Host side: keeps the values in path (none: in memory only) and reads what it holds.</summary>
		public static void Use(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] kv = line.Split('=');
				if (kv.Length == 2) values[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { values[key] = value; Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }

		static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)));
		}
	}

	public static class Resources
	{
		/// <summary>What the host registered at path (Engine.AddAsset), else null.</summary>
		public static Object Load(string path) { return Engine.assets.TryGetValue(path, out Object asset) ? asset : null; }
		public static void UnloadUnusedAssets() { }
	}

	public static class GUI
	{
		public static string TextField(Rect position, string text) { return text; }
	}

	public static class Profiler
	{
		public static long usedHeapSize { get { return GC.GetTotalMemory(false); } }
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1048576); } }
	}
}
