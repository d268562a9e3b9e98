using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads scene 0 as the example's player builds it, on an empty engine and empty prefs.
public abstract class SceneTest
{
	protected SceneTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "ghost-camera-tests", "playerprefs.txt");
		Player.Reset();
		PlayerPrefs.DeleteAll();
		SmallBanner.AdMobFlag = false;
		SystemInfo.supportsImageEffects = true;
		typeof(OSHookBridge).GetField("started", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		AndroidNotificationManager.instance.scheduled.Clear();
		lock (AdSdkStandIn.hits) AdSdkStandIn.hits.Clear();
	}

	protected static T One<T>() { return Object.FindObjectsOfType(typeof(T)).Cast<T>().Single(); }

	protected static void Press(KeyCode key)
	{
		Input.PressKey(key);
		Player.Frame();
	}

	// A tap at GUI coordinates (origin top left), as Input gets it.
	protected static void Tap(float x, float y, int button = 0)
	{
		Input.Click(x, Screen.height - y, button);
		Player.Frame();
	}

	protected static int Hits(string path)
	{
		lock (AdSdkStandIn.hits) return AdSdkStandIn.hits.TryGetValue(path, out int n) ? n : 0;
	}

	protected static string Stamp(DateTime t) { return t.Year + "-" + t.Month + "-" + t.Day + " " + t.Hour + ":" + t.Minute + ":" + t.Second; }
}
