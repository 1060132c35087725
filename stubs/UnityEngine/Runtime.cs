// Stand-in for the game engine's runtime services: Time, Debug, Input (keys the host presses for one
// frame), Screen, Application (OpenURL prints the address, Quit ends the host), PlayerPrefs kept in a
// file, and Resources (prefabs the host registers, blank placeholder textures).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; } = 1f / 60f;
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public enum KeyCode { None, Escape, X }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		/// <summary>The host presses a key: it is down during the next frame.</summary>
		public static void Press(KeyCode key) { keys.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Application
	{
		/// <summary>Set by Quit; the host ends when it sees it.</summary>
		public static bool isQuitting { get; internal set; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { isQuitting = true; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				return values;
			}
		}

		internal static void Unload() { values = null; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out var v) ? v : defaultValue;
		}
		public static void SetString(string key, string value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + Uri.EscapeDataString(p.Value ?? "")));
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		/// <summary>The host registers a prefab under its path; it leaves the scene.</summary>
		public static void Register(string path, GameObject prefab)
		{
			foreach (var g in prefab.Subtree().ToList())
			{
				g.isPrefab = true;
				Engine.scene.Remove(g);
			}
			prefabs[path] = prefab;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(Texture2D)) return new Texture2D(path.Substring(path.LastIndexOf('/') + 1));
			return prefabs.TryGetValue(path, out var prefab) ? prefab : null;
		}
	}
}
