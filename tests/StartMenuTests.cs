/*
 * Boots the menu scene through TestGame and walks its navigation. It covers the first-run bonus
 * and reward chain, moving from the first page to each controller and back, back targets that
 * depend on where a menu was opened, and the settings fan. The constructor resets the game, and
 * xUnit builds a new instance per test, so each test starts fresh. While a menu transition runs
 * the UI camera is off, and Boot.Refused checks that a click then answers "not touchable now".
 * Boot.Again restarts the engine on the stored prefs as a new run.
 */
using System;
using UnityEngine;
using Xunit;

// Starting the menu scene again on the same prefs, as a second run would.
public static class Boot {
	public static void Again() {
		Engine.Reset();
		PlayerPrefs.Reload();
		TestGame.NewRun();
		TestGame.StartMenu();
	}

	public static void Refused(string path) {
		// Program.Run returns the command's answer instead of failing, so a refused click can be
		// asserted.
		Assert.Equal("not touchable now", Program.Run("click " + path));
	}
}

// Start, menu navigation, settings.
public class StartMenuTests {
	public StartMenuTests() {
		TestGame.Reset();
	}

	[Fact]
	public void FirstRunBootsFirstPageBonusFreshRewardAndTutorial() {
		TestGame.StartMenu();
		Assert.True(TestGame.Logged("sound: firstpage"));
		Assert.True(TestGame.Shown("Menu/FirstpageMenu") && TestGame.Shown("Menu/DailyBonusMenu"));
		// The first boot stores the bonus date and opens the daily bonus over the first page; its
		// OK leads to the fresh-player reward.
		Assert.Equal(1, PlayerPrefs.GetInt("isDateStored"));
		TestGame.Do("click Menu/DailyBonusMenu/OK", "wait 1");
		Assert.False(TestGame.Shown("Menu/DailyBonusMenu"));
		Assert.True(TestGame.Shown("FreshRewardMessageBox"));
		// a second tap while the box fades out grants nothing more
		TestGame.Do("click FreshRewardMessageBox/OK", "click FreshRewardMessageBox/OK", "wait 1");
		// The reward grants 7000 cash, 15 gold and 5 grenades only once. Afterward the weapon
		// tutorial is up and the shop button refuses clicks.
		Assert.Equal("7000", TestGame.Label("Menu/Topbar/CashLabel"));
		Assert.Equal(15, PlayerPrefs.GetInt("gold"));
		Assert.Equal(5, Profile.grenadeNum);
		Assert.True(TestGame.Shown("Tutorial/Weapon"));
		Boot.Refused("Menu/FirstpageMenu/Shop");
		TestGame.NoExceptions();
	}

	[Fact]
	public void ControllersMoveToEachMenuWithTouchOffAndBackReturns() {
		TestGame.Returning();
		TestGame.StartMenu();
		Constants.FIRSTPURCHASE_SHOWN = true;
		string[] go = {"Shop", "Weapon", "Mercenary", "More", "DailyTask", "Accept"};
		string[] menus = {"ShopMenu", "WeaponMenu", "MercenaryMenu", "MoreMenu", "DailyTaskMenu", "ReadyMenu"};
		int[] index = {MenuIndex.SHOP, MenuIndex.PRIMITIVE_WEAPON, MenuIndex.MERCENARY, MenuIndex.MORE, MenuIndex.DAILYTASK, MenuIndex.READY};
		for(int i = 0; i < go.Length; i++) {
			// Accept needs a selected mission, so point 0 is clicked first.
			if(go[i] == "Accept") TestGame.Do("click Menu/MissionMenu/Points/Point0");
			TestGame.Do("click Menu/FirstpageMenu/" + go[i]);
			// Checked before the one-second wait: while the transition runs the UI camera is off
			// and other buttons are refused.
			Assert.False(Menu.INSTANCE.uiCamera.enabled);
			Boot.Refused("Menu/FirstpageMenu/More");
			TestGame.Do("wait 1");
			Assert.Equal(index[i], Menu.nowMenu);
			Assert.True(TestGame.Shown("Menu/" + menus[i]), menus[i]);
			Assert.False(TestGame.Shown("Menu/FirstpageMenu"));
			// The weapon menu's back button sits under Buttons/MainObj, unlike the other menus.
			TestGame.Do("click Menu/" + menus[i] + (i == 1 ? "/Buttons/MainObj/Back" : "/Back"), "wait 1");
			Assert.Equal(MenuIndex.START, Menu.nowMenu);
			Assert.True(TestGame.Shown("Menu/FirstpageMenu"), menus[i] + " back");
		}
		TestGame.NoExceptions();
	}

