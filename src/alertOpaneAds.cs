/*
 * Shows a centered GUI dialog asking whether to open an ad. Open launches the click link and fires
 * the tracking request, and either button then removes the component. setLink must supply both
 * links before the dialog is used.
 */
using UnityEngine;
using System.Collections;

public class alertOpaneAds : MonoBehaviour
{
	/// <summary>
	/// The window is centered from the screen size in Awake; a later resize does not move it.
	/// </summary>
	private Rect windowRect;

	private bool show = true;
	
	private string click;
	private string clickAppsgeyser;
	
	void Awake(){
		// Centers a 200x150 window with integer division. On a 1280x720 screen it lands at
		// 540,285.
		windowRect = new Rect ((Screen.width-200)/2, (Screen.height-150)/2, 200, 150);
	}

	public void setLink(string _click, string _clickAppsgeyser){
		click = _click;
		clickAppsgeyser = _clickAppsgeyser;		
	}
	public virtual IEnumerator getRequst(string url) {
		
		WWW www = new WWW(url);
		www.threadPriority = ThreadPriority.High;
		Debug.Log("send req:"+url);
		
		yield return www;
	}
	void OnGUI() {
		if(show)
		{
			windowRect = GUI.Window(0, windowRect, DialogWindow, "Open this ad?");
		}
		
		
        
    }
	
	void DialogWindow(int windowID) {
		float buttonY = 20;
        if (GUI.Button(new Rect(5, buttonY, windowRect.width-10, 25), "Open")) 
		{
			if(click!=string.Empty){
				Application.OpenURL(click);
			}	
			if(clickAppsgeyser!=string.Empty){
				StartCoroutine(getRequst(clickAppsgeyser));
			}
			show=false;
			// Destroy(this) removes only this component, not its GameObject.
			Destroy(this);
        	      		
		}
		 
         // The second button sits at y 60, three times the first button's offset.
         if (GUI.Button(new Rect(5, buttonY*3, windowRect.width-10, 25), "Cancel")) 
		 {
			Destroy(this);
			show = false;
		 }
	}
	
	
	public void Open()
	{
		show = true;
	}
	
}
