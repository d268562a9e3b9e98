/*
 * Keeps one persistent object that saves state and schedules three reminder notifications when the
 * app pauses or quits, and cancels them on resume or start. A copy made by a later scene load
 * destroys itself in Awake, so Instance stays the first one.
 */
using UnityEngine;
using System;

public class GlobalObject : MonoBehaviour {

	public static GlobalObject Instance { get; private set;}

	public bool messageSend = false;

	void Update () {

	}

	void Awake () {
		if (Instance) {
			DestroyImmediate (gameObject);
		} else {
			DontDestroyOnLoad (gameObject);
			Instance = this;
		}
	}

	void Start(){
		GlobalMessage.Instance.CancelNotifications ();
	}

	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus) {
			Messager ();
		} else {
			GlobalMessage.Instance.CancelNotifications ();
		}
	}

	public void QuitApplication(){
		Messager ();
		Application.Quit ();
	}

	void OnApplicationQuit()
	{
		Messager ();
	}

	/// <summary>
	/// Pause, QuitApplication and OnApplicationQuit can all call this; messageSend allows one batch
	/// until CancelNotifications clears it on resume or Start.
	/// Every call saves the quit time and energy first.
	/// </summary>
	void Messager(){
		Saver ();
		if (messageSend)
			return;
		// This clears any earlier batch, and CancelNotifications also resets messageSend, so the
		// flag must be set only after this call.
		GlobalMessage.Instance.CancelNotifications ();
		messageSend = true;
		// Delays are in seconds: 24 * 3600 = 86400 is one day, 120 * 3600 = 432000 is five days.
		int oneDay = 24 * 3600;
		GlobalMessage.Instance.PushAfter (oneDay, GlobalWord.Instance.GetNexTitle(), GlobalWord.Instance.GetNexWord());
		int twoDays = 48 * 3600;
		GlobalMessage.Instance.PushAfter (twoDays, GlobalWord.Instance.GetNexTitle(), GlobalWord.Instance.GetNexWord());
		int fiveDays = 120 * 3600;
		GlobalMessage.Instance.PushAfter (fiveDays, GlobalWord.Instance.GetNexTitle(), GlobalWord.Instance.GetNexWord());
	}

	public void Saver(){
		PlayerPrefs.SetString ("QuitTime", GlobalTime.Instance.getTimeString ());
		PlayerPrefs.SetInt ("Energy", GlobalEnergy.Instance.Energy);
		PlayerPrefs.Save ();
	}

	string SecondsToTime(int sec)
	{
		return TimeSpan.FromSeconds(sec).ToString();
	}
}
