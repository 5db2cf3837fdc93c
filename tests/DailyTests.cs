/*
 * Drives menu starts and Boot.Again restarts over saved PlayerPrefs to check the daily login bonus
 * and the daily task menu. LastRun writes the previous run's date and login day before a start.
 * The tests then assert the resulting day, the checked bonus item, the cash, gold or pack paid,
 * and the reset of the daily task counters. Each test begins from TestGame.Reset and Returning, so
 * prefs written before StartMenu or Boot.Again are what that start reads.
 */
using System;
using UnityEngine;
using Xunit;

// Daily login bonus (day counting across runs) and daily tasks.
public class DailyTests {
	const string T = "Menu/DailyTaskMenu/";

	public DailyTests() {
		TestGame.Reset();
		TestGame.Returning();
	}

	// the last run was `daysAgo` days ago, on login day `day`
	static void LastRun(int daysAgo, int day) {
		// The date is stored as a culture-formatted DateTime string, and AddDays keeps the current
		// time of day.
		PlayerPrefs.SetString("lastDate", DateTime.Now.AddDays(-daysAgo).ToString());
		PlayerPrefs.SetInt("currentDay", day);
	}

	static void Checked(int item) {
		// Exactly one of the five items may show its Bottom mark, and item is zero-based, so day 2
		// checks Item1.
		for(int i = 0; i < 5; i++) Assert.Equal(i == item, TestGame.Shown("Menu/DailyBonusMenu/Item" + i + "/Bottom"));
	}

	[Fact]
	public void NewDayBonusShowsTheDayAndOkPaysIt() {
		LastRun(1, 1);
		TestGame.StartMenu();
		Assert.True(TestGame.Shown("Menu/DailyBonusMenu"));
		Assert.Equal(2, PlayerPrefs.GetInt("currentDay"));
		Checked(1);
		TestGame.Do("click Menu/DailyBonusMenu/OK", "wait 1");
		Assert.False(TestGame.Shown("Menu/DailyBonusMenu"));
		Assert.Equal(3000, PlayerPrefs.GetInt("cash"));
		Assert.Equal("3000", TestGame.Label("Menu/Topbar/CashLabel"));
		Assert.True(Menu.INSTANCE.uiCamera.enabled);
		TestGame.NoExceptions();
	}

	// consecutive day +1, a gap back to day 1, same day nothing; day 5 on: the random pack box; task counters reset
	[Fact]
	public void DaysCountAcrossRunsAndEachDayPaysItsReward() {
		// Row by row: one day after day 2 gives day 3 with 5 G; one day after day 3 gives day 4
		// with 2000 C and 5 G; three days after day 4 restarts at day 1 with 1000 C; one day after
		// day 7 gives day 8, which takes the pack branch, so that row's zeros are never read.
		int[] daysAgo = {1, 1, 3, 1};
		int[] lastDay = {2, 3, 4, 7};
		int[] cash = {0, 2000, 1000, 0}, gold = {5, 5, 0, 0};
		for(int i = 0; i < 4; i++) {
			LastRun(daysAgo[i], lastDay[i]);
			// These are set before every restart so the assert below proves that a new day clears
			// both counters.
			PlayerPrefs.SetInt("todayEnemyKill", 30);
			PlayerPrefs.SetInt("todayEnemyDailyTaskIndex", 2);
			int c = PlayerPrefs.GetInt("cash"), g = PlayerPrefs.GetInt("gold");
			Boot.Again();
			int day = daysAgo[i] == 1 ? lastDay[i] + 1 : 1;
			Assert.Equal(day, Profile.currentDay);
			Assert.Equal(0, PlayerPrefs.GetInt("todayEnemyKill") + PlayerPrefs.GetInt("todayEnemyDailyTaskIndex"));
			// Days past 5 keep the fifth item, Item4, checked.
			Checked(Math.Min(day, 5) - 1);
			TestGame.Do("click Menu/DailyBonusMenu/OK", "wait 1");
			if(day < 5) {
				Assert.Equal(c + cash[i], Profile.cash);
				Assert.Equal(g + gold[i], Profile.gold);
				Assert.False(TestGame.Shown("MessageBox/Box"));
				continue;
			}
			Assert.Equal("每日登录礼包", TestGame.Label("MessageBox/Box/TitleLabel"));
			Assert.Equal((Profile.cash - c) + " C   " + (Profile.gold - g) + " G", TestGame.Label("MessageBox/Box/MoneyLabel"));
			// The pack adds between 2000 and 5000 C and between 5 and 10 G, and the money label
			// must show the exact amounts added.
			Assert.InRange(Profile.cash - c, 2000, 5000);
			Assert.InRange(Profile.gold - g, 5, 10);
			// The item labels are checked against the totals minus 2, the item count these tests
			// start from.
			Assert.Equal((Profile.grenadeNum - 2).ToString(), TestGame.Label("MessageBox/Box/ItemOffset/GrenadeLabel"));
			Assert.Equal(PlayerPrefs.GetInt("bloodboxNum") - 2 + "", TestGame.Label("MessageBox/Box/ItemOffset/BloodboxLabel"));
			TestGame.Do("click MessageBox/Box/OkBtn", "wait 1");
			Assert.Equal(Profile.cash.ToString(), TestGame.Label("Menu/Topbar/CashLabel"));
		}
		// Same-day restart: no bonus box, the day stays 8, and the kill counter is kept instead of
		// reset.
		PlayerPrefs.SetInt("todayEnemyKill", 30);
		Boot.Again();
		Assert.False(TestGame.Shown("Menu/DailyBonusMenu"));
		Assert.Equal(8, Profile.currentDay);
		Assert.Equal(30, Profile.todayEnemyKill);
		TestGame.NoExceptions();
	}

