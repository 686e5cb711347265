// Stand-in for the Unity engine: time, input, screen, application, log, PlayerPrefs and render settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
		/// <summary>Every frame lasts Engine.FrameTime, scaled by timeScale.</summary>
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
		internal static void Reset() { time = 0; frameCount = 0; timeScale = 1f; }
	}

	public enum KeyCode { None, Space, Return, Escape }

	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held;
		static int downFrame = -1;
		static readonly Dictionary<KeyCode, int> keyFrames = new Dictionary<KeyCode, int>();

		internal static void Press(bool down)
		{
			if (held == down) return;
			held = down;
			if (down) downFrame = Time.frameCount + 1;
		}
		internal static void PressKey(KeyCode key) { keyFrames[key] = Time.frameCount + 1; }
		internal static void Reset() { mousePosition = Vector3.zero; held = false; downFrame = -1; keyFrames.Clear(); }

		public static bool GetMouseButton(int button) { return button == 0 && (held || downFrame == Time.frameCount); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && downFrame == Time.frameCount; }
		public static bool GetKeyDown(KeyCode key) { int f; return keyFrames.TryGetValue(key, out f) && f == Time.frameCount; }
	}

	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public static class Application
	{
		/// <summary>The setting PERSISTENT_DATA_PATH, else ./persistent.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Path.GetFullPath(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		/// <summary>No browser or mailer here: the address is printed.</summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	/// <summary>Kept as JSON in PlayerPrefs.json under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}
		internal static void Reload() { values = null; }
		static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); Save(); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { JsonElement e; return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { JsonElement e; return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? (float)e.GetDouble() : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { JsonElement e; return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		/// <summary>From min up to, not including, max.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}
}
