/*
 * Keeps a UTC timestamp that is refreshed every five seconds. Each refresh asks a web service for
 * a time string and falls back to the device clock if the request fails or the reply does not
 * parse. Results go into the shared year-to-seconds fields, and setTime then builds a text form
 * and a DateTime from them. Readers that find nothing stored yet get the device clock.
 */
using UnityEngine;
using System;
using System.Collections;

public class GlobalTime : MonoBehaviour {

	public static GlobalTime Instance { get; private set;}

	private int year, month, day, hour, minute, seconds;

	private string timeString;
	private DateTime timeClass;
	public bool timeSeted = false;

	private string timeUrl = "http://www.timeapi.org/utc/now?format=%25Y-%25m-%25d%20%25H:%25M:%25S";

	public void Awake () {
		Instance = this;
		StartCoroutine (checkTimeOverSeconds (5.0f));
	}

	/// <summary>
	/// Each pass starts a new request without waiting for the previous one, so overlapping replies
	/// may each call setTime.
	/// </summary>
	IEnumerator checkTimeOverSeconds(float seconds){
		while (true) {
			prepareTime ();
			yield return new WaitForSeconds (seconds);
		}
	}

	void prepareTime(){
		timeSeted = false;
		StartCoroutine (checkGlobalTime ());
	}

	void setTime(){
		// Parts are not zero-padded, so month 3 and minute 5 appear as 3 and 5.
		timeString = year + "-" + month + "-" + day + " " + hour + ":" + minute + ":" + seconds;
		timeClass = new DateTime (year,month,day,hour,minute,seconds);
		timeSeted = true;
	}

	public string getTimeString(){
		if (timeString == string.Empty || timeString == null) {
			timeString = DateTime.UtcNow.Year + "-" + DateTime.UtcNow.Month + "-" + DateTime.UtcNow.Day + " " + DateTime.UtcNow.Hour + ":" + DateTime.UtcNow.Minute + ":" + DateTime.UtcNow.Second;
		}
		return timeString;
	}

	public DateTime getTimeClass(){
		DateTime time;
		// MinValue means setTime has not run yet.
		if (timeClass != DateTime.MinValue) {
			time = timeClass;
		} else {
			time = getTimeClassFast ();
		}
		return time;
	}

	public DateTime getTimeClassFast(){
		int year = DateTime.UtcNow.Year;
		int month = DateTime.UtcNow.Month;
		int day = DateTime.UtcNow.Day;
		int hour = DateTime.UtcNow.Hour;
		int minute = DateTime.UtcNow.Minute;
		int sec = DateTime.UtcNow.Second;
		DateTime retDate = new DateTime (year,month,day,hour,minute,sec);
		return retDate;
	}

	void checkSystemTime(){
		year = DateTime.UtcNow.Year; 
		month = DateTime.UtcNow.Month; 
		day = DateTime.UtcNow.Day; 
		hour = DateTime.UtcNow.Hour; 
		minute = DateTime.UtcNow.Minute;
		seconds = DateTime.UtcNow.Second;
		setTime ();
	}

	IEnumerator checkGlobalTime(){ 
		WWW www = new WWW (timeUrl); 
		yield return www; 
		if (www.error == null) {
			if (ParseTimeString (www.data)) {
				setTime ();
			} else {
				checkSystemTime ();
			}
		} else
			checkSystemTime ();
	}

	bool ParseTimeString(string timeS){
		bool success = true;
		// Splitting on colon, space and hyphen turns "Y-M-D H:M:S" into six parts in order; fewer
		// than six parts fails.
		string[] buf = timeS.Split (':', ' ', '-');
		if (buf.Length > 5) {
			// TryParse writes the fields directly, so a failed part leaves 0 there; the caller
			// then overwrites all six through checkSystemTime.
			if (!int.TryParse (buf [0], out year))
				success = false;
			if (!int.TryParse (buf [1], out month))
				success = false;
			if (!int.TryParse (buf [2], out day))
				success = false;
			if (!int.TryParse (buf [3], out hour))
				success = false;
			if (!int.TryParse (buf [4], out minute))
				success = false;
			if (!int.TryParse (buf [5], out seconds))
				success = false;
		} else
			success = false;
		return success;
	}
}
