/*
 * Supplies the notification title and text: the product name, and the next entry of words, cycled
 * with its position kept in PlayerPrefs.
 */
using UnityEngine;

public class GlobalWord : MonoBehaviour {

	public string[] words;

	private string productName;

	public static GlobalWord Instance { get; private set;}

	private int index = -1;

	private string placeHolder = "_producName_";

	void Awake(){
		index = PlayerPrefs.GetInt ("Push index", index);
		Instance = this;
		productName = OSHookBridge.GetProductName ();
	}

	public string GetNexTitle(){
		return productName;
	}

	public string GetNexWord(){
		index++;
		// Starting from -1, the first call gives index 0; after the last entry it wraps back to 0.
		if (index > words.Length - 1)
			index = 0;
		PlayerPrefs.SetInt ("Push index", index);
		return words [index].Replace (placeHolder, productName);
	}

	public string getRandomWord(){
		int r = UnityEngine.Random.Range (0, words.Length);
		return words [r];
	}
}
