/*
 * Acts as the persistent receiver of native callbacks and drives the ad flow from the Unity side.
 * Awake keeps one copy alive under the name "__AppsgeyserSDK", and Start sends the API key.
 * sdkStarted unlocks OSHookBridge and shows the start and small banners. Banner events are
 * rebroadcast to every root object, and escape messages quit the application. Update handles the
 * back key by closing any full-screen banner or showing the exit alert on the first scene.
 */
using UnityEngine;


public class PluginController : MonoBehaviour
{
	
	private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
	private const string TWEET_LANGUAGE = "en";

	public string apiKey;
	
	public void BannerOnClose(string msg){
		OSHookBridge.TryToShowBannerOnClose();
	}
	
	/// <summary>
	/// Starting must come before TryToShowBannerOnStart, since every Try method returns early until
	/// the flag is set.
	/// </summary>
	public void sdkStarted(string msg)
	{
		
			OSHookBridge.Starting();
			OSHookBridge.TryToShowBannerOnStart();
		GameObject prefab = Resources.Load("SmallBannerObject", typeof(GameObject)) as GameObject; 
		 MonoBehaviour.Instantiate(prefab); 

	}
	
	public void closeBanner(string msg){
		BroadcastAll ("CloseBannerAppsgeyser", msg);
		// Listeners are notified first; for the two escape messages the application then quits.
		if(msg == "escape" || msg == "adMobEscape"){
			GlobalObject.Instance.QuitApplication();
		}
	}
	
	public void openBanner(string msg){
		

		
		BroadcastAll ("OpenBannerAppsgeyser", msg);
	}
	
	public void failBanner(string msg){
		BroadcastAll ("FailBannerAppsgeyser", msg);
		
		if(msg == "escape" || msg == "adMobEscape"){
			GlobalObject.Instance.QuitApplication();
		}
	}
	
	void Awake()
	{
		Init ();
	}
	
	void Init() {
		// Looks up by name, so the first copy keeps the name and any later copy destroys itself.
		if (GameObject.Find("__AppsgeyserSDK")!=null) {
			Destroy(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);
			gameObject.name = "__AppsgeyserSDK";
			
		}
	}
	
	void Start()
	{
		// An empty key is only logged; it is still sent to the native side.
		if (apiKey==string.Empty || apiKey==null){
			Debug.LogError ("Appsgeyser SDK: apiKey is empty or null. You should get apiKey on appsgeyser.com");
		}
		try
		{
			OSHookBridge.SendApiKey(apiKey);
			
			Debug.Log ("Appsgeyser SDK is ON");
			
		}
		catch
		{
			if (Application.platform == RuntimePlatform.Android) 
			{
				Debug.LogError("Appsgeyser SDK failed");
			}
		}
		
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) 
        {
			if (GameObject.Find ("FullScreenObject")==null) 
			{
				// Application.loadedLevel 0 limits the exit alert to the first scene; on other
				// scenes the back key does nothing without a banner.
				if(Application.loadedLevel==0 )
				{
					
					OSHookBridge.EscapeAlertEnternalBanner();
				}	
			} 
			else 
			{
				// An "onclose" banner quits the application. Otherwise the banner object is
				// destroyed, the native banner is closed, and true is passed to ShowAdMobSmall.
				if(GameObject.Find("FullScreenObject").GetComponent<FullScreenBannerSession>().action=="onclose")
				{
					GlobalObject.Instance.QuitApplication();
				}
				Destroy(GameObject.Find("FullScreenObject"));
				OSHookBridge.TryCloseFullScreenBanner();
				OSHookBridge.ShowAdMobSmall(true);
				
			}	
        }
	}
	
	
	private void CloseBanner()
	{
		OSHookBridge.SetBannerIsOpen(false);
	}
	
	public void SetKey(string key){
		apiKey = key;
	}
	
	private void ShareToTwitter(string textToDisplay)
	{
		Application.OpenURL(TWITTER_ADDRESS +
		                    "?text=" + WWW.EscapeURL(textToDisplay) +
		                    "&lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
	}
	

	public static void BroadcastAll (string fun, string msg)
	{
		GameObject[] gos = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
		foreach (GameObject go in gos) {
			// Only root objects are targeted because BroadcastMessage already reaches all
			// children, so each object gets the message once. DontRequireReceiver keeps objects
			// without a handler from logging errors.
			if (go && go.transform.parent == null) {
				go.BroadcastMessage (fun, msg, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
}
