/*
 * Activates banner objects one at a time in array order, turning on the next one only after the
 * current one's FullScreenBanner reports IsLouded.
 */
using UnityEngine;

public class textureBannerController : MonoBehaviour {

	public GameObject[] BannerObject;

	int i;

	void Start () {
		BannerObject [i].SetActive (true);
	}

	void Update () {
		GameObject go = BannerObject [i];
		FullScreenBanner fsb = go.GetComponent<FullScreenBanner> ();
		if (fsb.IsLouded () && i < BannerObject.Length - 1) {
			i++;
			BannerObject [i].SetActive (true);
		}
	}
}
