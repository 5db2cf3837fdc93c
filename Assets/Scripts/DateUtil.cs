/*
 * Tracks calendar-day rollover in PlayerPrefs. On the first call it only stores the current local
 * time. Later calls compare the stored date with today, and on a new day they reset free spins and
 * daily-task counters and either advance or restart the consecutive-day count.
 */
using System;
using UnityEngine;

public class  DateUtil {
	
	public static void Refresh() {
		var sameDay = false;
		var now = DateTime.Now;
		//check if it's the first date storing.
        var isDateStored = PlayerPrefs.GetInt ("isDateStored", 0) >= 1;
		//store the date for the first time
		if (!isDateStored) {
			PlayerPrefs.SetInt("isDateStored", 1);
			sameDay = true;
			Constants.isNewDay = true;
			PlayerPrefs.SetString ("lastDate", now.ToString());
			return;
		}
		var yesterday = now.AddDays(-1);
		// lastDate is the string written by now.ToString() on an earlier call, parsed back into a
		// DateTime.
		var lastDate = DateTime.Parse(PlayerPrefs.GetString("lastDate"));

		if(!isSameDay(lastDate, now)) {
			PlayerPrefs.SetString ("lastDate", now.ToString());
			sameDay = true;
			Constants.isNewDay = true;
			Profile.todayFreeSpin1 = 1;
			Profile.todayFreeSpin2 = 1;
			Profile.UpdateSlot();
			//DailyTask. This has to be reset when the date changes
			Profile.todayEnemyKill = 0;
			Profile.todayMissionFinished = 0;
			Profile.todayEnemyDailyTaskIndex = 0;
			Profile.todayMissionDailyTaskIndex = 0;
			Profile.todayVideoDailyTaskWatched = false;
			Profile.todayOfferwallDailyTaskFinished = false;
			Profile.UpdateDailyTask();	
			// Example: stored Monday and now Tuesday, so yesterday is Monday and currentDay goes
			// from 3 to 4; stored Saturday instead resets it to 1.
			if(isSameDay(yesterday, lastDate)) {
				Profile.currentDay = Profile.currentDay + 1;
				Profile.UpdateExp();
			} else {
				Profile.currentDay = 1;
				Profile.UpdateExp();
			}
		}
	}

	/// <summary>
	/// Compares year, month and day only, so 23:59 and 00:01 the next morning differ while any two
	/// times on one date match.
	/// </summary>
	public static bool isSameDay(DateTime day1, DateTime day2) {
		return day1.Year == day2.Year && day1.Month == day2.Month && day1.Day == day2.Day;
	}
	
	
}
