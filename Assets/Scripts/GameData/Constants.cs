using UnityEngine;

/// <summary>
/// The static constructor reads PlayerPrefs on the first access to any member.
/// </summary>
public static class Constants {
	public static bool isNewDay;
	public static bool FIRSTPURCHASE_SHOWN;

	// cross-menu selections (shop, weapon and more menu ones are saved by Profile.UpdateShopMenu/UpdateWeaponMenu/UpdateMoreMenu)
	public static int MORE_CHECKED_TAB;
	public static int MERCENARY_CHECKED_INDEX;
	public static int SHOP_CHECKED_TYPE;
	/// <summary>
	/// One entry per shop tab, three as in SHOP_TAB_COUNT.
	/// </summary>
	public static int[] SHOP_CHECKED_INDEX;
	public static int SHOP_ITEM_CHECKED_INDEX;
	/// <summary>
	/// A single entry holding the selected gun index.
	/// </summary>
	public static int[] WEAPONMENU_SELECTED;
	public static bool WEAPONMENU_FROM_READY;

	// shop: pages per tab (items, packages, bank)
	public static int[] SHOP_TAB_COUNT = {2, 2, 2};
	// gold: 1 grenade, 1 blood box, 5 grenades, 5 blood boxes, 3 + 3, 10 + 10
	public static int[] SHOP_ITEM_COST = {4, 3, 18, 13, 19, 60};

	// additions: noreload, armor, infinity (one-time), dmg, frate, cash, exp, crit (per item, gold)
	public static int[] ADDITION_COST = {30, 40, 50, 3, 3, 2, 2, 4};
	/// <summary>
	/// ADDITION_NAME, ADDITION_INTRO, ADDITION_COST and ADDTION_UNLOCK_LEVEL are indexed together
	/// and must keep the same length and order.
	/// </summary>
	public static string[] ADDITION_NAME = {"免换弹", "护甲", "无限弹药", "伤害加成", "射速加成", "绿币加成", "经验加成", "暴击加成"};
	public static string[] ADDITION_INTRO = {
		"战斗中无需更换弹夹",
		"战斗开始时获得一件护甲",
		"战斗中弹药无限",
		"本次战斗伤害提高20%",
		"本次战斗射速提高20%",
		"本次战斗获得的绿币提高50%",
		"本次战斗获得的经验提高50%",
		"本次战斗暴击几率提高10%"
	};
	/// <summary>
	/// The level at which each addition becomes available.
	/// </summary>
	public static int[] ADDTION_UNLOCK_LEVEL = {1, 1, 1, 3, 5, 7, 9, 12};
	// gold to open addition box n (boxes 0 and 1 are open from the start)
	public static int[] ADDITION_BOX_UNLOCK_COST = {0, 0, 10, 20, 40};

	/// <summary>
	/// The order follows GunType; WEAPON_RES_NAMES must stay index-aligned with it.
	/// </summary>
	public static string[] WEAPON_NAMES = {
		"Tremor", "Striker", "Quake", "Cyclone", "Talon", "Typhoon", "Nova",
		"Sprite", "Spark", "Electra", "Thunder", "Tesla", "Lightning", "Inferno"
	};
	public static string[] WEAPON_RES_NAMES = {
		"EvoTremor", "EvoStriker", "EvoQuake", "EvoCyclone", "EvoTalon", "EvoTyphoon", "EvoNova",
		"TalosSprite", "TalosSpark", "TalosElectra", "TalosThunder", "TalosTesla", "TalosLightning", "TalosInferno"
	};

	public static string[] MERCENARY_NAMES = {"Hawk", "Viper", "Titan"};

	// daily tasks: 4 tiers of kills (cash reward) and of finished missions (gold reward)
	public static int[] DAILYTASK_ENEMY_GET = {500, 1000, 2000, 4000};
	/// <summary>
	/// Tier i pays DAILYTASK_ENEMY_GET[i] for DAILYTASK_ENEMY_REQUIRE[i] kills; the mission arrays
	/// pair the same way.
	/// </summary>
	public static int[] DAILYTASK_ENEMY_REQUIRE = {20, 50, 100, 200};
	public static int[] DAILYTASK_MISSION_GET = {2, 3, 5, 8};
	public static int[] DAILYTASK_MISSION_REQUIRE = {1, 3, 5, 8};
	public static int DAILYTASK_VIDEO_GET = 2;
	public static int DAILYTASK_OFFERWALL_GET = 5;

	static Constants() {
		LoadSelections();
	}

	public static void LoadSelections() {
		SHOP_CHECKED_TYPE = PlayerPrefs.GetInt("SHOP_CHECKED_TYPE", 0);
		SHOP_CHECKED_INDEX = Profile.GetInts("SHOP_CHECKED_INDEX", new int[3]);
		SHOP_ITEM_CHECKED_INDEX = PlayerPrefs.GetInt("SHOP_ITEM_CHECKED_INDEX", 0);
		WEAPONMENU_SELECTED = Profile.GetInts("WEAPONMENU_SELECTED", new int[1]);
		MORE_CHECKED_TAB = PlayerPrefs.GetInt("MORE_CHECKED_TAB", 0);
	}

	// armor points of an armor level
	public static int ArmorBlood(int armorLevel) {
		// Level 0 gives 100 and level 4 gives 200.
		return 100 + 25 * armorLevel;
	}
}