	// the first run's day, money and settings are where the second run starts
	[Fact]
	public void SecondRunContinuesTheFirst() {
		// Reset runs again after the constructor so this start takes the first-run path, which
		// also shows the fresh reward box.
		TestGame.Reset();
		TestGame.StartMenu();
		TestGame.Do("click Menu/DailyBonusMenu/OK", "wait 1", "click FreshRewardMessageBox/OK", "wait 1");
		Boot.Again();
		Assert.False(TestGame.Shown("Menu/DailyBonusMenu") || TestGame.Shown("FreshRewardMessageBox"));
		// The first run's cash survives the restart.
		Assert.Equal("7000", TestGame.Label("Menu/Topbar/CashLabel"));
		TestGame.Do("click Menu/FirstpageMenu/Settings/SettingOn", "wait 1", "click Menu/FirstpageMenu/Settings/MUSIC");
		LastRun(1, 1);
		Boot.Again();
		// Music switched off in the second run stays off in the third, so the first page sound is
		// never logged.
		Assert.False(TestGame.Logged("sound: firstpage"));
		Checked(1);
		TestGame.Do("click Menu/DailyBonusMenu/OK", "wait 1");
		// Day 2's bonus raises the 7000 carried over to 9000.
		Assert.Equal(9000, PlayerPrefs.GetInt("cash"));
		TestGame.NoExceptions();
	}

