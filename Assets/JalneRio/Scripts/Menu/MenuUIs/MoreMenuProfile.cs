/*
 * Shows a text summary of the player's profile each time the tab refreshes.
 */
using UnityEngine;

public class MoreMenuProfile : MoreMenuTab {
	public UILabel infoLabel;
	
	protected override void Refresh() {
		int guns = 0;
		for(int i=0; i<GunData.gunLevel.Length; i++) {
			if(GunData.IsGunUnlocked(i)) guns++;
		}
		int mercenaries = 0;
		for(int i=0; i<Profile.mercenary_level.Length; i++) {
			if(Profile.mercenary_level[i] > 0) mercenaries++;
		}
		// Totals the medal counts over every addition slot for the medals line.
		int additions = 0;
		for(int i=0; i<Profile.additional_count.Length; i++) {
			additions += Profile.additional_count[i];
		}
		// Guns and mercenaries read as owned/total, where total is the length of the array.
		infoLabel.text = "cash: " + Profile.cash + "C\ngold: " + Profile.gold + "G"
			+ "\nguns: " + guns + "/" + GunData.gunLevel.Length
			+ "\nmercenaries: " + mercenaries + "/" + Profile.mercenary_level.Length
			+ "\narmor: LV." + Profile.armorLevel
			+ "\nmedals: " + additions + "  boxes: " + Profile.additional_box_count
			+ "\ngrenades: " + Profile.grenadeNum + "  blood boxes: " + Profile.bloodboxNum;
	}
}
