/*
 * A static player save backed by PlayerPrefs. The static constructor loads every field, with
 * first-run defaults, the first time Profile is used. Other code then reads and changes the fields
 * directly, and a change is saved only when the matching Update... method writes its group back.
 * Arrays are stored through GetInts and SetInts, and booleans are stored as 0 or 1. Load also
 * calls Constants.LoadSelections, and the Update...Menu methods write those menu selections back.
 */
using System;
using UnityEngine;

public static class Profile {
	/// <summary>
	/// These counts set the lengths of the per-item arrays built on a first run. A stored array is
	/// read into an array of that length.
	/// </summary>
	public const int ADDITION_COUNT = 8;
	public const int GUN_COUNT = 14;
	public const int MERCENARY_COUNT = 3;
	public const int HELP_COUNT = 16;

	// money
	public static int cash;
	public static int gold;
	/// <summary>
	/// PurchuseBig20 sets this once and saves it, so the first-purchase reward box appears at most
	/// once per save.
	/// </summary>
	public static bool firstPurchasedRewarded;

	// addition
	public static int grenadeNum;
	public static int bloodboxNum;
	public static int[] additional_count;
	public static bool[] additional_locked;
	/// <summary>
	/// Holds one item index per equip box, or a negative value for an empty box. Only the first
	/// additional_box_count boxes are searched by additional_toEquip_index.
	/// </summary>
	public static int[] additional_equiped;
	public static int additional_box_count;

	// weapon
	public static int primitive_weapon;
	/// <summary>
	/// Each weapon slot holds a gun index or a negative value for empty. A first run starts with
	/// gun 0 as primary and an empty secondary.
	/// </summary>
	public static int secondary_weapon;
	public static int can_equip_num;
	public static int[] gunLevel;
	public static int[] gunBullets;

	// mercenary
	public static bool[] mercenary_isLocked;
	public static int[] mercenary_level;

	// armor
	public static int armorLevel;
	public static int armorBlood;
	public static bool isArmorLocked;

	// settings
	public static bool musicEnable;
	public static bool soundEnable;
	public static bool notificationEnable;

	// tutorial and help
	public static bool isTutorial;
	public static int turorialIndex;
	public static bool[] helpShown;

	// exp / day
	public static int currentDay;

	// slot
	public static int todayFreeSpin1;
	public static int todayFreeSpin2;

	// daily task
	public static int todayEnemyKill;
	public static int todayMissionFinished;
	public static int todayEnemyDailyTaskIndex;
	public static int todayMissionDailyTaskIndex;
	public static bool todayVideoDailyTaskWatched;
	public static bool todayOfferwallDailyTaskFinished;

	/// <summary>
	/// Backing field for GiftIndex; it is -1 on a first run.
	/// </summary>
	private static int giftIndex;

	/// <summary>
	/// Runs once, before the first use of any Profile member, so nothing needs to call Load at
	/// startup.
	/// </summary>
	static Profile() {
		Load();
	}

