/*
 * Plays the ready menu and the more menu for a returning player started through Visit with chosen
 * cash, gold and saved prefs. OpenReady selects mission point 0 and accepts it, which each ready
 * test does first. The tests click medal, armor, grenade and gun-slot buttons and answer the
 * message boxes through Visit. They then check both the shown labels and sprites and the stored
 * PlayerPrefs and Profile values, so a change in what a purchase writes or displays shows up in
 * one place or the other.
 */
using UnityEngine;
using Xunit;

// The ready menu and the more menu; the medal boxes (Profile.additional_isEquiped / additional_toEquip_index),
// locked items and the ready menu's purchases.
public class ReadyTests {
	const string R = "Menu/ReadyMenu/";

	/// <summary>
	/// Point0 must be clicked before Accept so the ready menu has a selected mission; the
	/// two-second wait covers the menu transition before Play is checked.
	/// </summary>
	static void OpenReady() {
		TestGame.Do("click Menu/MissionMenu/Points/Point0", "wait 1", "click Menu/FirstpageMenu/Accept", "wait 2");
		Assert.True(TestGame.Shown(R + "Play"));
	}

	static string Sprite(string path) {
		return TestGame.Find(path).GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void MedalsAreBoughtEquippedAndUnequippedThenPlayLoadsTheGame() {
		Visit.Start(1000, 100);
		OpenReady();
		// With default prefs medal 3 is locked and shows no count, and medal 0 shows a count of 0.
		// Only two medal boxes are open (box 2 is locked), and two grenades are held.
		Assert.True(TestGame.Shown(R + "Medals/Medal3/ObjLock"));
		Assert.False(TestGame.Shown(R + "Medals/Medal3/LabelNum"));
		Assert.Equal("0", TestGame.Label(R + "Medals/Medal0/LabelNum"));
		Assert.True(TestGame.Shown(R + "Info/MedalEquip2/ObjLock"));
		Assert.False(TestGame.Shown(R + "Info/MedalEquip1/ObjLock"));
		Assert.Equal("*2", TestGame.Label(R + "Info/GrenadeLabel"));

		TestGame.Do("click " + R + "Medals/Medal0", "wait 1");
		Assert.Equal("购买加成", Visit.Title);
		Assert.Contains("免换弹", Visit.Intro);
		Assert.Equal("30 G", Visit.Money);
		// Buying the 30 G medal with 100 G leaves 70 in the saved gold.
		Visit.Ok();
		Assert.Equal(70, PlayerPrefs.GetInt("gold"));
		Assert.Equal("O", TestGame.Label(R + "Medals/Medal0/LabelNum"));

		// A second click on an owned medal equips it without a message. The equipped list holds
		// five box slots, with -1 for empty; box 0 now holds medal 0, and its menu icon dims to
		// half red.
		TestGame.Do("click " + R + "Medals/Medal0", "wait 1");
		Assert.False(TestGame.Shown("MessageBox/Box"));
		Assert.Equal("0,-1,-1,-1,-1", PlayerPrefs.GetString("additional_equiped"));
		Assert.Equal("readymenu_icon_noreload", Sprite(R + "Info/MedalEquip0/SpriteItem"));
		Assert.Equal(Vector3.zero, TestGame.Find(R + "Info/MedalEquip0/SpriteItem").transform.localPosition);
		Assert.Equal(0.5f, TestGame.Find(R + "Medals/Medal0/SpriteItem").GetComponent<UISprite>().color.r);
		Assert.True(TestGame.Logged("sound: gun_equip"));

		// Clicking the box unequips the medal; its count stays at 1, so equipping does not consume
		// it.
		TestGame.Do("click " + R + "Info/MedalEquip0", "wait 1");
		Assert.Equal("-1,-1,-1,-1,-1", PlayerPrefs.GetString("additional_equiped"));
		Assert.False(TestGame.Shown(R + "Info/MedalEquip0/SpriteItem"));
		Assert.Equal(1f, TestGame.Find(R + "Medals/Medal0/SpriteItem").GetComponent<UISprite>().color.r);
		Assert.Equal(1, Profile.additional_count[0]);

		// Play loads the game scene, after which the menu hierarchy no longer exists.
		TestGame.Do("click " + R + "Play", "wait 1");
		Assert.True(TestGame.Logged("scene: _game"));
		Assert.NotNull(Program.Find("InGameRoot"));
		Assert.Null(Program.Find("Menu"));
		TestGame.NoExceptions();
	}

	[Fact]
	public void FullMedalBoxesSayFullOrOfferANewBox() {
		// five boxes, all holding medals: equipped medals ignore clicks, another medal finds no box
		Visit.Start(1000, 100, "additional_box_count=5", "additional_equiped=0,1,2,3,4",
			"additional_locked=0,0,0,0,0,0,0,0", "additional_count=1,1,1,1,1,1,1,1");
		OpenReady();
		Assert.Equal("readymenu_icon_frate", Sprite(R + "Info/MedalEquip4/SpriteItem"));
		Assert.Equal(0.5f, TestGame.Find(R + "Medals/Medal4/SpriteItem").GetComponent<UISprite>().color.r);
		TestGame.Do("click " + R + "Medals/Medal0", "wait 1");
		Assert.False(TestGame.Shown("MessageBox/Box"));
		TestGame.Do("click " + R + "Medals/Medal5", "wait 1");
		Assert.Equal("加成栏不足", Visit.Title);
		Visit.Ok();
		// The refused equip writes nothing: the list is still the one given in the prefs.
		Assert.Equal("0,1,2,3,4", PlayerPrefs.GetString("additional_equiped"));

		// two boxes: fill them, buy a third, the next medal goes into the first free box; no gold for a fourth
		Visit.Start(1000, 15, "additional_locked=0,0,0,0", "additional_count=1,1,1,1");
		// Gold 15: the third box costs 10 G and leaves 5, which is short of the 20 G a fourth box
		// asks.
		OpenReady();
		TestGame.Do("click " + R + "Medals/Medal0", "wait 1", "click " + R + "Medals/Medal1", "wait 1");
		Assert.Equal("0,1,-1,-1,-1", PlayerPrefs.GetString("additional_equiped"));
		TestGame.Do("click " + R + "Medals/Medal2", "wait 1");
		Assert.Equal("购买加成栏", Visit.Title);
		Assert.Equal("10 G", Visit.Money);
		Visit.Ok();
		Assert.Equal(5, Profile.gold);
		Assert.Equal(3, PlayerPrefs.GetInt("additional_box_count"));
		Assert.False(TestGame.Shown(R + "Info/MedalEquip2/ObjLock"));
		TestGame.Do("click " + R + "Info/MedalEquip0", "wait 1", "click " + R + "Medals/Medal2", "wait 1");
		Assert.Equal("2,1,-1,-1,-1", PlayerPrefs.GetString("additional_equiped"));
		TestGame.Do("click " + R + "Medals/Medal3", "wait 1");
		Assert.Equal("2,1,3,-1,-1", PlayerPrefs.GetString("additional_equiped"));
		// The fourth box costs 20 G against 5 G held. The price is shown in red, Ok opens the
		// shop's gold bank page, and the box count stays at 3.
		TestGame.Do("click " + R + "Medals/Medal0", "wait 1");
		Assert.Equal("金币不足", Visit.Title);
		Assert.Contains("来解锁加成栏", Visit.Intro);
		Assert.Equal("[ff4444]20 [abe3ff]G", Visit.Money);
		Visit.Ok();
		TestGame.Do("wait 2");
		Assert.True(TestGame.Shown("Menu/ShopMenu/BankController1/GOLD1"));
		Assert.Equal(3, Profile.additional_box_count);
		TestGame.NoExceptions();
	}

	[Fact]
	public void ReadyMenuSellsArmorGrenadesAndTheSecondGunSlot() {
		// Cash 3000: repair at 250 C and upgrade at 2000 C leave 750. Gold 21: the grenade and the
		// 15 G gun slot leave 2, so the grenade cost 4 G, and 2 G is short of the 3 G blood box.
		Visit.Start(3000, 21, "isArmorLocked=0", "armorBlood=50", "can_equip_num=1");
		OpenReady();
		Assert.Equal("50/100", TestGame.Label(R + "Armor/BloodLabel"));
		TestGame.Do("click " + R + "Armor/RepairButton", "wait 1");
		Assert.Equal("修理护甲", Visit.Title);
		Assert.Equal("250 C", Visit.Money);
		Visit.Ok();
		// Repair fills armorBlood to the maximum and hides the repair button; the upgrade to level
		// 1 then raises the maximum from 100 to 125.
		Assert.Equal("100/100", TestGame.Label(R + "Armor/BloodLabel"));
		Assert.False(TestGame.Shown(R + "Armor/RepairButton"));
		TestGame.Do("click " + R + "Armor/UpgradeButton", "wait 1");
		Assert.Equal("2000 C", Visit.Money);
		Visit.Ok();
		Assert.Equal("Lv.1", TestGame.Label(R + "Armor/LevelLabel"));
		Assert.Equal("125/125", TestGame.Label(R + "Armor/BloodLabel"));
		Assert.Equal(750, PlayerPrefs.GetInt("cash"));
		Assert.Equal(1, PlayerPrefs.GetInt("armorLevel"));

		TestGame.Do("click " + R + "Grenade", "wait 1");
		Assert.Equal("购买智能手雷", Visit.Title);
		Visit.Ok();
		Assert.Equal("*3", TestGame.Label(R + "Info/GrenadeLabel"));
		Assert.Equal(3, PlayerPrefs.GetInt("grenadeNum"));
		// GunLockClick is sent to the menu object directly instead of through a click.
		TestGame.Do("send Menu/ReadyMenu GunLockClick", "wait 1");
		Assert.Equal("15 G", Visit.Money);
		Visit.Ok();
		Assert.Equal(2, PlayerPrefs.GetInt("can_equip_num"));
		Assert.Equal(2, Profile.gold);
		TestGame.Do("click " + R + "BloodBox", "wait 1");
		Assert.Equal("[ff4444]3 [abe3ff]G", Visit.Money);
		// Closing the shortfall box with CloseBtn buys nothing: the blood box count and the topbar
		// gold stay unchanged.
		TestGame.Do("click MessageBox/Box/CloseBtn", "wait 1");
		Assert.Equal(2, Profile.bloodboxNum);
		Assert.Equal("2", TestGame.Label("Menu/Topbar/GoldLabel"));
		TestGame.NoExceptions();
	}

	[Fact]
	public void LockedItemsSayTheirLevelAndPlayWithoutAGunOpensTheWeaponShop() {
		// primitive_weapon -1 leaves the first gun slot empty, which makes Play refuse to start
		// the game.
		Visit.Start(1000, 100, "primitive_weapon=-1");
		OpenReady();
		Assert.Equal("装备", TestGame.Label(R + "Info/Gun1/LabelName"));
		TestGame.Do("click " + R + "Medals/Medal5", "wait 1");
		Assert.Equal("加成未解锁", Visit.Title);
		Assert.Equal("绿币加成将在等级7解锁", Visit.Intro);
		Visit.Ok();
		// The locked armor upgrade spends nothing: armor level 0 and cash 1000 stay.
		TestGame.Do("click " + R + "Armor/UpgradeButton", "wait 1");
		Assert.Equal("护甲未解锁", Visit.Title);
		Visit.Ok();
		Assert.Equal(0, Profile.armorLevel);
		Assert.Equal(1000, Profile.cash);

		// Play without a gun shows a message and then opens the weapon menu instead of loading the
		// scene. Equipping there and going back returns to the ready menu with gun0 in slot 1.
		TestGame.Do("click " + R + "Play", "wait 1");
		Assert.Equal("未装备", Visit.Title);
		Visit.Ok();
		TestGame.Do("wait 2");
		Assert.True(TestGame.Shown("Menu/WeaponMenu/Info"));
		Assert.False(TestGame.Logged("scene: _game"));
		TestGame.Do("click Menu/WeaponMenu/Info/EquipButton", "wait 1", "click Menu/WeaponMenu/Buttons/MainObj/Back", "wait 2");
		Assert.True(TestGame.Shown(R + "Play"));
		Assert.Equal("gun0", Sprite(R + "Info/Gun1/SpriteGun"));
		TestGame.NoExceptions();
	}

	[Fact]
	public void MoreMenuSwitchesProfileAndAchievementTabs() {
		Visit.Start(1000, 5);
		// Content slides to x 400 for the profile tab and to x 0 for achievements.
		string m = "Menu/MoreMenu/";
		TestGame.Do("click Menu/FirstpageMenu/More", "wait 2");
		Assert.True(TestGame.Shown(m + "Content/Profile"));
		Assert.Contains("cash: 1000C\ngold: 5G\nguns: 1/14", TestGame.Label(m + "Content/Profile/InfoLabel"));
		Assert.True(TestGame.Shown(m + "ProfileCheck/CheckedObj"));
		TestGame.Do("click " + m + "AchieveCheck", "wait 1");
		Assert.True(TestGame.Shown(m + "Content/Achieve"));
		Assert.False(TestGame.Shown(m + "Content/Profile"));
		Assert.False(TestGame.Shown(m + "ProfileCheck/CheckedObj"));
		Assert.Equal(0, TestGame.Find(m + "Content").transform.localPosition.x, 1);
		// The gray entry counts two open medal boxes of the five needed, which is the default box
		// count.
		Assert.Contains("[808080]strategist: open 5 medal boxes  2/5", TestGame.Label(m + "Content/Achieve/ListLabel"));
		TestGame.Do("click " + m + "ProfileCheck", "wait 1");
		Assert.True(TestGame.Shown(m + "Content/Profile"));
		Assert.False(TestGame.Shown(m + "Content/Achieve"));
		Assert.Equal(400, TestGame.Find(m + "Content").transform.localPosition.x, 1);

		// a newly reached achievement opens the achievements tab
		Visit.Start(1000, 5, "mercenary_level=1,0,0");
		TestGame.Do("click Menu/FirstpageMenu/More", "wait 2");
		Assert.True(TestGame.Shown(m + "Content/Achieve"));
		Assert.Contains("[ffd700]commander: hire a mercenary  1/1", TestGame.Label(m + "Content/Achieve/ListLabel"));
		Assert.Equal(1, PlayerPrefs.GetInt("MORE_CHECKED_TAB"));
		TestGame.NoExceptions();
	}
}
