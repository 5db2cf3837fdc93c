/*
 * Drives the mission menu through TestGame and also checks stage timing directly. The first test
 * boots the menu for a returning player and reads each globe point's icon, difficulty and time
 * labels. It then measures the globe's rotation with Turned, and selects, waits out and accepts
 * missions. The second test calls StageData.Check by hand between Engine.Run steps and records
 * what it reports. That lets the countdown text, the expiry callback and the removal from
 * StageDataManager be checked against exact elapsed times.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The mission globe and StageData.Check's timed-mission rule.
public class MissionTests {
	const string P = "Menu/MissionMenu/Points/Point", Info = "Menu/MissionMenu/Info";

	static string Sprite(string path) {
		return TestGame.Find(path).GetComponent<UISprite>().spriteName;
	}

	/// <summary>
	/// Returns the angle in degrees between two directions, from the arc cosine of their dot
	/// product. The dot is capped at 1 because rounding on unit vectors can push it just above 1,
	/// where Math.Acos returns NaN. Identical forwards give 0 and perpendicular ones give 90.
	/// </summary>
	static double Turned(Vector3 a, Vector3 b) {
		return Math.Acos(Math.Min(1f, Vector3.Dot(a, b))) * 180 / Math.PI;
	}

	[Fact]
	public void GlobeShowsStagesSpinsSelectsAndAccepts() {
		TestGame.Reset();
		TestGame.Returning();
		// Set before StartMenu so the menu builds point 3 with a ten-second limit; the six-second
		// wait further down runs it out.
		StageDataManager.GetStageData(3).timeLimit = 10;
		TestGame.StartMenu();
		// stages.txt holds points 0 1 3 4 5 7 8
		Assert.False(TestGame.Find(P + "2").activeSelf);
		Assert.Equal("icon_kill_blue", Sprite(P + "0/Icon"));
		Assert.Equal("SS", TestGame.Label(P + "0/Diff"));
		Assert.Equal("", TestGame.Label(P + "0/Label"));
		Assert.Equal("icon_bonus_blue", Sprite(P + "3/Icon"));
		Assert.Equal("SSS", TestGame.Label(P + "3/Diff"));
		Assert.Equal("00:08", TestGame.Label(P + "3/Label"));
		Assert.Equal("14:58", TestGame.Label(P + "4/Label"));
		Assert.Equal("c_green_b", Sprite(P + "4/Circle0"));
		Assert.Equal("text_boss", Sprite(P + "5/Text"));
		Assert.Equal("SSS", TestGame.Label(P + "5/Diff"));
		Assert.Equal("S", TestGame.Label(P + "7/Diff"));

		Transform globe = TestGame.Find("Menu/MissionMenu/Points").transform;
		Vector3 f0 = globe.forward;
		// f0 to f1 spans one idle second, the baseline for the automatic spin; the drag then gets
		// its own second.
		TestGame.Do("wait 1");
		Vector3 f1 = globe.forward;
		TestGame.Do("drag Menu/Touchpad 100 0", "wait 1");
		// A 100-pixel drag must turn the globe far more than idle spinning does: under 3 degrees
		// alone, over 20 after the drag.
		Assert.True(Turned(f0, f1) < 3, "auto spin " + Turned(f0, f1));
		Assert.True(Turned(f1, globe.forward) > 20, "drag spin " + Turned(f1, globe.forward));

		TestGame.Do("click " + P + "3", "wait 1");
		Assert.Same(StageDataManager.GetStageData(3), StageDataManager.selectData);
		Assert.True(TestGame.Logged("sound: choose_mission"));
		Assert.Equal("奖励任务", TestGame.Label(Info + "/TitleLabel"));
		Assert.Equal("SSS", TestGame.Label(Info + "/TitleDiffLabel"));
		Assert.Equal("10G    3000C", TestGame.Label(Info + "/RewardLabel"));
		Assert.Contains(TestGame.Label(Info + "/IntroLabel"), MissionMenuInfo.bossDes);
		Assert.StartsWith("00:0", TestGame.Label(Info + "/TimeLabel"));
		Assert.True(TestGame.Find("Menu/FirstpageMenu/Accept").activeInHierarchy);

		// the bonus mission runs out: its point and the info go, the globe takes clicks again
		TestGame.Do("wait 6");
		Assert.False(StageDataManager.IsStageDataIn(3));
		Assert.False(TestGame.Find(P + "3").activeSelf);
		Assert.False(TestGame.Find(Info).activeInHierarchy);
		TestGame.Do("click " + P + "1", "wait 1");
		Assert.Equal("生存任务", TestGame.Label(Info + "/TitleLabel"));
		Assert.Equal("2G    1000C", TestGame.Label(Info + "/RewardLabel"));
		Assert.False(TestGame.Find(Info + "/TimeLabel").activeSelf);

		TestGame.Do("click Menu/FirstpageMenu/Accept", "wait 1");
		Assert.Equal(MenuIndex.READY, Menu.nowMenu);
		Assert.True(TestGame.Find("Menu/ReadyMenu").activeInHierarchy);
		Assert.False(TestGame.Find("Menu/MissionMenu/Points").activeInHierarchy);
		TestGame.NoExceptions();
	}

	[Fact]
	public void TimedMissionShowsChangedTimeAndExpires() {
		TestGame.Reset();
		StageData timed = StageDataManager.GetStageData(4);
		List<string> shown = new List<string>();
		int finished = 0;
		Action check = () => timed.Check(() => finished++, shown.Add);
		// The first call reports 15:00 and the call half a second later adds nothing, so Check
		// reports only when the shown text changes.
		check();
		Engine.Run(0.5f);
		check();
		Assert.Equal(new[] { "15:00" }, shown);
		Engine.Run(1f);
		check();
		// Zeroing lastTime makes the next call report again even though the text is still 14:59.
		timed.lastTime = 0;
		check();
		Assert.Equal(new[] { "15:00", "14:59", "14:59" }, shown);
		// Elapsed time is now 0.5 + 1 + 838 = 839.5 s, leaving 60.5 s of the 900 s limit. The text
		// reads 01:01, so remaining time is rounded up, as at 1.5 s elapsed, where 898.5 s showed
		// 14:59.
		Engine.Run(838f);
		check();
		Assert.Equal("01:01", shown[3]);
		Assert.True(StageDataManager.IsStageDataIn(4));
		// Another 61 s puts elapsed at 900.5 s, past the limit. The finished callback runs once,
		// the stage leaves StageDataManager and no further text is reported.
		Engine.Run(61f);
		check();
		Assert.Equal(1, finished);
		Assert.False(StageDataManager.IsStageDataIn(4));
		Assert.Null(StageDataManager.GetStageData(4));
		Assert.Equal(4, shown.Count);

		// Stage 0 has no limit, so Check neither finishes it nor reports a time.
		StageData untimed = StageDataManager.GetStageData(0);
		untimed.Check(() => finished++, shown.Add);
		Engine.Run(5f);
		untimed.Check(() => finished++, shown.Add);
		Assert.Equal(1, finished);
		Assert.Equal(4, shown.Count);
		Assert.True(StageDataManager.IsStageDataIn(0));
	}
}