	public static void Load() {
		// Each value falls back to its default when its key is missing. The starting wallet is
		// 1000 cash and 5 gold.
		cash = PlayerPrefs.GetInt("cash", 1000);
		gold = PlayerPrefs.GetInt("gold", 5);
		firstPurchasedRewarded = GetBool("firstPurchasedRewarded", false);
		giftIndex = PlayerPrefs.GetInt("giftIndex", -1);

		grenadeNum = PlayerPrefs.GetInt("grenadeNum", 2);
		bloodboxNum = PlayerPrefs.GetInt("bloodboxNum", 2);
		// additional_count starts with one zero per item. In additional_locked, the first three
		// items start unlocked and the other five start locked.
		additional_count = GetInts("additional_count", new int[ADDITION_COUNT]);
		additional_locked = GetBools("additional_locked", new bool[] {false, false, false, true, true, true, true, true});
		// Five equip boxes start empty, and additional_box_count makes the first two usable.
		additional_equiped = GetInts("additional_equiped", new int[] {-1, -1, -1, -1, -1});
		additional_box_count = PlayerPrefs.GetInt("additional_box_count", 2);

		primitive_weapon = PlayerPrefs.GetInt("primitive_weapon", 0);
		secondary_weapon = PlayerPrefs.GetInt("secondary_weapon", -1);
		can_equip_num = PlayerPrefs.GetInt("can_equip_num", 2);
		int[] levels = new int[GUN_COUNT];
		// Gun 0 starts at level 1 with 90 bullets, and every other gun starts at level 0 with 0
		// bullets.
		levels[0] = 1;
		gunLevel = GetInts("gunLevel", levels);
		int[] bullets = new int[GUN_COUNT];
		bullets[0] = 90;
		gunBullets = GetInts("gunBullets", bullets);

		// The first two mercenaries start unlocked and the third locked. All start at level 0,
		// which the mercenary menu shows as not hired.
		mercenary_isLocked = GetBools("mercenary_isLocked", new bool[] {false, false, true});
		mercenary_level = GetInts("mercenary_level", new int[MERCENARY_COUNT]);

		armorLevel = PlayerPrefs.GetInt("armorLevel", 0);
		// Armor starts locked at level 0 with the full durability for that level.
		armorBlood = PlayerPrefs.GetInt("armorBlood", Constants.ArmorBlood(0));
		isArmorLocked = GetBool("isArmorLocked", true);

		musicEnable = GetBool("musicEnable", true);
		soundEnable = GetBool("soundEnable", true);
		notificationEnable = GetBool("notificationEnable", true);

		isTutorial = GetBool("isTutorial", true);
		turorialIndex = PlayerPrefs.GetInt("turorialIndex", 0);
		helpShown = GetBools("helpShown", new bool[HELP_COUNT]);

		currentDay = PlayerPrefs.GetInt("currentDay", 1);

		todayFreeSpin1 = PlayerPrefs.GetInt("todayFreeSpin1", 1);
		todayFreeSpin2 = PlayerPrefs.GetInt("todayFreeSpin2", 1);

		todayEnemyKill = PlayerPrefs.GetInt("todayEnemyKill", 0);
		todayMissionFinished = PlayerPrefs.GetInt("todayMissionFinished", 0);
		todayEnemyDailyTaskIndex = PlayerPrefs.GetInt("todayEnemyDailyTaskIndex", 0);
		todayMissionDailyTaskIndex = PlayerPrefs.GetInt("todayMissionDailyTaskIndex", 0);
		todayVideoDailyTaskWatched = GetBool("todayVideoDailyTaskWatched", false);
		todayOfferwallDailyTaskFinished = GetBool("todayOfferwallDailyTaskFinished", false);

		// The menu selections saved by UpdateShopMenu, UpdateWeaponMenu and UpdateMoreMenu are
		// loaded here too.
		Constants.LoadSelections();
	}

	public static void UpdateCash(int delta) {
		// The delta is signed, so -20 spends 20. The new total is saved at once, and no minimum is
		// applied.
		cash += delta;
		PlayerPrefs.SetInt("cash", cash);
	}

	public static void UpdateGold(int delta) {
		gold += delta;
		PlayerPrefs.SetInt("gold", gold);
	}

	public static int GiftIndex {
		get { return giftIndex; }
		set {
			giftIndex = value;
			// Setting the value saves it immediately.
			PlayerPrefs.SetInt("giftIndex", value);
		}
	}

	public static void PurchuseBig20() {
		// This guard makes the reward one-time, and the flag is saved before the box is shown.
		if (firstPurchasedRewarded) {
			return;
		}
		firstPurchasedRewarded = true;
		SetBool("firstPurchasedRewarded", true);
		MessageBox.INSTANCE.Show(MessageBox.TAG_FIRST_PURCHASE, 0, 0, 0);
	}

	/// <summary>
	/// Saves the whole addition group, grenade and blood-box counts included.
	/// </summary>
	public static void UpdateAddition() {
		PlayerPrefs.SetInt("grenadeNum", grenadeNum);
		PlayerPrefs.SetInt("bloodboxNum", bloodboxNum);
		SetInts("additional_count", additional_count);
		SetBools("additional_locked", additional_locked);
		SetInts("additional_equiped", additional_equiped);
		PlayerPrefs.SetInt("additional_box_count", additional_box_count);
	}

	public static bool[] additional_isEquiped {
		// Turns additional_equiped into per-item flags: boxes {2, -1, 5, -1, -1} give true at
		// items 2 and 5 of the 8, and empty boxes are skipped.
		get {
			bool[] equiped = new bool[ADDITION_COUNT];
			for (int i = 0; i < additional_equiped.Length; i++) {
				if (additional_equiped[i] >= 0) {
					equiped[additional_equiped[i]] = true;
				}
			}
			return equiped;
		}
	}

	public static int additional_toEquip_index {
		get {
			// Returns the first empty box among the usable ones, or -1 when they are all full.
			// With 2 usable boxes and {3, -1, -1, -1, -1} it returns 1.
			for (int i = 0; i < additional_box_count && i < additional_equiped.Length; i++) {
				if (additional_equiped[i] < 0) {
					return i;
				}
			}
			return -1;
		}
	}

	public static void UpdateWeapon() {
		PlayerPrefs.SetInt("primitive_weapon", primitive_weapon);
		PlayerPrefs.SetInt("secondary_weapon", secondary_weapon);
		PlayerPrefs.SetInt("can_equip_num", can_equip_num);
		SetInts("gunLevel", gunLevel);
		SetInts("gunBullets", gunBullets);
	}

