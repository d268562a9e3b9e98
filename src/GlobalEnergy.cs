/*
 * Tracks a capped energy counter that refills one step per cooldown and persists its state in
 * PlayerPrefs across launches. Start reads the saved quit and restore times and the saved energy.
 * Once GlobalTime reports a current time, compareTime credits every whole cooldown that passed
 * since the last restore. It then starts a coroutine that waits out the partial cooldown and after
 * that adds energy on each full cooldown. The "RestoreTime" key is rewritten at each step so the
 * next launch measures from the latest restore.
 */
using UnityEngine;
using System;
using System.Collections;

public class GlobalEnergy : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; any later copy destroys its own GameObject, so this always refers to
	/// the surviving object.
	/// </summary>
	public static GlobalEnergy Instance{get;private set;}
	
	public int Energy = 46;
	public int MaxEnergy = 46;
	/// <summary>
	/// Length of one restore step in seconds, used both for the offline credit and for the live
	/// coroutine wait.
	/// </summary>
	public int energyCooldown = 420;
	/// <summary>
	/// Amount added per restore step, and also the amount MinusEnergy removes.
	/// </summary>
	public int restorRate = 1;
	
	/// <summary>
	/// Whole seconds left until the next restore, rounded from myTimer in Update for display.
	/// </summary>
	public int oneRestoreTimer;
	private float myTimer;
	
	/// <summary>
	/// Set in Start and cleared the first time GlobalTime has a time, so compareTime and its
	/// coroutine start only once per object.
	/// </summary>
	private bool needFirstScore; 
	
	
	/// <summary>
	/// Output slot of ParseTimeString; it is only valid right after a true return.
	/// </summary>
	private DateTime parsedTimeClass;
	private DateTime quitTimeClass; 
	private DateTime nowTimeClass;
	private DateTime restoreTimeClass;

	
	public void Awake(){
		if (Instance) {
			DestroyImmediate (gameObject);
		} else {
			DontDestroyOnLoad (gameObject);
			Instance = this;
		}
	
	}

	void Start()
	{
		// Reads GlobalTime.Instance, so GlobalTime must already exist when this Start runs.
		prepareTimeClass();
		string timeString = PlayerPrefs.GetString("QuitTime");
		// With no saved quit time the game is treated as a first run and starts full; otherwise
		// the saved energy is restored.
		if(timeString==string.Empty||timeString == null){
			
			Energy=MaxEnergy;
		}
		else
		{
			Energy = PlayerPrefs.GetInt("Energy");
		}
		needFirstScore = true;
		
	}

	void Update()
	{
	
		if ( myTimer > 0) {
			myTimer -= Time.deltaTime;
			oneRestoreTimer = Mathf.RoundToInt(myTimer);
		}
	
		// Waits until GlobalTime has its time before comparing against the stored restore time.
		if(needFirstScore && GlobalTime.Instance.timeSeted)
		{	
			nowTimeClass = GlobalTime.Instance.getTimeClass();
			needFirstScore = false;
			compareTime();	
		}
	}
	
	private void prepareTimeClass()
	{
		
		string quitTime = PlayerPrefs.GetString("QuitTime");
		
		if (!ParseTimeString(quitTime))
		{
			quitTimeClass= GlobalTime.Instance.getTimeClassFast();
		}	
		else
		{
			quitTimeClass= parsedTimeClass;
		}	

		string restoreTime = PlayerPrefs.GetString("RestoreTime");
		
		
		if (!ParseTimeString(restoreTime))
		{
			restoreTimeClass= GlobalTime.Instance.getTimeClassFast();
			// With no stored restore time, the current time is saved so the refill clock starts
			// now.
			PlayerPrefs.SetString("RestoreTime", GlobalTime.Instance.getTimeString());
		}	
		else
		{
			restoreTimeClass= parsedTimeClass;
		}	

		
	}
	
	private void compareTime()
	{
		
		TimeSpan diffTime;
		diffTime = nowTimeClass-restoreTimeClass;
		
		
		// The cast truncates fractional seconds.
		int timeBetweenEntry = (int)diffTime.TotalSeconds;
		// Integer division drops the remainder. Example: 1000s away with a cooldown of 420 gives e=2
		// and an offset of 160, so the next point comes in 260s.
		int e = timeBetweenEntry/energyCooldown;
		
		PlusManyEnergy(e*restorRate);
		
		int timeOffset = timeBetweenEntry-energyCooldown*e;
		// This equals e times the cooldown, so only whole steps move the restore time forward and
		// the leftover still counts toward the next point. With 1000s away and a cooldown of 420,
		// 840s are added.
		int restoredSeconds = timeBetweenEntry-timeOffset;
		
		
		DateTime newTime = restoreTimeClass.AddSeconds(restoredSeconds);
			
		
		PlayerPrefs.SetString("RestoreTime",timeClassToString(newTime));
		
		
		// The first wait inside the coroutine is shortened by timeOffset.
		StartCoroutine(RestoreEnergyRepeater(timeOffset));
	}
		
	public void MinusEnergy()
	{
		// Already empty: nothing is removed or saved.
		if(Energy<=0)
		{
			return;
		}
		
		Energy-=restorRate;

		PlayerPrefs.SetInt("Energy",Energy);
		
	}
	public void MinusManyEnergy(int count)
	{
		// Clamps at zero. With Energy 3 and count 5, energy becomes 0 instead of -2.
		int e = Energy-count;
		if(e>=0){
			Energy=e;
		}	 
		else{
			Energy = 0;
		}
		PlayerPrefs.SetInt("Energy",Energy);
	}
	public void PlusEnergy()
	{
		if(Energy>=MaxEnergy)
		{
			return;
		}
		
		Energy+=restorRate;
		
		PlayerPrefs.SetInt("Energy",Energy);
	}
	public void PlusManyEnergy(int count)
	{
		
		// Clamps at MaxEnergy. With Energy 40, count 10 and MaxEnergy 46, energy becomes 46.
		int e = Energy+count;
		if(e<=MaxEnergy){
			Energy=e;
		}	 
		else{
			Energy = MaxEnergy;
		}
		
		PlayerPrefs.SetInt("Energy",Energy);
	}
	
	private IEnumerator RestoreEnergyRepeater(int offset)
	{
		while(true)
		{      
			// Mirrors the wait so Update can count it down for oneRestoreTimer.
			myTimer = energyCooldown-offset;
			yield return new WaitForSeconds( energyCooldown-offset );
			Debug.Log("energyRestored");
			PlusEnergy();
			// Only the first wait is shortened; every later wait is a full cooldown.
			offset = 0;
			// Each step stores the current time so a later launch credits time from this restore.
			PlayerPrefs.SetString("RestoreTime", GlobalTime.Instance.getTimeString());
			Debug.Log("new RestoreTime: "+PlayerPrefs.GetString("RestoreTime"));
			
		}
		
	}
	private bool ParseTimeString(string timeS)
	{
		int year=0;
		int month=0;
		int day=0;
		int hour=0;
		int minute=0;
		int second=0;
		
		bool inParse = true;
		// Splits the "year-month-day hour:minute:second" form written by timeClassToString into
		// six parts. Any string with five or fewer parts, including an empty one, returns false.
		string[] timeStrings = timeS.Split(new char[]{':', ' ', '-'});
		if (timeStrings.Length > 5)
		{
			if (!int.TryParse(timeStrings[0], out year))
				inParse = false;
			if (!int.TryParse(timeStrings[1], out month))
				inParse = false;
			if (!int.TryParse(timeStrings[2], out day))
				inParse = false;
			if (!int.TryParse(timeStrings[3], out hour))
				inParse = false;
			if (!int.TryParse(timeStrings[4], out minute))
				inParse = false;
			if (!int.TryParse(timeStrings[5], out second))
				inParse = false;
			
			
			// The DateTime constructor throws if the six numbers parse but do not form a valid
			// date and time.
			if (inParse)
			{
				parsedTimeClass = new DateTime(year, month, day, hour, minute, second);
			}	
		}
		else
		{
			inParse = false;
		}	
		return inParse;
	}
	private string timeClassToString(DateTime tC)
	{
		// Fields are written without zero padding; ParseTimeString reads them back by splitting,
		// so padding is not needed.
		return tC.Year + "-" + tC.Month +"-"+ tC.Day + " " + tC.Hour + ":" +  tC.Minute + ":" + tC.Second;
	}
}
