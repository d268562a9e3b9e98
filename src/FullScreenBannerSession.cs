using UnityEngine;
using System.Collections;

/// <summary>
/// The full-screen banner of the prefabs "FullScreenObject", "FullScreenObjectOnStart" and
/// "FullScreenObjectOnClose": a modal window over the whole screen with a close button. A tap on
/// the ad asks through alertOpaneAds before the link opens.
/// </summary>
public class FullScreenBannerSession : FullScreenBanner {

	public static FullScreenBannerSession Instance = null;

	public Texture texture;
	public Texture xButtonTexture;
	public Texture backGroundImage;

	void Awake(){
		Instance = this;
	}

	public override IEnumerator ReciveImage(string img){
		WWW www = new WWW(img);
		yield return www;
		texture = www.texture;
		loaded = true;
	}

	public override void Update(){
		base.Update();
		if(loaded){
			Impression();
		}
	}

	private void OnGUI(){
		if(loaded){
			GUI.ModalWindow(2, new Rect(0, 0, Screen.width, Screen.height), fullScreenWindow, string.Empty);
		}
	}

	private void fullScreenWindow(int windowId){
		Rect screenRect = new Rect(0, 0, Screen.width, Screen.height);
		Rect xButtonRect = new Rect(Screen.width - 60, 10, 50, 50);
		GUI.DrawTexture(screenRect, backGroundImage);
		GUI.DrawTexture(screenRect, texture);
		GUI.DrawTexture(xButtonRect, xButtonTexture);
		if(GUI.Button(xButtonRect, string.Empty)){
			Close();
		}
		// While the dialog is open, taps go to it alone.
		else if(GetComponent<alertOpaneAds>() == null && GUI.Button(screenRect, string.Empty)){
			gameObject.AddComponent<alertOpaneAds>().setLink(click, clickAppsgeyser);
		}
	}

	private void Close(){
		if(action == "onclose"){
			GlobalObject.Instance.QuitApplication();
		}
		Destroy(gameObject);
	}
}
