/*
 * A right mouse click asks OSHookBridge to try showing a banner.
 */
using UnityEngine;

public class test : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		if (Input.GetMouseButtonDown (1)) {
			OSHookBridge.TryToShowBanner ();
		}

		if (Input.GetMouseButtonDown (2)) {
		}
	}
}
