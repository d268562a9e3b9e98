// Stand-in for the Unity player loop (not Unity itself): the example and the tests drive it frame
// by frame. A frame runs Start, FixedUpdate and Update, the coroutines, the camera's image effects
// and OnGUI, then the deferred Destroy calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		public const float FrameTime = 1f / 30;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int frameCount;

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Application.hasQuit; i--) Frame();
		}

		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			var all = Behaviours();
			foreach (var b in all)
				if (Enabled(b) && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (var b in all) if (Enabled(b) && b.started) Call(b, "FixedUpdate");
			foreach (var b in all) if (Enabled(b) && b.started) Call(b, "Update");
			foreach (var r in routines.ToArray()) if (r.frame < frameCount && Time.time >= r.until) Step(r);
			var screen = new RenderTexture(Screen.width, Screen.height, 24);
			foreach (Camera camera in Object.FindObjectsOfType(typeof(Camera)))
				foreach (var b in camera.gameObject.GetComponents<MonoBehaviour>())
					if (Enabled(b) && b.started) Call(b, "OnRenderImage", screen, null);
			foreach (var b in all) if (Enabled(b) && b.started) Call(b, "OnGUI");
			Input.Clear();
			foreach (var o in destroyQueue.ToArray()) Object.DestroyImmediate(o);
			destroyQueue.Clear();
		}

		// The phone's lifecycle: OnApplicationPause(true) when the app leaves, false when it resumes.
		public static void Pause(bool paused) { SendToAll("OnApplicationPause", paused); }

		// For the tests: an empty scene at time 0.
		public static void Reset()
		{
			foreach (var go in GameObject.scene.ToArray()) go.Kill();
			routines.Clear();
			destroyQueue.Clear();
			Time.time = 0;
			Application.hasQuit = false;
			Input.Clear();
		}

		internal static void SendToAll(string method, params object[] args)
		{
			foreach (var b in Behaviours()) if (Enabled(b)) Call(b, method, args);
		}

		static List<MonoBehaviour> Behaviours()
		{
			var all = new List<MonoBehaviour>();
			foreach (var go in GameObject.scene.ToArray()) all.AddRange(go.GetComponents<MonoBehaviour>());
			return all;
		}

		static bool Enabled(MonoBehaviour b) { return b && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		// Runs a coroutine to its next yield; it resumes after WaitForSeconds of game time, else next
		// frame (a WWW is done when it is made). It stops with its object.
		static void Step(Routine r)
		{
			bool more = false;
			if (r.owner && r.owner.gameObject.activeInHierarchy)
			{
				try { more = r.body.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); }
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			var wait = r.body.Current as WaitForSeconds;
			r.frame = frameCount;
			r.until = Time.time + (wait == null ? 0 : wait.seconds);
		}

		// SendMessage: the method with one parameter gets the value (a string converted to its
		// type), else the one with none is called.
		internal static bool Send(Component c, string name, object value)
		{
			var m = Method(c.GetType(), name, 1);
			if (m == null) return Call(c, name);
			var type = m.GetParameters()[0].ParameterType;
			if (value is string && type != typeof(string) && type != typeof(object))
				value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			return Call(c, name, value);
		}

		// Calls a message method by name, public or not; an exception is logged, as Unity does.
		internal static bool Call(Component c, string name, params object[] args)
		{
			var m = Method(c.GetType(), name, args.Length);
			if (m == null) return false;
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		static MethodInfo Method(Type type, string name, int count)
		{
			string key = type.FullName + "." + name + "/" + count;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (var t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
					if (m.Name == name && m.GetParameters().Length == count) found = m;
			return methods[key] = found;
		}
	}
}
