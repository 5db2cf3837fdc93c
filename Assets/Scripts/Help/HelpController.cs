/*
 * Keeps a static registry of help bubbles and shows or hides them by type. Register drops
 * destroyed entries before adding. Find, Hide and Show only use items whose index is negative,
 * which skips tutorial steps. ShowWeaponHelp hides every weapon hint, then shows the first unseen
 * one that fits the selected gun's state and whose target is ready.
 */
using System.Collections.Generic;
using UnityEngine;

public static class HelpController {
	private static List<HelpItem> items = new List<HelpItem>();
	private static HelpType[] weaponHelps = {HelpType.WeaponInfo, HelpType.WeaponBuy, HelpType.WeaponUpgrade,
		HelpType.WeaponEquip, HelpType.WeaponAmmo, HelpType.WeaponBack};
	
	public static void Register(HelpItem item) {
		// Destroyed Unity objects compare equal to null, so this prunes bubbles that no longer
		// exist.
		items.RemoveAll(i => i == null);
		items.Add(item);
	}
	
	public static void Show(HelpType type) {
		HelpItem item = Find(type);
		if(item != null) item.Show(false);
	}
	
	public static void Hide() {
		for(int i=0; i<items.Count; i++) {
			if(items[i] != null && items[i].index < 0) items[i].Hide();
		}
	}
	
	public static void Hide(HelpType type) {
		HelpItem item = Find(type);
		if(item != null) item.Hide();
	}
	
	public static void SetShown(HelpType type) {
		if(!Profile.helpShown[(int)type]) {
			Profile.helpShown[(int)type] = true;
			Profile.UpdateTutorial();
		}
	}
	
	public static void ShowWeaponHelp() {
		for(int i=0; i<weaponHelps.Length; i++) {
			Hide(weaponHelps[i]);
		}
		if(Profile.isTutorial) return;
		
		int level = GunData.GetGunLevel(Constants.WEAPONMENU_SELECTED[0]);
		for(int i=0; i<weaponHelps.Length; i++) {
			HelpType type = weaponHelps[i];
			if(Profile.helpShown[(int)type]) continue;
			// The buy hint shows only for a gun not yet bought, and the upgrade hint only once it
			// is bought.
			if((type == HelpType.WeaponBuy && level > 0) || (type == HelpType.WeaponUpgrade && level <= 0)) continue;
			HelpItem item = Find(type);
			if(item != null && IsTargetReady(item.target)) {
				item.Show(false);
				return;
			}
		}
	}
	
	private static bool IsTargetReady(GameObject target) {
		if(target == null) return true;
		UISimpleButton button = target.GetComponent<UISimpleButton>();
		return target.activeInHierarchy && (button == null || button.isEnabled);
	}
	
	private static HelpItem Find(HelpType type) {
		for(int i=0; i<items.Count; i++) {
			if(items[i] != null && items[i].index < 0 && items[i].helpType == type) return items[i];
		}
		return null;
	}
}
