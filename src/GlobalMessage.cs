/*
 * Schedules and cancels Android local notifications through one instance set in Awake; on other
 * platforms nothing is scheduled or cancelled.
 */
using UnityEngine;

public class GlobalMessage : MonoBehaviour {
	public static GlobalMessage Instance { get; private set;}

	private int LastNotificationId;

	private int hour = 3600;

	void Start () {}

	void Awake(){
		Instance = this;
	}

	public void PushAfter(int time,string title,string message){
		if (Application.platform == RuntimePlatform.Android) {
			LastNotificationId = AndroidNotificationManager.instance.ScheduleLocalNotification (title, message, time);
		}
	}

	public void CancelNotifications(){
		if (Application.platform == RuntimePlatform.Android) {
			AndroidNotificationManager.instance.CancelAllLocalNotifications ();
		}
		// Cleared on every platform, so GlobalObject.Messager may schedule a new batch.
		GlobalObject.Instance.messageSend = false;
	}
}
