/*
 * A pre-battle panel that refreshes its info, medal and armor sub-views on Show and shows or hides
 * each lightning effect together with the panel. The ...End methods run after a purchase
 * completes, and each redraws only the sub-views that purchase touched.
 */
using UnityEngine;

public class ReadyMenu : PanelMenu {
	public ReadyMenuInfo info;
	public ReadyMenuMedals medals;
	public ReadyMenuArmor armor;
	public ReadyMenuLightning[] lightnings;
	
	public override void Show() {
		base.Show();
		info.Refresh();
		medals.Refresh();
		medals.Show();
		armor.Refresh();
		for(int i=0; i<lightnings.Length; i++) {
			lightnings[i].Show();
		}
	}
	
	public override void Hide() {
		base.Hide();
		for(int i=0; i<lightnings.Length; i++) {
			lightnings[i].Hide();
		}
	}
	
	public void RepairArmorEnd() {
		armor.Refresh();
	}
	
	public void UpgradeArmorEnd() {
		armor.Refresh();
		AudioManager.INSTANCE.Play("gun_upgrade");
	}
	
	public void BuyItemEnd(bool grenadeChanged, bool bloodboxChanged) {
		if(grenadeChanged) {
			info.UpdateGrenade();
		}
		if(bloodboxChanged) {
			info.UpdateBloodBox();
		}
	}
	
	public void BuyExtraEnd() {
		medals.Refresh();
	}
	
	public void BuyExtraBoxEnd() {
		info.Refresh();
		medals.Refresh();
	}
	
	public void ChangeWeapon() {
		// This uses the same exit steps as the other menus: touch is turned off, the target menu
		// is set to the primary weapon menu, then Hide runs. The flag records that the weapon menu
		// was opened from here.
		Constants.WEAPONMENU_FROM_READY = true;
		Menu.SetTouchable(false);
		Menu.targetMenu = MenuIndex.PRIMITIVE_WEAPON;
		Hide();
	}
}