	// Back goes where each controller says (shop: the menu before it; weapons: ready when opened from there), and
	// the next menu shows only on the previous one's hide end (first purchase offer → shop).
	[Fact]
	public void BackReturnsWhereTheCodeSaysAndHideEndShowsTheNextMenu() {
		TestGame.Returning();
		TestGame.StartMenu();
		TestGame.Do("click Menu/MissionMenu/Points/Point0", "click Menu/FirstpageMenu/Accept", "wait 1",
			"click Menu/ReadyMenu/Shop", "wait 1");
		// Returning alone leaves the first-purchase offer unshown, so the ready menu's shop button
		// opens the offer first. The shop shows only after the offer hides on Cancel.
		Assert.True(TestGame.Shown("Menu/FirstPurchaseMenu"));
		Assert.False(TestGame.Shown("Menu/ShopMenu"));
		TestGame.Do("click Menu/FirstPurchaseMenu/Cancel", "wait 1", "click Menu/ShopMenu/Back");
		// 0.1 s into going back, the shop is still up and refuses clicks; after a second the ready
		// menu it came from is shown.
		Engine.Run(0.1f);
		Assert.True(TestGame.Shown("Menu/ShopMenu"));
		Assert.False(TestGame.Shown("Menu/ReadyMenu"));
		Boot.Refused("Menu/ShopMenu/Back");
		TestGame.Do("wait 1");
		Assert.True(TestGame.Shown("Menu/ReadyMenu"));
		Assert.False(TestGame.Shown("Menu/ShopMenu"));
		// The weapon menu returns to the ready menu when opened from the ready gun slot, and to
		// the first page when opened from there.
		TestGame.Do("click Menu/ReadyMenu/Info/Gun1/ObjButton", "wait 1", "click Menu/WeaponMenu/Buttons/MainObj/Back", "wait 1");
		Assert.True(TestGame.Shown("Menu/ReadyMenu"));
		TestGame.Do("click Menu/ReadyMenu/Back", "wait 1", "click Menu/FirstpageMenu/Weapon", "wait 1",
			"click Menu/WeaponMenu/Buttons/MainObj/Back", "wait 1");
		Assert.True(TestGame.Shown("Menu/FirstpageMenu"));
		TestGame.NoExceptions();
	}

	[Fact]
	public void SettingsFanOutToggleMusicAndSoundAndOpenTheirPages() {
		TestGame.Returning();
		TestGame.StartMenu();
		string s = "Menu/FirstpageMenu/Settings/";
		TestGame.Do("click " + s + "SettingOn", "wait 1");
		for(int i = 0; i < 6; i++) {
			Transform item = TestGame.Find(s + (SettingType)i).transform;
			Assert.True(item.gameObject.activeInHierarchy);
			// Items fan down 70 units apart, from -70 for item 0 to -420 for item 5, each fully
			// opaque.
			Assert.Equal(-70f * (i + 1), item.localPosition.y, 1);
			Assert.Equal(1f, item.Find("BgSprite").GetComponent<UISprite>().alpha, 2);
		}
		TestGame.Do("click " + s + "MUSIC");
		Assert.Equal("Music Off", TestGame.Label("Toast"));
		TestGame.Do("click " + s + "SOUND");
		// Turning music and sound off saves both as 0 and stops the first-page music.
		Assert.False(Profile.musicEnable || Profile.soundEnable);
		Assert.Equal(0, PlayerPrefs.GetInt("musicEnable") + PlayerPrefs.GetInt("soundEnable"));
		Assert.True(TestGame.Logged("stop: firstpage"));
		Assert.Equal("Sound Off", TestGame.Label("Toast"));
		Assert.Equal("firstpage_setting_music_off", TestGame.Find(s + "MUSIC/IconSprite").GetComponent<UISprite>().spriteName);
		// NOTIFICATION opens the Android web view, MAIL opens a mailto link, and HELP and FACEBOOK
		// each open a message box.
		TestGame.Do("click " + s + "NOTIFICATION", "click " + s + "MAIL", "click " + s + "HELP", "wait 1");
		Assert.True(TestGame.Logged("android: UnityPlayerActivity.ShowWebView()"));
		Assert.True(TestGame.Logged("url: mailto:support@studio.example"));
		Assert.Equal("游戏信息", TestGame.Label("MessageBox/Box/TitleLabel"));
		TestGame.Do("click MessageBox/Box/OkBtn", "wait 1", "click " + s + "FACEBOOK", "wait 1");
		Assert.Equal("客服", TestGame.Label("MessageBox/Box/TitleLabel"));
		TestGame.Do("click MessageBox/Box/OkBtn", "wait 1");
		// The log is cleared so the checks below see only what turning music back on and closing
		// the fan produce: the music restarts, and no set sound is logged while sound stays off.
		Engine.log.Clear();
		TestGame.Do("click " + s + "MUSIC", "click " + s + "SettingOff", "wait 1");
		Assert.True(TestGame.Logged("sound: firstpage"));
		Assert.Equal("Music On", TestGame.Label("Toast"));
		Assert.False(TestGame.Logged("sound: set"));
		for(int i = 0; i < 6; i++) Assert.False(TestGame.Shown(s + (SettingType)i));
		Assert.True(TestGame.Shown(s + "SettingOn"));
		TestGame.NoExceptions();
	}
}
