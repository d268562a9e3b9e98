// Plays the Unity player for the scripts in src/ on the stand-in engine: builds scene 0 and the
// banner prefabs, then reads one command a line from standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Runs commands until standard input ends or something sets Application.hasQuit, such as the
	/// quit command or a script calling Application.Quit. hasQuit is tested before ReadLine, so no
	/// line is read after a quit. The final Quit call does nothing if Quit has already run, so
	/// OnApplicationQuit and PlayerPrefs.Save happen once.
	/// </summary>
	public static void Main()
	{
		BuildScene();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			// Runs of spaces give no empty words, and a blank line is skipped without being
			// echoed. Any exception a command throws is printed as an error line, and the loop
			// goes on.
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line);
			try { Run(words); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
		Application.Quit();
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			// Seconds are parsed with the invariant culture, so "wait 0.5" means half a second on
			// any machine.
			case "wait": Player.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			// Words from the fourth on are joined with single spaces into one string argument, so
			// "send X M a  b" passes "a b". With only three words the argument is null.
			case "send": Holder(w[1]).SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
			// Enum.Parse is case-sensitive and this KeyCode has only None and Escape, so "key
			// Escape" works and any other name throws.
			case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1])); Player.Frame(); break;
			case "click": Input.Click(float.Parse(w[1]), float.Parse(w[2]), w.Length > 3 ? int.Parse(w[3]) : 0); Player.Frame(); break;
			case "pause": Player.Pause(true); break;
			case "resume": Player.Pause(false); break;
			case "quit": Application.Quit(); break;
			case "look": Look(); break;
			default: Console.WriteLine("commands: wait S, send COMPONENT METHOD [ARG], key NAME, click X Y [BUTTON], pause, resume, quit, look"); break;
		}
	}

	/// <summary>
	/// Looks only among objects active in the hierarchy and matches the bare type name exactly,
	/// without a namespace. It returns the first match in scene order.
	/// </summary>
	static GameObject Holder(string component)
	{
		foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))
			if (go.GetComponents<Component>().Any(c => c.GetType().Name == component)) return go;
		throw new ArgumentException("no active object holds " + component);
	}

	// Each active object with its components' public fields, as the inspector shows them.
	static void Look()
	{
		foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))
		{
			Console.WriteLine(go.name);
			// Only public instance fields are listed, not properties, so Behaviour.enabled shows
			// while name does not.
			foreach (var c in go.GetComponents<Component>())
				Console.WriteLine("  " + c.GetType().Name + string.Concat(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => " " + f.Name + "=" + Show(f.GetValue(c)))));
		}
	}

	/// <summary>
	/// A destroyed Unity object is false and prints None, but a null reference fails every is test
	/// and prints null. Arrays go element by element through this method, and floats keep at most
	/// three decimals: 1.23456 prints 1.235, and 2.0 prints 2.
	/// </summary>
	static string Show(object value)
	{
		var o = value as Object;
		if (value is Object) return o ? o.name ?? o.GetType().Name : "None";
		if (value is Array) return "[" + string.Join(", ", ((Array)value).Cast<object>().Select(Show)) + "]";
		if (value is float) return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		return value is string ? "\"" + value + "\"" : value == null ? "null" : value.ToString();
	}

	// Scene 0 as the editor saved it; objects are wired while inactive, as a scene load does.
	public static void BuildScene()
	{
		var camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFilterPack_AAA_SuperComputer>();

		var canvas = new GameObject("Canvas");
		var scaler = canvas.AddComponent<CanvasScaler>();
		var game = new GameObject("GameController");
		// The object is inactive while its component is added, so Awake is sent only at
		// SetActive(true) below, after every reference is assigned.
		game.SetActive(false);
		var controller = game.AddComponent<GameController>();
		controller.filStart1 = Off<CameraFilterPack_Color_GrayScale>(camera);
		controller.filStart2 = Off<CameraFilterPack_TV_Chromatical>(camera);
		controller.filG1 = Off<CameraFilterPack_Color_Chromatic_Aberration>(camera);
		controller.filG2 = Off<CameraFilterPack_Distortion_Dream>(camera);
		controller.filG3 = Off<CameraFilterPack_FX_Drunk>(camera);
		controller.cS = scaler;
		controller.imgCam = Child(canvas, "CameraImage", true).AddComponent<RawImage>();
		controller.img = Child(canvas, "Ghost", true).AddComponent<Image>();
		controller.img.color = new Color(1, 1, 1, 0);
		controller.goHide = Child(canvas, "StartPanel", true);
		controller.goShow1 = Child(canvas, "ShowPanel", false);
		controller.goShow2 = Child(canvas, "ShowPanel2", false);
		game.SetActive(true);

		var globals = new GameObject("Globals");
		// All five components are attached before SetActive(true) wakes them in the order they
		// were added, so none wakes while another is still missing.
		globals.SetActive(false);
		globals.AddComponent<GlobalObject>();
		globals.AddComponent<GlobalTime>();
		globals.AddComponent<GlobalEnergy>();
		globals.AddComponent<GlobalMessage>();
		globals.AddComponent<GlobalWord>().words = new[] {
			"Something is standing behind you. Open _producName_ and look.",
			"The ghost in _producName_ misses you.",
			"Who did _producName_ see last night?" };
		globals.SetActive(true);

		new GameObject("SDK").AddComponent<PluginController>().apiKey = "";
		new GameObject("test").AddComponent<test>();

		foreach (var name in new[] { "FullScreenObject", "FullScreenObjectOnStart", "FullScreenObjectOnClose" })
		{
			var banner = Prefab(name).AddComponent<FullScreenBannerSession>();
			banner.action = "session";
			banner.xButtonTexture = Blank();
			banner.backGroundImage = Blank();
		}
		var small = Prefab("SmallBannerObject").AddComponent<SmallBanner>();
		small.xButtonTexture = Blank();
		small.backGroundImage = Blank();
	}

	static T Off<T>(GameObject go) where T : Behaviour
	{
		var filter = go.AddComponent<T>();
		filter.enabled = false;
		return filter;
	}

	static GameObject Child(GameObject parent, string name, bool active)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static GameObject Prefab(string name)
	{
		var prefab = new GameObject(name);
		// Register removes the object from the scene and marks it as an asset before the caller
		// adds components, so their Awake never runs; only instantiated copies wake. Adding the
		// components first would wake them at once.
		Resources.Register(name, prefab);
		return prefab;
	}

	// A blank placeholder: the art is not in the repository.
	static Texture Blank() { return new Texture2D(1, 1) { name = "blank" }; }
}
