/*
 * Wraps calls from C# into a native Java class through AndroidJavaClass, building a new class
 * handle on each call. Most calls catch every exception, log it and return a fallback value, so
 * failures and non-Android runs do not throw to callers. A static started flag, set by Starting,
 * gates the Try methods and SendRequst, so they do nothing or return null or false until then. The
 * banner helpers check for a scene object named "FullScreenObject" to keep at most one full-screen
 * banner. They also set its action string, which Quit and other components read to decide whether
 * closing the banner quits the application.
 */
using System;
using UnityEngine;

public class OSHookBridge
{
	/// <summary>
	/// Flipped to true by Starting and never reset here; the Try methods and SendRequst bail out
	/// while it is false.
	/// </summary>
	private static bool started = false;
	/// <summary>
	/// Only set and read through SetBannerIsOpen and GetBannerIsOpen; it is kept apart from the
	/// native BannerIsOpen query.
	/// </summary>
	private static bool bannerIsOpen = false;
	
	/// <summary>
	/// Passes v unchanged to the native method named HideAdMobSmall; what v means is decided on the
	/// Java side.
	/// </summary>
	public static void ShowAdMobSmall (bool v) {
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			manager.CallStatic("HideAdMobSmall", v);
		}
		catch (Exception)
		{
			Debug.LogError("cant hide admob");
			
		}
	}
	
	public static void showAdMobFullScreenBanner (string id, string click, string imp) {
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			manager.CallStatic("showAdMobFullScreenBanner", id, click, imp);
		}
		catch (Exception)
		{
			Debug.LogError("cant open browser intent");
			
		}
	}
	/// <summary>
	/// Calls the same native method as showAdMobFullScreenBanner with a fourth argument of true, so
	/// a matching four-argument Java overload must exist.
	/// </summary>
	public static void showAdMobFullScreenBannerEscape (string id, string click, string imp) {
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			manager.CallStatic("showAdMobFullScreenBanner", id, click, imp, true);
		}
		catch (Exception)
		{
			Debug.LogError("cant open browser intent");
			
		}
	}
	
	public static void showAdMobAdSmall (string id, string click, string imp) {
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			manager.CallStatic("showAdMobAdSmall", id, click, imp);
		}
		catch (Exception)
		{
			Debug.LogError("cant open browser intent");
			
		}
	}
	
	public static void Starting()
	{
		started = true;
	}
	
	public static bool isStart()
	{
		return started;
	}
	public static void SetBannerIsOpen(bool open)
	{
		bannerIsOpen = open;
	}
	
	public static bool GetBannerIsOpen()
	{
		return bannerIsOpen;
	}
	/// <summary>
	/// On failure this reports online, so callers proceed as if connected when the native call is
	/// unavailable.
	/// </summary>
	public static bool isOnline()
	{
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			return manager.CallStatic<bool>("isOnline");
		}
		catch (Exception)
		{
			Debug.LogError("cant check is online");
			return true;
		}
	}
	/// <summary>
	/// On failure this returns null instead of a URL.
	/// </summary>
	public static string GetUrl()
	{
		
		
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			return manager.CallStatic<string>("getURL");
		}
		catch (Exception)
		{
			Debug.LogError("dont get url");
			return null;
		}
	}
	
	public static string GetUnityUrl()
	{
		
		
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			return manager.CallStatic<string>("getUnityUrl");
		}
		catch (Exception)
		{
			Debug.LogError("dont get url");
			return null;
		}
	}
	
	/// <summary>
	/// On failure this returns the application's own identifier.
	/// </summary>
	public static string GetPackadgeName()
	{
		
		
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			return manager.CallStatic<string>("getPackadgeName");
		}
		catch (Exception)
		{
			Debug.LogError("dont PackadgeName");
			return Application.identifier;
		}
	}
	
	/// <summary>
	/// On failure this falls back to Unity's own product name.
	/// </summary>
	public static string GetProductName()
	{
		
		
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			return manager.CallStatic<string>("getProductName");
		}
		catch (Exception)
		{
			Debug.LogError("dont ProductName");
			return Application.productName;
		}
	}
		
	public static void OpenBrowser(string url)
	{
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			manager.CallStatic("openBrowser", url);
		}
		catch (Exception)
		{
			Debug.LogError("cant open browser intent");
		}
	}
	
	
	
		
	public static void RateUs()
	{
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			manager.CallStatic("rateUs");
		}
		catch (Exception)
		{
			Debug.LogError("cant open google play");
		}
	}
	
	/// <summary>
	/// Returns null before Starting() and on failure.
	/// </summary>
	public static string SendRequst (string url) {
		
		if(!started)
		{
			return null;
		}
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			return manager.CallStatic<string>("sendRequst", url);
		}
		catch (Exception)
		{
			Debug.LogError("cant open browser intent");
			return null;
		}
	}

	
		
	/// <summary>
	/// Returns -1 on failure, a value no real bundle version takes.
	/// </summary>
	public static int getBundleVersion()
	{
		
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			return manager.CallStatic<int>("getBundleVersion");
		}
		catch (Exception)
		{
			Debug.LogError("dont get url");
			return -1;
		}
	}
	
	/// <summary>
	/// Has no try/catch and uses a different Java class, so a failure here throws to the caller.
	/// </summary>
	public static void SendUnityMessage(string objectName,string methodName,string parametrText)
	{
		AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.player.Bridge");
		manager.CallStatic("SendUnityMessage", objectName, methodName, parametrText);
	}
	
	/// <summary>
	/// Returns false on failure, so callers cannot tell a refused key from an unavailable bridge.
	/// </summary>
	public static bool SendApiKey(string apiKey)
	{
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			return manager.CallStatic<bool>("sendApiKey", apiKey);
		}
		catch (Exception)
		{
			Debug.LogError("cant send api key");
			return false;
		}
	}
	
	public static bool GetBanner (string id,string msg) {
		
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			return manager.CallStatic<bool>("getAppsgeyserBanner", id, msg);
		}
		catch (Exception)
		{
			Debug.LogError("cant get banner");
			return false;
		}
	}

	
	private static void ShowFullScreenBanner () {
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			manager.CallStatic("makeBanner");
		}
		catch (Exception)
		{
			Debug.LogError("cant open browser intent");
		}
	}
	
	public static void EscapeAlert () {
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			manager.CallStatic("escapeAlert");
		}
		catch (Exception)
		{
			Debug.LogError("cant  make escape alert");
		}
	}
	public static void EscapeAlertEnternalBanner () {
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			manager.CallStatic("escapeAlertEnternalBanner");
		}
		catch (Exception)
		{
			Debug.LogError("cant  make escape alert");
		}
	}
	
	private static bool BannerIsOpen () {
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			return manager.CallStatic<bool>("appsgeyserBannerIsOpen");
		}
		catch (Exception)
		{
			Debug.LogError("cant check banner");
			return false;
		}
	}
	
	private static void ShowFullScreenBanner (string id, string msg) {
		
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			manager.CallStatic("makeBannerById", id, msg);
		}
		catch (Exception)
		{
			Debug.LogError("cant make fsbanner");
		}
	}
	private static void ShowFullScreenBanner (string id, string msg, String action) {
		
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			manager.CallStatic("makeBannerByIdInAction", id, msg, action);
		}
		catch (Exception)
		{
			Debug.LogError("cant open browser intent");
		}
	}
	
	private static void CloseFullScreenBanner () {
		try
		{
			AndroidJavaClass manager = new AndroidJavaClass("com.appsgeyser.sdk.AppsgeyserSDK");
			manager.CallStatic("closeFullScreenBanner");
		}
		catch (Exception)
		{
			Debug.LogError("cant make banner");
		}
	}

	/// <summary>
	/// Does nothing until started. The inner call catches its own exceptions, so this outer catch
	/// only logs failures it raises itself.
	/// </summary>
	public static void TryCloseFullScreenBanner()
	{
		if(!started)
		{
			return;
		}
		try 
		{
			CloseFullScreenBanner();
		}
		catch 
		{
			if (Application.platform == RuntimePlatform.Android) 
			{
				Debug.LogError("CloseFullScreenBanner() failed");
			}
		}
	}

	/// <summary>
	/// Reuses an existing "FullScreenObject" if one is in the scene; otherwise it creates one from
	/// a prefab. The name is reset after Instantiate because Unity appends "(Clone)", and Find
	/// relies on the exact name.
	/// </summary>
	public static void TryToShowBanner()
	{
		if(!started)
		{
			return;
		}
		try 
		{
			GameObject oldObject = GameObject.Find("FullScreenObject");
			if (!oldObject) 
			{
				oldObject = Resources.Load("FullScreenObject", typeof(GameObject)) as GameObject; 
				oldObject = MonoBehaviour.Instantiate(oldObject) as GameObject; 
				oldObject.name = "FullScreenObject";
				FullScreenBannerSession fs= oldObject.GetComponent<FullScreenBannerSession>();
				// The "session" action means closing this banner does not quit the application.
				fs.action = "session";
			}
		}
		catch 
		{
			if (Application.platform == RuntimePlatform.Android) 
			{
				Debug.LogError("ShowFullScreenBanner failed");
			}
		}
	}
	/// <summary>
	/// Same single-instance pattern with the on-start prefab; the action is left at whatever value
	/// the prefab holds.
	/// </summary>
	public static void TryToShowBannerOnStart()
	{
		if(!started)
		{
			return;
		}
		try 
		{
			GameObject oldObject = GameObject.Find("FullScreenObject");
			if (!oldObject) 
			{
				oldObject = Resources.Load("FullScreenObjectOnStart", typeof(GameObject)) as GameObject; 
				oldObject = MonoBehaviour.Instantiate(oldObject) as GameObject; 
				oldObject.name = "FullScreenObject";
				
			}
		}
		catch 
		{
			if (Application.platform == RuntimePlatform.Android) 
			{
				Debug.LogError("ShowFullScreenBanner failed");
			}
		}
	}
	public static void TryToShowBannerOnClose()
	{
		if(!started)
		{
			return;
		}
		try 
		{
			GameObject oldObject = GameObject.Find("FullScreenObject");
			if (!oldObject) 
			{
				oldObject = Resources.Load("FullScreenObjectOnClose", typeof(GameObject)) as GameObject; 
				oldObject = MonoBehaviour.Instantiate(oldObject) as GameObject; 
				oldObject.name = "FullScreenObject";
				FullScreenBannerSession fs= oldObject.GetComponent<FullScreenBannerSession>();
				// "onclose" makes Quit, the escape handler in PluginController and
				// SmallBanner.Close quit the application when this banner is closed.
				fs.action = "onclose";
			}

		}
		catch 
		{
			if (Application.platform == RuntimePlatform.Android) 
			{
				Debug.LogError("ShowFullScreenBanner failed");
			}
		}
	}	
	public static void TryToShowBanner(string id, string msg)
	{
		if(!started)
		{
			return;
		}
		try 
		{
			ShowFullScreenBanner (id, msg);
		}
		catch 
		{
			if (Application.platform == RuntimePlatform.Android) 
			{
				Debug.LogError("ShowFullScreenBanner failed");
			}
		}
	}
	
	public static void TryToShowBanner(string id, string msg, String action)
	{
		if(!started)
		{
			return;
		}
		try 
		{
			ShowFullScreenBanner (id, msg, action);
		}
		catch 
		{
			if (Application.platform == RuntimePlatform.Android) 
			{
				Debug.LogError("ShowFullScreenBanner failed");
			}
		}
	}
	
	public static void TryEscapeAlert()
	{
		if(!started)
		{
			return;
		}
		try 
		{
			EscapeAlert();
		}
		catch
		{
			if (Application.platform == RuntimePlatform.Android) 
			{
				Debug.LogError("fail escape alert");
			}
		}
	}
	
	/// <summary>
	/// Returns false both before Starting and when the native query fails.
	/// </summary>
	public static bool TryCheckBannerIsOpen(){
		
		if(!started)
		{
			return false;
		}
		try 
		{
			return 	BannerIsOpen();
		}
		catch
		{
			if (Application.platform == RuntimePlatform.Android) 
			{
				Debug.LogError("fail check is open banner");
			}
			return false;
		}
	}
	
	/// <summary>
	/// The started check is repeated here, and SendRequst already catches and returns null.
	/// </summary>
	public static string TrySendRequst (string url) {
		
		if(!started)
		{
			return null;
		}
		try 
		{
			return SendRequst (url);
		}
		catch 
		{
			if (Application.platform == RuntimePlatform.Android) 
			{
				Debug.LogError("fail send requst");
			}
			return null;
		}
	}
	
	/// <summary>
	/// Does nothing before Starting, unlike OpenBrowser, which calls the native side right away.
	/// </summary>
	public static void TryOpenBrowser (string url) {
		
		if(!started)
		{
			return;
		}
		try 
		{
			OpenBrowser (url);
		}	
		catch 
		{
			if (Application.platform == RuntimePlatform.Android) 
			{
				Debug.LogError("fail open browser");
			}
		}
	}
	
	/// <summary>
	/// These four wrappers ignore their message argument and all show the default session banner.
	/// </summary>
	public static void TryShowSessionBanner()
	{
		TryToShowBanner();
	}
	public static void TryShowSessionBanner(string msg)
	{
		TryToShowBanner();
	}
	
	public static void TryShowMenuBanner()
	{
		TryToShowBanner();
	}
	public static void TryShowMenuBanner(string msg)
	{
		TryToShowBanner();
	}
	

	/// <summary>
	/// With no banner present, the native escape alert is shown. With an "onclose" banner, the
	/// application quits. With any other banner, nothing happens.
	/// </summary>
	public static void Quit()
	{
		if(!GameObject.Find("FullScreenObject"))
		{
			EscapeAlertEnternalBanner();
		}
		else if(GameObject.Find("FullScreenObject").GetComponent<FullScreenBannerSession>().action=="onclose")
		{
			GlobalObject.Instance.QuitApplication();
		}
	}
}
