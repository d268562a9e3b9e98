// Stand-in for the Unity engine (not Unity itself): values, time, input, the player's settings,
// PlayerPrefs and Resources, with only the members that src/, the example and the tests call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		// As Unity's: the top is left out.
		public static int Range(int min, int max) { return min < max ? random.Next(min, max) : min; }
		public static float RandomRange(float min, float max) { return Range(min, max); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message); }
	}

	// As in Unity, a component's constructor and field initializers may not ask for the screen.
	public static class Screen
	{
		internal static bool constructing;
		public static int width { get { return Size("width", 480); } }
		public static int height { get { return Size("height", 800); } }

		static int Size(string name, int value)
		{
			if (constructing) throw new UnityException("get_" + name + " is not allowed to be called from a MonoBehaviour constructor, call it in Awake or Start instead.");
			return value;
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects = true;
	}

	public enum RuntimePlatform { Android = 11 }

	public static class Application
	{
		// The player's settings.
		public static string productName = "Ghost Camera", identifier = "com.example.ghostcamera", version = "1";
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static int loadedLevel { get { return 0; } }
		// Stand-in only: true once Quit has run, so the player stops.
		public static bool hasQuit { get; internal set; }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		public static void Quit()
		{
			if (hasQuit) return;
			hasQuit = true;
			Player.SendToAll("OnApplicationQuit");
			PlayerPrefs.Save();
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		static KeyCode key;
		static int button = -1;
		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode k) { return k != KeyCode.None && k == key; }
		public static bool GetMouseButtonDown(int b) { return b == button; }
		public static bool GetMouseButtonUp(int b) { return b == button; }

		// Stand-in only: the player sets input for the next frame; a click is pressed and released
		// in it, at Input's coordinates (origin bottom left).
		public static void PressKey(KeyCode k) { key = k; }
		public static void Click(float x, float y, int b) { mousePosition = new Vector3(x, y, 0); button = b; }
		internal static void Clear() { key = KeyCode.None; button = -1; }
	}

	// Values last between runs in one plain text file, a "key<TAB>value" line each.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ghost-camera", "playerprefs.txt");
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(path))
						foreach (var line in File.ReadAllLines(path))
							if (line.Contains('\t')) values[line.Split('\t')[0]] = line.Substring(line.IndexOf('\t') + 1);
				}
				return values;
			}
		}

		public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : ""; }
		public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(GetString(key), out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path, Type type)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) && type.IsInstanceOfType(asset) ? asset : null;
		}

		// Stand-in only: the player registers what the build's Resources hold. A GameObject leaves
		// the scene and becomes a prefab, whose components never wake.
		public static void Register(string path, Object asset)
		{
			var prefab = asset as GameObject;
			if (prefab != null)
			{
				GameObject.scene.Remove(prefab);
				prefab.asset = true;
			}
			assets[path] = asset;
		}
	}
}
