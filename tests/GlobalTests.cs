/*
 * Checks saved energy and time across starts and pauses. It covers energy restored for time away,
 * read from PlayerPrefs stamps, the energy bounds, the fallback for unreadable stamps, the offline
 * device clock, and the reminder batch scheduled on pause. Stamps are made with Stamp, whose
 * format the game's saved strings are compared against.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GlobalTests : SceneTest
{
	static GlobalEnergy EnergyAfterStart()
	{
		Program.BuildScene();
		Player.Run(0.2f);
		return GlobalEnergy.Instance;
	}

	[Fact]
	public void EnergyCatchesUpForTimeAwayThenComesBackEvery420Seconds()
	{
		// 1000 s ago at 420 s per unit gives 2 units (840 s) with 160 s spent on the next, so 40
		// becomes 42, the timer reads about 260 and the stamp moves on by 840 s.
		var restore = DateTime.UtcNow.AddSeconds(-1000);
		PlayerPrefs.SetString("QuitTime", Stamp(DateTime.UtcNow));
		PlayerPrefs.SetString("RestoreTime", Stamp(restore));
		PlayerPrefs.SetInt("Energy", 40);
		var energy = EnergyAfterStart();
		Assert.Equal(42, energy.Energy);
		Assert.InRange(energy.oneRestoreTimer, 258, 260);
		Assert.Equal(Stamp(restore.AddSeconds(840)), PlayerPrefs.GetString("RestoreTime"));
		// 261 s passes the 260 s left, restoring and saving the 43rd unit.
		Player.Run(261);
		Assert.Equal(43, energy.Energy);
		Assert.Equal(43, PlayerPrefs.GetInt("Energy"));
	}

	[Fact]
	public void FirstRunStartsFull()
	{
		// Without saved times, the start fills energy to 46 whatever was stored.
		PlayerPrefs.SetInt("Energy", 10);
		Assert.Equal(46, EnergyAfterStart().Energy);
	}

	[Fact]
	public void UnreadableSavedTimeCountsAsNow()
	{
		PlayerPrefs.SetString("QuitTime", "yesterday");
		PlayerPrefs.SetString("RestoreTime", "1-2-x 3:4:5");
		PlayerPrefs.SetInt("Energy", 10);
		var energy = EnergyAfterStart();
		Assert.Equal(10, energy.Energy);
		// Unreadable stamps count as now: no catch-up and a nearly full 420 s timer.
		Assert.InRange(energy.oneRestoreTimer, 410, 420);
	}

	[Fact]
	public void SpendingAndAddingStayWithinTheBounds()
	{
		var energy = EnergyAfterStart();
		energy.PlusEnergy();
		energy.PlusManyEnergy(5);
		// 46 is the ceiling, and spending never takes energy below 0.
		Assert.Equal(46, energy.Energy);
		energy.MinusManyEnergy(44);
		energy.MinusEnergy();
		Assert.Equal(1, energy.Energy);
		energy.MinusManyEnergy(5);
		energy.MinusEnergy();
		Assert.Equal(0, energy.Energy);
		Assert.Equal(0, PlayerPrefs.GetInt("Energy"));
	}

	[Fact]
	public void TimeFallsBackToTheDeviceClockOffline()
	{
		Program.BuildScene();
		Player.Frame();
		Assert.True(GlobalTime.Instance.timeSeted);
		// With no server time, the device's UTC clock is used.
		Assert.InRange((DateTime.UtcNow - GlobalTime.Instance.getTimeClass()).TotalSeconds, -1, 5);
		Assert.Equal(Stamp(GlobalTime.Instance.getTimeClass()), GlobalTime.Instance.getTimeString());
	}

	[Fact]
	public void PauseSchedulesOneBatchOfRotatingRemindersUntilResumeAndSaves()
	{
		Program.BuildScene();
		Player.Frame();
		GlobalEnergy.Instance.MinusEnergy();
		Player.Pause(true);
		var reminders = AndroidNotificationManager.instance.scheduled.ToList();
		// Reminders at 1, 2 and 5 days, each using the next entry of the word list with
		// _producName_ replaced.
		Assert.Equal(new[] { 86400, 172800, 432000 }, reminders.Select(r => r.seconds));
		Assert.All(reminders, r => Assert.Equal(Application.productName, r.title));
		var words = GlobalWord.Instance.words;
		Assert.Equal(new[] { words[0], words[1], words[2] }.Select(w => w.Replace("_producName_", Application.productName)), reminders.Select(r => r.message));
		// The 45 left after one spend is saved as a string, together with a quit time.
		Assert.Equal("45", PlayerPrefs.GetString("Energy"));
		Assert.NotEqual("", PlayerPrefs.GetString("QuitTime"));

		Player.Pause(true);
		// A second pause adds nothing; resuming clears the batch, and the next pause schedules
		// three again.
		Assert.Equal(reminders, AndroidNotificationManager.instance.scheduled);
		Player.Pause(false);
		Assert.Empty(AndroidNotificationManager.instance.scheduled);
		Player.Pause(true);
		Assert.Equal(3, AndroidNotificationManager.instance.scheduled.Count);
	}
}