	[Fact]
	public void DailyTasksShowProgressClaimMoveOnAndGo() {
		// 60 kills meet the first kill tier of 20 and one finished mission meets its target of 1,
		// so the tip counts 2 claimable tasks.
		PlayerPrefs.SetInt("todayEnemyKill", 60);
		PlayerPrefs.SetInt("todayMissionFinished", 1);
		TestGame.StartMenu();
		Assert.Equal("2", TestGame.Label("Menu/FirstpageMenu/DailyTaskTip/Label"));
		TestGame.Do("click Menu/FirstpageMenu/DailyTask", "wait 1");
		Assert.Equal("500C", TestGame.Label(T + "Item0/RewardLabel"));
		Assert.Equal("60/20", TestGame.Label(T + "Item0/ProgLabel"));
		Assert.Equal("1/1", TestGame.Label(T + "Item1/ProgLabel"));
		TestGame.Do("click " + T + "Item0/ClaimBtn", "click " + T + "Item1/ClaimBtn");
		Assert.Equal(1500, PlayerPrefs.GetInt("cash"));
		Assert.Equal("7", TestGame.Label("Menu/Topbar/GoldLabel"));
		// After claiming, each task moves to its next tier: kills now need 50 for 1000 C, and
		// missions need 3.
		Assert.Equal("60/50", TestGame.Label(T + "Item0/ProgLabel"));
		Assert.Equal("1000C", TestGame.Label(T + "Item0/RewardLabel"));
		Assert.Equal("1/3", TestGame.Label(T + "Item1/ProgLabel"));
		Assert.Equal(1, PlayerPrefs.GetInt("todayMissionDailyTaskIndex"));
		Boot.Refused(T + "Item1/ClaimBtn");
		Boot.Refused(T + "Item2/GoBtn");
		TestGame.Do("click " + T + "Item3/GoBtn");
		Assert.True(TestGame.Logged("android: UnityPlayerActivity.ShowOfferwall()"));
		TestGame.Do("click " + T + "Back", "wait 1");
		Assert.True(TestGame.Shown("Menu/FirstpageMenu"));
		// Only the kill task is still claimable, 60 of 50, so the tip drops to 1.
		Assert.Equal("1", TestGame.Label("Menu/FirstpageMenu/DailyTaskTip/Label"));
		TestGame.NoExceptions();
	}

	// four kill tiers, then the task ends; video and offerwall claims come only after their Android callbacks
	[Fact]
	public void TaskTiersEndAfterTheFourthAndCallbacksEnableClaims() {
		// 200 kills cover all four tiers, so four claims in a row pay 500, 1000, 2000 and 4000 C
		// onto the starting 1000.
		PlayerPrefs.SetInt("todayEnemyKill", 200);
		TestGame.StartMenu();
		TestGame.Do("click Menu/FirstpageMenu/DailyTask", "wait 1");
		for(int i = 0; i < 4; i++) TestGame.Do("click " + T + "Item0/ClaimBtn");
		Assert.Equal(1000 + 500 + 1000 + 2000 + 4000, Profile.cash);
		Assert.Equal(4, PlayerPrefs.GetInt("todayEnemyDailyTaskIndex"));
		// After the fourth tier the kill task shows neither progress nor a claim button.
		Assert.False(TestGame.Shown(T + "Item0/ProgLabel") || TestGame.Shown(T + "Item0/ClaimBtn"));
		Assert.False(TestGame.Shown(T + "Item2/ClaimBtn") || TestGame.Shown(T + "Item3/ClaimBtn"));
		// The video and offerwall claims stay hidden until these Android messages arrive, and the
		// offerwall message also pays 5 G through its own box.
		TestGame.Do("send AndroidMessageReceiver VideoWatched", "wait 1");
		Assert.Equal("Video watched. You should go to daily task menu to claim your reward.", TestGame.Label("MessageBox/Box/IntroLabel"));
		TestGame.Do("click MessageBox/Box/OkBtn", "send AndroidMessageReceiver OfferwallFinished", "wait 1");
		Assert.Equal("5 G", TestGame.Label("MessageBox/Box/MoneyLabel"));
		TestGame.Do("click MessageBox/Box/OkBtn", "wait 1");
		Assert.Equal(5, Profile.gold);
		TestGame.Do("click " + T + "Item2/ClaimBtn", "click " + T + "Item3/ClaimBtn");
		// The 5 G from the offerwall box comes first, then 2 G and 5 G from the two claims.
		Assert.Equal(5 + 2 + 5, PlayerPrefs.GetInt("gold"));
		// Both flags are cleared once claimed, and the offerwall task goes back to its Go button.
		Assert.Equal(0, PlayerPrefs.GetInt("todayVideoDailyTaskWatched") + PlayerPrefs.GetInt("todayOfferwallDailyTaskFinished"));
		Assert.True(TestGame.Shown(T + "Item3/GoBtn"));
		TestGame.NoExceptions();
	}
}
