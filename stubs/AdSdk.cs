// Stand-in for the ad SDK's Java side on the phone (an ad service: a plain stand-in, not a
// rebuild) and for its ad server, a small HTTP listener on 127.0.0.1 (port from AD_SERVER_PORT,
// a free one when unset). Native banners, alerts and the browser print what they would show.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace UnityEngine
{
	// Hands each static call on by its method name, whatever the class, to AdSdkStandIn; a method
	// it lacks throws, as JNI does.
	public class AndroidJavaClass
	{
		readonly string className;

		public AndroidJavaClass(string className) { this.className = className; }

		public void CallStatic(string method, params object[] args) { Invoke(method, args); }

		public T CallStatic<T>(string method, params object[] args) { return (T)Invoke(method, args); }

		object Invoke(string method, object[] args)
		{
			foreach (var m in typeof(AdSdkStandIn).GetMethods())
				if (m.Name == method && m.GetParameters().Length == args.Length) return m.Invoke(null, args);
			throw new MissingMethodException("java.lang.NoSuchMethodError: " + className + "." + method);
		}
	}
}

public static class AdSdkStandIn
{
	// Requests the ad server has had, by path.
	public static readonly Dictionary<string, int> hits = new Dictionary<string, int>();
	static string root;
	static bool bannerOpen;

	static string Root
	{
		get
		{
			if (root == null)
			{
				string setting = Environment.GetEnvironmentVariable("AD_SERVER_PORT");
				int port = string.IsNullOrEmpty(setting) ? FreePort() : int.Parse(setting);
				var listener = new HttpListener();
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
				listener.Start();
				new Thread(() => Serve(listener)) { IsBackground = true }.Start();
				root = "http://127.0.0.1:" + port + "/";
			}
			return root;
		}
	}

	static int FreePort()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	// The ad description, a blank placeholder image, and the tracking hits it prints.
	static void Serve(HttpListener listener)
	{
		var blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");
		while (true)
		{
			var context = listener.GetContext();
			string path = context.Request.Url.AbsolutePath.Trim('/');
			lock (hits) hits[path] = hits.TryGetValue(path, out int n) ? n + 1 : 1;
			byte[] body = path == "image.png" ? blank : Encoding.UTF8.GetBytes(path == "unity"
				? "{\"image\":\"" + root + "image.png\",\"click\":\"" + root + "landing\",\"clickTracking\":\"" + root + "click\",\"impression\":\"" + root + "impression\",\"refresh\":\"60\"}"
				: "ok");
			if (path == "click" || path == "impression") Console.WriteLine("Ad server: " + path + " tracked");
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	static void Show(string what) { Console.WriteLine("SDK: " + what); }

	public static bool sendApiKey(string key)
	{
		Show("API key sent");
		foreach (PluginController sdk in UnityEngine.Object.FindObjectsOfType(typeof(PluginController))) sdk.gameObject.SendMessage("sdkStarted", "");
		return true;
	}

	public static string getUnityUrl() { return Root + "unity"; }
	public static string getURL() { return Root; }

	public static string sendRequst(string url)
	{
		var www = new WWW(url);
		if (www.error != null) throw new WebException(www.error);
		return www.text;
	}

	// The stand-in phone is online: its ad server is on this machine.
	public static bool isOnline() { return true; }
	public static string getProductName() { return Application.productName; }
	public static string getPackadgeName() { return Application.identifier; }
	public static int getBundleVersion() { return int.Parse(Application.version); }

	public static void makeBanner() { OpenBanner("full-screen banner"); }
	public static void makeBannerById(string id, string msg) { OpenBanner("full-screen banner " + id); }
	public static void makeBannerByIdInAction(string id, string msg, string action) { OpenBanner("full-screen banner " + id + " for " + action); }
	public static bool getAppsgeyserBanner(string id, string msg) { OpenBanner("banner " + id); return true; }
	public static bool appsgeyserBannerIsOpen() { return bannerOpen; }

	static void OpenBanner(string what)
	{
		bannerOpen = true;
		Show(what + " shown");
	}

	public static void closeFullScreenBanner()
	{
		bannerOpen = false;
		Show("full-screen banner closed");
	}

	public static void escapeAlert() { Show("alert: quit the app?"); }
	public static void escapeAlertEnternalBanner() { Show("alert with a banner: quit the app?"); }
	public static void showAdMobFullScreenBanner(string id, string click, string imp) { Show("AdMob full-screen banner " + id); }
	public static void showAdMobFullScreenBanner(string id, string click, string imp, bool escape) { Show("AdMob full-screen banner " + id + " on escape"); }
	public static void showAdMobAdSmall(string id, string click, string imp) { Show("AdMob small banner " + id); }
	public static void HideAdMobSmall(bool hide) { Show("AdMob small banner hidden: " + hide); }
	public static void openBrowser(string url) { Show("browser opens " + url); }
	public static void rateUs() { Show("store page to rate the app"); }

	// The player bridge: sends the message, as UnitySendMessage does.
	public static void SendUnityMessage(string objectName, string methodName, string text)
	{
		var go = GameObject.Find(objectName);
		if (go) go.SendMessage(methodName, text);
		else Debug.LogError("SendUnityMessage: no object " + objectName);
	}
}