	public static bool isGunEquiped(int gunIndex) {
		// A negative index never counts as equipped, even though empty slots also hold negative
		// values.
		return gunIndex >= 0 && (gunIndex == primitive_weapon || gunIndex == secondary_weapon);
	}

	// with the second slot bought the equip button stays on: a full pair opens the weapon change box
	public static bool canEquip {
		get {
			// With one slot that already holds a gun, 1 < 1 fails and canEquip is false; with one
			// slot and no gun it is true.
			int equiped = (primitive_weapon >= 0 ? 1 : 0) + (secondary_weapon >= 0 ? 1 : 0);
			return can_equip_num > 1 || equiped < can_equip_num;
		}
	}

	public static void UpdateMercenary() {
		SetBools("mercenary_isLocked", mercenary_isLocked);
		SetInts("mercenary_level", mercenary_level);
	}

	public static void UpdateArmor() {
		PlayerPrefs.SetInt("armorLevel", armorLevel);
		PlayerPrefs.SetInt("armorBlood", armorBlood);
		SetBool("isArmorLocked", isArmorLocked);
	}

	public static void UpdateSettings() {
		SetBool("musicEnable", musicEnable);
		SetBool("soundEnable", soundEnable);
		SetBool("notificationEnable", notificationEnable);
	}

	public static void UpdateTutorial() {
		SetBool("isTutorial", isTutorial);
		PlayerPrefs.SetInt("turorialIndex", turorialIndex);
		SetBools("helpShown", helpShown);
	}

	public static void UpdateExp() {
		PlayerPrefs.SetInt("currentDay", currentDay);
	}

	public static void UpdateSlot() {
		PlayerPrefs.SetInt("todayFreeSpin1", todayFreeSpin1);
		PlayerPrefs.SetInt("todayFreeSpin2", todayFreeSpin2);
	}

	public static void UpdateDailyTask() {
		PlayerPrefs.SetInt("todayEnemyKill", todayEnemyKill);
		PlayerPrefs.SetInt("todayMissionFinished", todayMissionFinished);
		PlayerPrefs.SetInt("todayEnemyDailyTaskIndex", todayEnemyDailyTaskIndex);
		PlayerPrefs.SetInt("todayMissionDailyTaskIndex", todayMissionDailyTaskIndex);
		SetBool("todayVideoDailyTaskWatched", todayVideoDailyTaskWatched);
		SetBool("todayOfferwallDailyTaskFinished", todayOfferwallDailyTaskFinished);
	}

	public static void UpdateShopMenu() {
		PlayerPrefs.SetInt("SHOP_CHECKED_TYPE", Constants.SHOP_CHECKED_TYPE);
		SetInts("SHOP_CHECKED_INDEX", Constants.SHOP_CHECKED_INDEX);
		PlayerPrefs.SetInt("SHOP_ITEM_CHECKED_INDEX", Constants.SHOP_ITEM_CHECKED_INDEX);
	}

	public static void UpdateWeaponMenu() {
		SetInts("WEAPONMENU_SELECTED", Constants.WEAPONMENU_SELECTED);
	}

	public static void UpdateMoreMenu() {
		PlayerPrefs.SetInt("MORE_CHECKED_TAB", Constants.MORE_CHECKED_TAB);
	}

	static bool GetBool(string key, bool defaultValue) {
		// Any stored non-zero value reads back as true.
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
	}

	static void SetBool(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	// arrays are stored as comma separated values; a stored array shorter than the default keeps the default's tail
	public static int[] GetInts(string key, int[] defaults) {
		// The defaults array is filled in place and returned, so each call needs a new one. Stored
		// values beyond its length are dropped, so "4,5,6" read into a two-element default gives
		// {4,5}. A part that is not an integer makes int.Parse throw.
		string text = PlayerPrefs.GetString(key);
		// A missing key gives an empty string, and the defaults are then returned unchanged.
		if (!string.IsNullOrEmpty(text)) {
			string[] parts = text.Split(',');
			for (int i = 0; i < parts.Length && i < defaults.Length; i++) {
				defaults[i] = int.Parse(parts[i]);
			}
		}
		return defaults;
	}

	static void SetInts(string key, int[] values) {
		// {1,0,3} is written as "1,0,3". An empty array writes an empty string, which reads back
		// as the defaults.
		PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(values, v => v.ToString())));
	}

	static bool[] GetBools(string key, bool[] defaults) {
		// This goes through the int form, so a stored bool array looks like "1,0,0".
		int[] values = GetInts(key, Array.ConvertAll(defaults, b => b ? 1 : 0));
		return Array.ConvertAll(values, v => v != 0);
	}

	static void SetBools(string key, bool[] values) {
		SetInts(key, Array.ConvertAll(values, b => b ? 1 : 0));
	}
}
