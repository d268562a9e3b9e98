/*
 * Shows a 320x50 banner in the top-left corner through immediate-mode GUI, using the image and
 * links loaded by its base class. A static flag retires these banners once the small native ad has
 * been requested. A "refresh" value makes the banner replace itself with a new prefab copy after
 * that many seconds. Clicks on the close box close it, and clicks elsewhere open the click link
 * and send the tracking request.
 */
using UnityEngine;
using System.Collections;

public class SmallBanner : FullScreenBanner {

	
	/// <summary>
	/// Static, so once admob runs, every SmallBanner started afterward destroys itself for the rest
	/// of the process.
	/// </summary>
	public static bool AdMobFlag ;
	
	public Texture texture;
	public Texture xButtonTexture;
	public Texture backGroundImage;
	
	/// <summary>
	/// GUI pixel coordinates with a top-left origin; the 20x20 close box sits inside the right end
	/// of the banner rect.
	/// </summary>
	private Rect xButtonRect = new Rect(300,30,20,20);
	private Rect bannerRect = new Rect (0, 0, 320, 50);
	
	 public override void admob(string id, string appsgeyser_click, string appsgeyser_imp){
		AdMobFlag = true;
		OSHookBridge.showAdMobAdSmall(id,appsgeyser_click, appsgeyser_imp);
	}

	public static SmallBanner Instance = null;
	public override void Start(){
		if(AdMobFlag){
			Destroy (gameObject);
		}
		if (Instance == null) {
			Instance = this;
		} else {
			Destroy (gameObject);  
		}
		base.Start ();
		// Scales the object to the orthographic camera's full view: height is twice
		// orthographicSize, and width follows the screen aspect.
		double screenHeight = Camera.main.orthographicSize * 2;
		double screenWidth = screenHeight * Screen.width / Screen.height;
		transform.localScale = new Vector3 ((float)screenWidth, (float)screenHeight, 0.1f);
		DontDestroyOnLoad (gameObject);
		
	}
	/// <summary>
	/// Creates a fresh banner object from the prefab and then destroys this one, so the ad is
	/// fetched again.
	/// </summary>
	IEnumerator Renew( float waitTime){
		Debug.Log ("renew");
		yield return new WaitForSeconds (waitTime);
		GameObject prefab = Resources.Load("SmallBannerObject", typeof(GameObject)) as GameObject; 
		Instantiate(prefab);
		Destroy(gameObject);
	}

	public override IEnumerator ReciveImage(string img) {
		if(img == null){
			Debug.Log ("url is null");
		}
		
		WWW www = new WWW(img);
		www.threadPriority = ThreadPriority.High;
		
		yield return www;
		
		texture = www.texture;
		loaded = true;
		
		if( getString ("refresh") != null){
			// float.Parse throws if the "refresh" value is not a number.
			float timeout = float.Parse( getString ("refresh"));
			Debug.Log ("timeout:"+timeout);
			StartCoroutine( Renew(timeout));
		}

	}
	
	public override void Update () {
		base.Update ();
		if(loaded){
			Impression();
		}
		Vector3 curentPosition = Input.mousePosition;
		// Flips the mouse y to the GUI's top-left origin so Rect.Contains matches the drawn rects.
		curentPosition.y = Screen.height -curentPosition.y;
		if(FullScreenBannerSession.Instance==null && loaded && Input.GetMouseButtonUp(0) ) 
		{
			if(xButtonRect.Contains( curentPosition))
			{
				Debug.Log ("close banner");
				Close();
				
				
			}
			// A click inside the close box only closes, even though it also lies inside the banner
			// rect.
			if(bannerRect.Contains( curentPosition) && !xButtonRect.Contains( curentPosition) )
			{
				Debug.Log ("onClick fs banner");
				if(click!=string.Empty){
				Application.OpenURL(click);
				}	
				Debug.Log (" after onClick fs banner");
				if(clickAppsgeyser!=string.Empty){
					StartCoroutine(getRequst(clickAppsgeyser));
				}	
			}
			
		}
	}
	
	private void OnGUI()
	{
		if(FullScreenBannerSession.Instance==null && loaded  )
		{
			// Drawn only while no full-screen banner session exists, matching the click check in
			// Update.
			GUI.ModalWindow(1,bannerRect, bannerWindow, string.Empty);
		}
		
	}
	private void Close()
	{
		if(action=="onclose"){
			GlobalObject.Instance.QuitApplication();
		}
		Destroy(gameObject);
	}
	
	private void bannerWindow(int windowId)
	{
		if(loaded)
		{
			GUI.DrawTexture (bannerRect, texture);
			GUI.DrawTexture (xButtonRect, xButtonTexture);
		}
	}
}
