/*
 * Runs the shop, gift box and bank pages from the menu scene. Visit prepares each test: it resets
 * the game, marks the first-purchase offer as shown, writes the given prefs and starts the menu
 * for a returning player. Its Ok presses the message box's OK and checks that the box closed. With
 * Billing.answerPaid unset a payment logs PayFailed, so each paid flow is run once unpaid, where
 * nothing may change, and once paid. Gold and cash are checked both in Profile and in PlayerPrefs
 * or the topbar labels.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// Starts the menu scene for a returning player with some saved prefs ("key=int" or "key=a,b,c"), clearing what earlier
// tests left in static menu state; reads the message box. Shared by ShopTests, WeaponTests and ReadyTests.
public static class Visit {
	public static void Start(int cash, int gold, params string[] prefs) {
		TestGame.Reset();
		// Otherwise the first-purchase offer would open in place of the shop;
		// FirstPurchaseOfferBankBillingAndDiscounts clears the flag again to reach it.
		Constants.FIRSTPURCHASE_SHOWN = true;
		foreach (string p in prefs) {
			string[] kv = p.Split('=');
			// A value with a comma is stored as a string list and anything else as an int, so a
			// one-element list cannot be written this way.
			if (kv[1].Contains(",")) PlayerPrefs.SetString(kv[0], kv[1]);
			else PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
		}
		TestGame.Returning(cash, gold);
		// The menu starts last so it builds from the prefs written above.
		TestGame.StartMenu();
	}

	public static string Title { get { return TestGame.Label("MessageBox/Box/TitleLabel"); } }
	public static string Intro { get { return TestGame.Label("MessageBox/Box/IntroLabel"); } }
	public static string Money { get { return TestGame.Label("MessageBox/Box/MoneyLabel"); } }

	public static void Ok() {
		TestGame.Do("click MessageBox/Box/OkBtn", "wait 1");
		// Fails the test if the box is still up one second after OK.
		Assert.False(TestGame.Shown("MessageBox/Box"));
	}
}

// Gift packages and the shop, and the shop's rules: gold shortfall, one-time and locked additions, bank billing.
public class ShopTests {
	const string S = "Menu/ShopMenu/";

	[Fact]
	public void GiftPackagesAskBillingAndGrantTheirContentsOnlyWhenPaid() {
		Visit.Start(1000, 5);
		string button = "Menu/FirstpageMenu/GiftBoxButton";
		Assert.True(TestGame.Shown(button));
		TestGame.Do("click " + button, "wait 1");
		Assert.True(TestGame.Shown("GiftBox/Box/LuxuryNode"));
		Assert.False(TestGame.Shown("GiftBox/Box/AdvancedNode"));
		Assert.Equal("[5a7b84]25", TestGame.Label("GiftBox/Box/OrigPirce"));
		Assert.Equal("[ffeb00]15[cbf5fb]元", TestGame.Label("GiftBox/Box/NewPrice"));
		// Unpaid, the box closes while the package's gun stays at level 0 and gold stays at 5.
		TestGame.Do("click GiftBox/Box/OK", "wait 1");
		Assert.True(TestGame.Logged("pay: teleOperationPay ft_sod_gift_1 -> PayFailed"));
		Assert.False(TestGame.Shown("GiftBox/Box"));
		Assert.Equal(0, Profile.gunLevel[3]);
		Assert.Equal(5, Profile.gold);

		Billing.answerPaid = true;
		// Each pass opens the gift box and pays for the package offered. After three paid packages
		// gold is 85, giftIndex is 2 and the gift button is hidden.
		for (int i = 0; i < 3; i++) TestGame.Do("click " + button, "wait 1", "click GiftBox/Box/OK", "wait 1");
		Assert.True(TestGame.Logged("ft_sod_gift_3 -> PaySuccess"));
		Assert.Equal(1, Profile.gunLevel[3]);
		Assert.Equal(1, Profile.gunLevel[6]);
		Assert.Equal(new[] { 1, 1, 1, 4, 4, 4, 0, 0 }, Profile.additional_count);
		Assert.False(Profile.additional_locked[5]);
		Assert.Equal(1, Profile.mercenary_level[2]);
		Assert.Equal("85", TestGame.Label("Menu/Topbar/GoldLabel"));
		Assert.Equal(2, PlayerPrefs.GetInt("giftIndex"));
		Assert.False(TestGame.Shown("GiftBox/Box"));
		Assert.False(TestGame.Shown(button));
	}

	[Fact]
	public void ShopTabsPagesAndDoubleSelectBuySpendGold() {
		Visit.Start(1000, 100);
		TestGame.Do("click Menu/FirstpageMenu/Shop", "wait 1");
		Assert.True(TestGame.Shown(S + "ItemController0/NORELOAD"));
		Assert.False(TestGame.Shown(S + "LeftArrow"));
		// The right arrow moves to the second item page, and each arrow shows only where another
		// page exists.
		TestGame.Do("click " + S + "RightArrow", "wait 1");
		Assert.False(TestGame.Shown(S + "ItemController0"));
		Assert.True(TestGame.Shown(S + "ItemController1/FRATE"));
		Assert.True(TestGame.Shown(S + "LeftArrow"));
		Assert.False(TestGame.Shown(S + "RightArrow"));
		Assert.Equal("6 G", TestGame.Label(S + "Info/CostLabel"));

		TestGame.Do("click " + S + "PackageCheckBox", "wait 1");
		Assert.True(TestGame.Shown(S + "PackageController0"));
		Assert.False(TestGame.Shown(S + "PackageController0/GRENADE_5/LockObj") || TestGame.Shown(S + "PackageController0/GRENADE_5/OwnedObj"));
		Assert.True(TestGame.Shown(S + "Info/Packages"));
		Assert.Equal("2", TestGame.Label(S + "Info/Packages/GrenadeNum"));
		// a click selects the item and asks to buy it; cancel, then a click on the selected item asks again
		TestGame.Do("click " + S + "PackageController0/GRENADE_5", "wait 1");
		// GRENADE_5 costs 18 G: 100 - 18 = 82 gold, and 2 + 5 = 7 grenades.
		Assert.Equal("18 G", TestGame.Label(S + "Info/CostLabel"));
		Assert.Equal("购买道具", Visit.Title);
		// Closing without buying leaves gold at 100.
		TestGame.Do("click MessageBox/Box/CloseBtn", "wait 1");
		Assert.False(TestGame.Shown("MessageBox/Box"));
		Assert.Equal(100, Profile.gold);
		TestGame.Do("click " + S + "PackageController0/GRENADE_5", "wait 1");
		Assert.Contains("5个智能手雷", Visit.Intro);
		Assert.Equal("18 G", Visit.Money);
		Visit.Ok();
		Assert.Equal(82, Profile.gold);
		Assert.Equal(7, PlayerPrefs.GetInt("grenadeNum"));
		Assert.Equal("7", TestGame.Label(S + "Info/Packages/GrenadeNum"));
		Assert.Equal("82", TestGame.Label("Menu/Topbar/GoldLabel"));
		TestGame.Do("click " + S + "Back", "wait 2");
		Assert.True(TestGame.Shown("Menu/FirstpageMenu"));
		TestGame.NoExceptions();
	}

	[Fact]
	public void OneTimeAndLockedAdditionsAndGoldShortfallOpensTheBank() {
		Visit.Start(1000, 35);
		TestGame.Do("click Menu/FirstpageMenu/Shop", "wait 1");
		// NORELOAD is the checked item: one click buys it
		TestGame.Do("click " + S + "ItemController0/NORELOAD", "wait 1");
		Assert.Equal("购买加成", Visit.Title);
		Assert.Equal("30 G", Visit.Money);
		Visit.Ok();
		// 35 - 30 = 5 G. The addition is one-time: the buy button is disabled, and even a direct
		// BuyClick opens no box.
		Assert.Equal(5, Profile.gold);
		Assert.Equal(1, Profile.additional_count[0]);
		Assert.Equal("O", TestGame.Label(S + "Info/Items/Medal0/LabelNum"));
		Assert.False(TestGame.Find(S + "Info/BuyButton").GetComponent<UISimpleButton>().isEnabled);
		TestGame.Do("send Menu/ShopMenu BuyClick", "wait 1");
		Assert.False(TestGame.Shown("MessageBox/Box"));

		// A locked addition first shows its unlock level; a second click explains it in a box and
		// spends nothing.
		TestGame.Do("click " + S + "ItemController0/DMG", "wait 1");
		Assert.Equal("Unlock At LV.3", TestGame.Label(S + "Info/Items/MedalIntro"));
		TestGame.Do("click " + S + "ItemController0/DMG", "wait 1");
		Assert.Equal("加成未解锁", Visit.Title);
		Assert.Equal("伤害加成将在等级3解锁", Visit.Intro);
		Visit.Ok();
		Assert.Equal(5, Profile.gold);

		// ARMOR costs 40 G against 5 G. Ok sends the player to the bank tab, stored as
		// SHOP_CHECKED_TYPE 2, without buying.
		TestGame.Do("click " + S + "ItemController0/ARMOR", "click " + S + "ItemController0/ARMOR", "wait 1");
		Assert.Equal("金币不足", Visit.Title);
		Assert.Equal("[ff4444]40 [abe3ff]G", Visit.Money);
		Visit.Ok();
		Assert.Equal(0, Profile.additional_count[1]);
		Assert.True(TestGame.Shown(S + "BankCheckBox/CheckedObj"));
		Assert.True(TestGame.Shown(S + "BankController0/CASH1"));
		Assert.False(TestGame.Shown(S + "ItemController0"));
		Assert.Equal(2, PlayerPrefs.GetInt("SHOP_CHECKED_TYPE"));
		TestGame.NoExceptions();
	}

	[Fact]
	public void FirstPurchaseOfferBankBillingAndDiscounts() {
		Visit.Start(1000, 5);
		// CutOffUtil.state 1 turns on the discount labels; the finally block restores 0 so later
		// tests see prices without them.
		Constants.FIRSTPURCHASE_SHOWN = false;
		CutOffUtil.state = 1;
		try {
			TestGame.Do("click Menu/FirstpageMenu/Shop", "wait 1");
			Assert.True(TestGame.Shown("Menu/FirstPurchaseMenu"));
			Assert.False(TestGame.Shown(S + "Info"));
			// Ok on the offer leads to the bank's gold page.
			TestGame.Do("click Menu/FirstPurchaseMenu/OK", "wait 2");
			Assert.False(TestGame.Shown("Menu/FirstPurchaseMenu"));
			Assert.True(TestGame.Shown(S + "BankController1/GOLD4/Corners"));
			Assert.Equal("G110", TestGame.Label(S + "BankController1/GOLD1/CutoffGold"));
			Assert.Equal("+50%", TestGame.Label(S + "BankController1/GOLD4/CutoffMoreLabel"));

			// Unpaid GOLD1 changes nothing and shows no box.
			TestGame.Do("click " + S + "BankController1/GOLD1", "wait 1");
			Assert.True(TestGame.Logged("pay: teleOperationPay ft_sod_g_1 -> PayFailed"));
			Assert.Equal(5, Profile.gold);
			Assert.False(TestGame.Shown("MessageBox/Box"));

			Billing.answerPaid = true;
			TestGame.Do("click " + S + "BankController1/GOLD3", "wait 1");
			Assert.True(TestGame.Logged("ft_sod_g_3 -> PaySuccess"));
			// GOLD3 adds 700 G (5 to 705). Ok on the paid box then grants the first-purchase
			// reward: saved gold rises to 755, along with cash, grenades and additions, and
			// firstPurchasedRewarded is recorded.
			Assert.Equal(705, Profile.gold);
			Assert.Equal("已支付", Visit.Title);
			Visit.Ok();
			Assert.Equal(755, PlayerPrefs.GetInt("gold"));
			Assert.Equal(11000, Profile.cash);
			Assert.Equal(7, Profile.grenadeNum);
			Assert.Equal(new[] { 0, 0, 0, 3, 3, 3, 3, 3 }, Profile.additional_count);
			Assert.False(Profile.additional_locked[7]);
			Assert.Equal(1, PlayerPrefs.GetInt("firstPurchasedRewarded"));
			Assert.Equal("755", TestGame.Label("Menu/Topbar/GoldLabel"));
			// After the reward, a paid GOLD4 adds 1200 G (755 to 1955) and shows no box.
			TestGame.Do("click " + S + "BankController1/GOLD4", "wait 1");
			Assert.False(TestGame.Shown("MessageBox/Box"));
			Assert.Equal(1955, Profile.gold);
		} finally {
			CutOffUtil.state = 0;
		}
		TestGame.NoExceptions();
	}
}
