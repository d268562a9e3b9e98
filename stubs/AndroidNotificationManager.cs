// Stand-in for the phone's local notifications (an outside Android plug-in): it keeps and prints
// what is scheduled, and what is cancelled.
using System;
using System.Collections.Generic;

public class AndroidNotificationManager
{
	public static readonly AndroidNotificationManager instance = new AndroidNotificationManager();
	public readonly List<(int id, string title, string message, int seconds)> scheduled = new List<(int, string, string, int)>();
	int lastId;

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		scheduled.Add((++lastId, title, message, seconds));
		Console.WriteLine("Notification " + lastId + " in " + seconds + " s: " + title + ": " + message);
		return lastId;
	}

	public void CancelAllLocalNotifications()
	{
		Console.WriteLine("Notifications cancelled: " + scheduled.Count);
		scheduled.Clear();
	}
}
