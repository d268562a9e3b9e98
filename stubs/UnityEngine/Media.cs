// Stand-in for the Unity engine (not Unity itself): textures, the phone's camera, shaders and
// materials, the camera, immediate-mode GUI and WWW. Nothing is drawn: a renderer is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public struct WebCamDevice
	{
		public string name;
	}

	// The phone's camera: one device, playing or stopped.
	public class WebCamTexture : Texture
	{
		public static WebCamDevice[] devices { get { return new[] { new WebCamDevice { name = "Stand-in back camera" } }; } }
		public int requestedWidth, requestedHeight;
		public bool isPlaying;

		public WebCamTexture(int width, int height) { requestedWidth = this.width = width; requestedHeight = this.height = height; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Shader : Object
	{
		// A blank placeholder shader of that name.
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	// Keeps the values set on it.
	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Shader shader;
		public Texture mainTexture;

		public Material(Shader shader) { this.shader = shader; }
		public void SetFloat(string key, float value) { values[key] = value; }
		public void SetColor(string key, Color value) { values[key] = value; }
		public void SetVector(string key, Vector4 value) { values[key] = value; }
		public float GetFloat(string key) { object v; return values.TryGetValue(key, out v) ? (float)v : 0; }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material material) { }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main { get { var all = FindObjectsOfType(typeof(Camera)); return all.Length > 0 ? (Camera)all[0] : null; } }
	}

	// A window runs its function with its rectangle as the origin; a button is true when a click
	// is released inside it (GUI coordinates: origin top left).
	public static class GUI
	{
		public delegate void WindowFunction(int id);
		static Rect window;

		public static Rect Window(int id, Rect rect, WindowFunction func, string text)
		{
			window = rect;
			try { func(id); }
			finally { window = new Rect(); }
			return rect;
		}

		public static Rect ModalWindow(int id, Rect rect, WindowFunction func, string text) { return Window(id, rect, func, text); }

		public static bool Button(Rect rect, string text)
		{
			var p = Input.mousePosition;
			rect.x += window.x;
			rect.y += window.y;
			return Input.GetMouseButtonUp(0) && rect.Contains(new Vector3(p.x, Screen.height - p.y, 0));
		}

		public static void DrawTexture(Rect rect, Texture image) { }
	}

	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	// Reads file:// and http(s) on this machine only, at once; any other host gives an error, as
	// offline.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string error, text;
		public ThreadPriority threadPriority;

		public WWW(string url)
		{
			try
			{
				var uri = new Uri(url);
				if (uri.IsFile) text = File.ReadAllText(uri.LocalPath);
				else if (uri.IsLoopback) text = client.GetStringAsync(uri).GetAwaiter().GetResult();
				else throw new HttpRequestException("Cannot resolve destination host");
			}
			catch (Exception e) { error = e.Message; }
		}

		public string data { get { return text; } }
		public Texture2D texture { get { return error == null ? new Texture2D(8, 8) : null; } }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}
}
