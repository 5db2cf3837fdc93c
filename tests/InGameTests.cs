/*
 * Enters the game scene the way a player does and checks the buy panel, billing packs, revive,
 * combos, talk panel, end-of-level boxes, pause handling and per-stage bundle loading. Play resets
 * the save, starts the menu, walks a mission through Accept and Play, and clears Engine.log. Tests
 * then drive InGameRoot with send commands and clicks, and read InGameRoot.state, Time.timeScale,
 * Profile and PlayerPrefs. Billing answers unpaid unless Billing.answerPaid is set, which is what
 * the pack and revive assertions rely on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// In-game buying, in-game panels and effects, and the in-game rules they rest on.
public class InGameTests {
	const string UI = "InGameRoot/InGameUI/", Item = UI + "BuyPanel/Items/", Box = "MessageBox/Box/",
		End = "InGameRoot/EndMessageBox/Box/", Talk = "InGameRoot/CommonPanel/";

	// the game scene as a player reaches it: a mission, Accept, Play
	static void Play(int gold) {
		TestGame.Reset();
		TestGame.Returning(1000, gold);
		TestGame.StartMenu();
		TestGame.Do("click Menu/MissionMenu/Points/Point0", "wait 1", "click Menu/FirstpageMenu/Accept", "wait 1",
			"click Menu/ReadyMenu/Play", "wait 2");
		Assert.Equal(InGameState.Game, InGameRoot.state);
		// Clearing the log here makes the log checks below see only in-game entries.
		Engine.log.Clear();
	}

	[Fact]
	public void BuyPanelBoxReviveAndPacksInGame() {
		Play(50);
		TestGame.Do("send InGameRoot BuyPanel", "wait 1");
		Assert.Equal(InGameState.BuyGrenadeBlood, InGameRoot.state);
		Assert.Equal("2", TestGame.Label(UI + "BuyPanel/GrenadeNum"));
		TestGame.Do("click " + Item + "GRENADE_5", "wait 1");
		Assert.Equal("购买道具", TestGame.Label(Box + "TitleLabel"));
		// Five grenades cost 18 G, so 50 G becomes 32 G and 2 grenades become 7.
		Assert.Equal("18 G", TestGame.Label(Box + "MoneyLabel"));
		TestGame.Do("click " + Box + "OkBtn", "wait 1");
		Assert.Equal(7, Profile.grenadeNum);
		Assert.Equal(32, Profile.gold);
		Assert.Equal(7, PlayerPrefs.GetInt("grenadeNum"));
		Assert.Equal("7", TestGame.Label(UI + "Topbar/GrenadeLabel"));
		Assert.Equal("7", TestGame.Label(UI + "BuyPanel/GrenadeNum"));
		TestGame.Do("click " + UI + "BuyPanel/Close", "wait 1");
		Assert.Equal(InGameState.Game, InGameRoot.state);

		// an in-game pack pauses, asks billing, and (unpaid) resumes with nothing added
		TestGame.Do("click " + UI + "Topbar/BloodPack");
		// The game is paused at 0 while billing is pending, and the unpaid answer resumes it at 1
		// during the wait.
		Assert.Equal(0f, Time.timeScale);
		TestGame.Do("wait 1");
		Assert.True(TestGame.Logged("ft_sod_blood_3"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(2, Profile.bloodboxNum);
		Assert.Equal(32, Profile.gold);
		// revive: Cancel the 20 G box, then each click on the failure panel's revive asks billing (unpaid: stays failed)
		TestGame.Do("send InGameRoot Fail", "wait 1");
		Assert.Equal("复活", TestGame.Label(Box + "TitleLabel"));
		Assert.Equal(0f, Time.timeScale);
		TestGame.Do("click " + Box + "CloseBtn", "wait 1");
		Assert.True(TestGame.Shown(UI + "SuccessFail/FailObj"));
		TestGame.Do("click " + UI + "SuccessFail/FailObj/Revive", "wait 1", "click " + UI + "SuccessFail/FailObj/Revive", "wait 1");
		// Each of the two clicks sends one billing request, and the panel stays up in the
		// Processing state.
		Assert.Equal(2, Engine.log.Count(l => l.StartsWith("pay:") && l.Contains("ft_sod_revive")));
		Assert.True(TestGame.Shown(UI + "SuccessFail/FailObj"));
		Assert.Equal(InGameState.Processing, InGameRoot.state);
		TestGame.NoExceptions();
	}

	[Fact]
	public void ComboTalkAlertAndEndBoxes() {
		Play(5);
		// Twenty kills pass three combo thresholds, paying 50, 100 and 200 C.
		for (int i = 0; i < 20; i++) TestGame.Do("send InGameRoot Kill");
		Assert.Equal("20 kills", TestGame.Label("InGameRoot/ComboEffect/TextScale/Text"));
		Assert.Equal(1000 + 50 + 100 + 200, Profile.cash);
		Assert.Equal("+200C", TestGame.Label("InGameRoot/ComboEffect/Reward3"));
		TestGame.Do("send InGameRoot ComboEnd", "wait 2");
		Assert.False(TestGame.Shown("InGameRoot/ComboEffect/Bg"));
		Assert.Equal(0, RuntimeProfile.comboNum);

		TestGame.Do("send InGameRoot Talk Hello there soldier", "wait 0.3");
		// After 0.3 s only the first 10 characters are shown; the first Next completes the line
		// and the second closes the panel.
		Assert.Equal("Hello ther", TestGame.Label(Talk + "Label"));
		Assert.True(TestGame.Shown(Talk + "MapBg"));
		TestGame.Do("click " + Talk + "Next");
		Assert.Equal("Hello there soldier", TestGame.Label(Talk + "Label"));
		TestGame.Do("click " + Talk + "Next", "wait 1");
		Assert.False(TestGame.Shown("InGameRoot/CommonPanel"));
		// Skip closes the panel at once, and both ways of ending log "talk end".
		TestGame.Do("send InGameRoot Talk Bye", "click " + Talk + "Skip", "wait 1");
		Assert.False(TestGame.Shown("InGameRoot/CommonPanel"));
		Assert.Equal(2, Engine.log.Count(l => l == "log: talk end"));

		TestGame.Do("send InGameRoot StartAlert", "wait 2");
		Assert.True(TestGame.Shown("InGameRoot/GameStartAlert/1"));
		// The alert is visible after 2 s but ends only after one more second.
		Assert.False(TestGame.Logged("start alert end"));
		TestGame.Do("wait 1");
		Assert.True(TestGame.Logged("start alert end"));

		// level-up boxes: extra addition, armor (Cancel grants it too)
		TestGame.Do("send InGameRoot LevelUp 1", "wait 1");
		Assert.Equal("C 1000", TestGame.Label(End + "RewardOffset/CashLabel"));
		Assert.Equal("G 5", TestGame.Label(End + "RewardOffset/GoldLabel"));
		Assert.Equal("readymenu_icon_dmg", TestGame.Find(End + "ExtraObj/ExtraSprite0").GetComponent<UISprite>().spriteName);
		TestGame.Do("click " + End + "OkBtn", "wait 1");
		Assert.False(TestGame.Shown("InGameRoot/EndMessageBox/Box"));
		Assert.Equal(3, Profile.additional_count[3]);
		Assert.False(Profile.additional_locked[3]);
		TestGame.Do("send InGameRoot LevelUp 2", "wait 1");
		Assert.True(TestGame.Shown(End + "ArmorObj"));
		TestGame.Do("click " + End + "CloseBtn", "wait 1");
		Assert.False(Profile.isArmorLocked);
		// The two level-up boxes add 2000 C and 10 G in total, Cancel on the armor box included,
		// so 1350 C becomes 3350 C and 5 G becomes 15 G.
		Assert.Equal(3350, Profile.cash);
		Assert.Equal(15, PlayerPrefs.GetInt("gold"));

		// a weapon tip: OK loads the next stage, and leaving the level opens the weapon shop on that gun
		TestGame.Do("send InGameRoot Tip 2", "wait 1");
		Assert.Equal("gun1", TestGame.Find(End + "Tipsnode/WeaponTip/SpriteWeapon").GetComponent<UISprite>().spriteName);
		TestGame.Do("click " + End + "OkBtn", "wait 2");
		// OK on the tip moves to stage 1, and exiting the level then opens the weapon menu with
		// gun 1 selected.
		Assert.Equal(1, InGameRoot.instance.gameMockData.currentControllTask.stage);
		TestGame.Do("click " + UI + "Topbar/Pause", "click " + UI + "PauseMenu/Exit", "wait 1");
		Assert.Equal("退出任务", TestGame.Label(Box + "TitleLabel"));
		TestGame.Do("click " + Box + "OkBtn", "wait 2");
		Assert.Equal(MenuIndex.PRIMITIVE_WEAPON, Menu.nowMenu);
		Assert.True(TestGame.Shown("Menu/WeaponMenu"));
		Assert.Equal(1, Constants.WEAPONMENU_SELECTED[0]);
		Assert.Equal(1f, Time.timeScale);
		TestGame.NoExceptions();
	}

	[Fact]
	public void PauseResumeAndTheBuyPanelsOwnState() {
		Play(50);
		TestGame.Do("send InGameRoot BuyPanel", "wait 1", "click " + UI + "Topbar/Pause");
		// Pause works over the open buy panel, and while paused an item click opens no box.
		Assert.Equal(InGameState.Pause, InGameRoot.state);
		Assert.Equal(0f, Time.timeScale);
		TestGame.Do("click " + Item + "GRENADE_1", "wait 1");
		Assert.False(TestGame.Shown("MessageBox/Box"));
		// Resume is ignored while the exit dialog is open; Cancel closes it
		TestGame.Do("click " + UI + "PauseMenu/Exit", "wait 1", "click " + UI + "PauseMenu/Resume");
		Assert.True(TestGame.Shown(UI + "PauseMenu"));
		TestGame.Do("click " + Box + "CloseBtn", "wait 1", "click " + UI + "PauseMenu/Resume", "wait 1");
		Assert.False(TestGame.Shown(UI + "PauseMenu"));
		Assert.Equal(InGameState.BuyGrenadeBlood, InGameRoot.state);
		Assert.Equal(1f, Time.timeScale);
		TestGame.Do("click " + Item + "GRENADE_1", "wait 1", "click " + Box + "OkBtn", "wait 1");
		Assert.Equal(3, Profile.grenadeNum);
		// One grenade costs 4 G, so 50 G becomes 46 G.
		Assert.Equal(46, Profile.gold);

		// paid billing: the grenade pack adds 3 and resumes
		Billing.answerPaid = true;
		TestGame.Do("click " + UI + "BuyPanel/Close", "wait 1", "click " + UI + "Topbar/GrenadePack", "wait 1");
		Assert.Equal(6, Profile.grenadeNum);
		Assert.Equal("6", TestGame.Label(UI + "Topbar/GrenadeLabel"));
		Assert.Equal(1f, Time.timeScale);
		// revive for gold: OK pays 20 G and the level resumes
		TestGame.Do("send InGameRoot Fail", "wait 1", "click " + Box + "OkBtn", "wait 1");
		// The revive costs 20 G, so 46 G becomes 26 G.
		Assert.Equal(26, Profile.gold);
		Assert.Equal(InGameState.Game, InGameRoot.state);
		Assert.Equal(1f, Time.timeScale);
		TestGame.NoExceptions();
	}

	[Fact]
	public void NotEnoughGoldInGame() {
		Play(3);
		TestGame.Do("send InGameRoot BuyPanel", "wait 1", "click " + Item + "GRENADE_1", "wait 1");
		Assert.Equal("金币不足", TestGame.Label(Box + "TitleLabel"));
		// 3 G is short of the 4 G price, so the price is shown inside colour tags and OK buys
		// nothing.
		Assert.Equal("[ff4444]4 [abe3ff]G", TestGame.Label(Box + "MoneyLabel"));
		TestGame.Do("click " + Box + "OkBtn", "wait 1");
		Assert.Equal(3, Profile.gold);
		Assert.Equal(2, Profile.grenadeNum);
		// exactly enough buys
		TestGame.Do("click " + Item + "BLOODBOX_1", "wait 1", "click " + Box + "OkBtn", "wait 1");
		// The blood box costs the 3 G left, so spending exactly the balance is allowed.
		Assert.Equal(0, Profile.gold);
		Assert.Equal(3, Profile.bloodboxNum);
		TestGame.Do("click " + UI + "BuyPanel/Close", "wait 1", "send InGameRoot Fail", "wait 1");
		// With 0 G, OK on the 20 G revive box leaves the fail panel up.
		Assert.Equal("[ff4444]20 [abe3ff]G", TestGame.Label(Box + "MoneyLabel"));
		TestGame.Do("click " + Box + "OkBtn", "wait 1");
		Assert.True(TestGame.Shown(UI + "SuccessFail/FailObj"));
		Assert.Equal(InGameState.Processing, InGameRoot.state);
		TestGame.Do("click " + UI + "SuccessFail/FailObj/Quit", "wait 2");
		Assert.True(TestGame.Logged("scene: _menu"));
		Assert.True(TestGame.Shown("Menu/FirstpageMenu"));
		Assert.Equal(1f, Time.timeScale);
		// Returning to the menu releases every loaded bundle object.
		Assert.Empty(CBundleResourcesManager.INSTANCE.allLoadedObject);
	}

	[Fact]
	public void EachStageLoadsItsBundlesAndReleasesThePrevious() {
		Play(5);
		string[][] enemies = { new[] {"husk1", "locust"}, new[] {"husk1", "husk2", "burster"}, new[] {"husk2", "wraith", "thumper"},
			new[] {"husk3", "hellion", "goliath"}, new[] {"huskprime", "locust", "meredith"}, new[] {"husk3", "wraith", "acolyte"},
			new[] {"huskprime", "goliath", "meredith", "acolyte"} };
		string[] maps = {"road", "room", "mine", "ruin", "halo", "host", "omega"};
		// Per stage, husk1 loads one key and every other enemy loads two, plus two keys for the
		// map.
		Func<int, IEnumerable<string>> keys = st => enemies[st % 7].SelectMany(e => e == "husk1" ? new[] {"husk1_0"} : new[] {e + "_0", e + "_1"})
			.Concat(new[] {"space_" + maps[st % 7] + "0", "space_" + maps[st % 7] + "1"});
		string[] always = {"EvoTremor", "EvoTremorGun", "BRDF_dark_Tex", "BRDF_light_Tex", "GunFlash_Tex", "GunFlash_Tex1", "GunSmoke_Tex", "HumanHand_Tex"};
		// Eight iterations mean the last advance wraps from stage 6 back to stage 0 through % 7.
		for (int i = 0; i <= 7; i++) {
			Assert.Equal(i % 7, InGameRoot.instance.gameMockData.currentControllTask.stage);
			HashSet<string> loaded = new HashSet<string>(CBundleResourcesManager.INSTANCE.allLoadedObject.Keys);
			Assert.Superset(new HashSet<string>(keys(i).Concat(always)), loaded);
			// Stage 0 loads exactly its own keys and the shared ones.
			if (i == 0) Assert.Equal(keys(0).Concat(always).OrderBy(k => k), loaded.OrderBy(k => k));
			else {
				// a bundle shared by the last two stages is counted twice and lives one stage longer
				Assert.Subset(new HashSet<string>(keys(i).Concat(keys(i - 1)).Concat(always)), loaded);
				// Trace for i = 2: stage 1's keys not used by stage 2 are husk1_0, burster_0,
				// burster_1, space_room0 and space_room1; husk1_0 is still used by stage 0 and is
				// removed from the list, so the other four must be unloaded.
				IEnumerable<string> gone = keys(i - 1).Except(keys(i)).Except(i > 1 ? keys(i - 2) : new string[0]);
				Assert.Empty(gone.Intersect(loaded));
			}
			// Tip 0 followed by OK advances to the next stage, the same path the weapon tip takes
			// above.
			TestGame.Do("send InGameRoot Tip 0", "wait 1", "click " + End + "OkBtn", "wait 2");
		}
		TestGame.NoExceptions();
	}
}
