using UnityEngine;
using System.Collections;

/// <summary>
/// Shared base of the banners: loads the ad description from the SDK's Unity URL, then hands over
/// to AdMob or loads the ad's image, and sends the impression and click tracking.
/// </summary>
public abstract class FullScreenBanner : MonoBehaviour {

	/// <summary>
	/// "session", or "onclose" when closing the banner also quits.
	/// </summary>
	public string action;
	public bool loaded;
	public string click;
	public string clickAppsgeyser;

	private string json;
	private bool impressionSent;

	public string getString(string key){
		JsonTools.json = json;
		return JsonTools.getString(key);
	}

	public bool IsLouded(){
		return loaded;
	}

	/// <summary>
	/// Sends the impression tracking once, however often it is called.
	/// </summary>
	public void Impression(){
		if(impressionSent){
			return;
		}
		impressionSent = true;
		StartCoroutine(getRequst(getString("impression")));
	}

	public IEnumerator getRequst(string url){
		WWW www = new WWW(url);
		Debug.Log("send req:"+url);
		yield return www;
	}

	public virtual void Start(){
		json = OSHookBridge.TrySendRequst(OSHookBridge.GetUnityUrl());
		if(json == null){
			return;
		}
		click = getString("click");
		clickAppsgeyser = getString("clickTracking");
		string admobId = getString("admob");
		if(admobId != null){
			admob(admobId, clickAppsgeyser, getString("impression"));
		}
		else{
			StartCoroutine(ReciveImage(getString("image")));
		}
	}

	public virtual void Update(){
	}

	public virtual void admob(string id, string appsgeyser_click, string appsgeyser_imp){
		OSHookBridge.showAdMobFullScreenBanner(id, appsgeyser_click, appsgeyser_imp);
	}

	public abstract IEnumerator ReciveImage(string img);
}
