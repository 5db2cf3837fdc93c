using UnityEngine;
using Xunit;

// Message boxes, the tutorial and help hints.
public class TutorialTests {
	const string Box = "MessageBox/Box/";

	public TutorialTests() {
		TestGame.Reset();
		TestGame.Returning();
	}

	// each step shows item[turorialIndex], locks the menu until tapped; the tutorial's box cannot be cancelled
	[Fact]
	public void TutorialStepsFollowTheIndexAndBlockTouch() {
		PlayerPrefs.SetInt("isTutorial", 1);
		PlayerPrefs.SetInt("turorialIndex", 0);
		TestGame.StartMenu();
		TestGame.Do("click FreshRewardMessageBox/OK", "wait 1");
		string[] steps = {"Weapon", "Buy", "Back", "Mission", "Accept", "Play"};
		for(int i = 0; i < steps.Length; i++) {
			for(int j = 0; j < steps.Length; j++) Assert.Equal(i == j, TestGame.Shown("Tutorial/" + steps[j]));
			Assert.Equal(i + 1, PlayerPrefs.GetInt("turorialIndex"));
			Assert.False(Menu.INSTANCE.uiCamera.enabled);
			Boot.Refused("Menu/Topbar");
			Assert.Equal(1, PlayerPrefs.GetInt("isTutorial"));
			TestGame.Do("click Tutorial/" + steps[i], "wait 3");
			if(steps[i] != "Buy") continue;
			TestGame.Do("click " + Box + "CloseBtn", "wait 1");
			Assert.True(TestGame.Shown(Box + "OkBtn"));
			Assert.Equal(6000, Profile.cash);
			TestGame.Do("click " + Box + "OkBtn", "wait 1");
			Assert.Equal(5750, PlayerPrefs.GetInt("cash"));
			Assert.Equal(2, GunData.gunLevel[0]);
		}
		Assert.True(TestGame.Logged("scene: _game"));
		Assert.Equal(0, PlayerPrefs.GetInt("isTutorial"));
		TestGame.NoExceptions();
	}

	// a hint shows until tapped (the tap goes on to its button), then never again, also in the next run
	[Fact]
	public void HelpHintsShowOnceAndAreRememberedAcrossRuns() {
		TestGame.StartMenu();
		TestGame.Do("click Menu/MissionMenu/Points/Point0");
		Assert.True(TestGame.Shown("Help/FPMissionAccept"));
		TestGame.Do("click Menu/FirstpageMenu/Weapon", "wait 2");
		Assert.False(TestGame.Shown("Help/FPMissionAccept"));
		TestGame.Do("click Menu/WeaponMenu/Buttons/MainObj/Back", "wait 2", "click Menu/MissionMenu/Points/Point0");
		Assert.True(TestGame.Shown("Help/FPMissionAccept"));
		TestGame.Do("click Help/FPMissionAccept", "wait 1");
		Assert.True(TestGame.Shown("Menu/ReadyMenu"));
		Assert.False(TestGame.Shown("Help/FPMissionAccept"));
		TestGame.Do("click Menu/ReadyMenu/Info/Gun1/ObjButton", "wait 2");
		Assert.False(TestGame.Shown("Help/WeaponBuy"));
		Assert.True(TestGame.Shown("Help/WeaponUpgrade"));
		TestGame.Do("click Help/WeaponUpgrade", "wait 1");
		Assert.Equal("升级tremor", TestGame.Label(Box + "TitleLabel"));
		Assert.Equal("0,0,0,0,0,0,0,0,1,1,1,0,1,0,0,0", PlayerPrefs.GetString("helpShown"));
		Boot.Again();
		TestGame.Do("click Menu/MissionMenu/Points/Point0", "click Menu/FirstpageMenu/Weapon", "wait 2");
		Assert.False(TestGame.Shown("Help/FPMissionAccept") || TestGame.Shown("Help/WeaponUpgrade"));
		TestGame.NoExceptions();
	}

	// Cancel changes nothing; OK makes exactly the box's change (upgrade: cash and level; short of cash: the shop's bank tab)
	[Fact]
	public void BoxCancelKeepsEverythingAndOkMakesTheChange() {
		PlayerPrefs.SetString("helpShown", "1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1");
		PlayerPrefs.SetInt("cash", 300);
		TestGame.StartMenu();
		TestGame.Do("click Menu/FirstpageMenu/Weapon", "wait 2", "click Menu/WeaponMenu/Info/BuyButton", "wait 1");
		Assert.Equal("250 C", TestGame.Label(Box + "MoneyLabel"));
		TestGame.Do("click " + Box + "CloseBtn", "wait 1");
		Assert.False(TestGame.Shown("MessageBox/Box"));
		Assert.Equal(300, PlayerPrefs.GetInt("cash"));
		Assert.Equal(1, GunData.gunLevel[0]);
		TestGame.Do("click Menu/WeaponMenu/Info/BuyButton", "wait 1", "click " + Box + "OkBtn", "wait 1");
		Assert.Equal(50, PlayerPrefs.GetInt("cash"));
		Assert.Equal("50", TestGame.Label("Menu/Topbar/CashLabel"));
		Assert.Equal(2, GunData.gunLevel[0]);
		Assert.True(TestGame.Shown("Menu/WeaponMenu"));
		TestGame.Do("click Menu/WeaponMenu/Info/BuyButton", "wait 1");
		Assert.Equal("绿币不足", TestGame.Label(Box + "TitleLabel"));
		TestGame.Do("click " + Box + "OkBtn", "wait 1", "click Menu/FirstPurchaseMenu/Cancel", "wait 1");
		Assert.True(TestGame.Shown("Menu/ShopMenu/Info/Bank"));
		Assert.Equal(MenuIndex.SHOP, Menu.nowMenu);
		Assert.Equal(2, Constants.SHOP_CHECKED_TYPE);
		Assert.Equal(0, Constants.SHOP_CHECKED_INDEX[2]);
		Assert.Equal(50, Profile.cash);
		Assert.Equal(2, GunData.gunLevel[0]);
		TestGame.NoExceptions();
	}
}
