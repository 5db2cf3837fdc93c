/*
 * Draws the achievement tab from live profile data and remembers how many goals were met when it
 * was last shown. Progress yields one value per goal, AchievedCount counts the values at or above
 * their goal, and Refresh stores that count so isNewAchieved is true only once more goals are met
 * than at the last visit.
 */
using UnityEngine;

public class MoreMenuAchieve : MoreMenuTab {
	private static string SEEN_KEY = "achieve_seen";
	private static string[] names = {"collector: own 3 guns", "arsenal: own 7 guns", "armory: own all 14 guns",
		"commander: hire a mercenary", "iron skin: armor level 3", "gunsmith: a gun at max level", "strategist: open 5 medal boxes"};
	/// <summary>
	/// Parallel to names and to the array Progress returns, so all three must keep the same order
	/// and length.
	/// </summary>
	private static int[] goals = {3, 7, 14, 1, 3, 1, 5};
	
	public UILabel listLabel;
	
	public static bool isNewAchieved() {
		return AchievedCount(Progress()) > PlayerPrefs.GetInt(SEEN_KEY, 0);
	}
	
	protected override void Refresh() {
		int[] progress = Progress();
		string text = string.Empty;
		for(int i=0; i<names.Length; i++) {
			bool done = progress[i] >= goals[i];
			// The shown value is capped, so 9 owned guns against a goal of 7 reads 7/7.
			text += (done ? "[ffd700]" : "[808080]") + names[i] + "  " + System.Math.Min(progress[i], goals[i]) + "/" + goals[i] + "[-]\n";
		}
		listLabel.text = text;
		PlayerPrefs.SetInt(SEEN_KEY, AchievedCount(progress));
	}
	
	private static int[] Progress() {
		int guns = 0;
		int maxed = 0;
		for(int i=0; i<GunData.gunLevel.Length; i++) {
			if(GunData.IsGunUnlocked(i)) guns++;
			if(GunData.IsGunUnlocked(i) && GunData.GetGunLevel(i) >= GunData.gunMaxLevel(i)) maxed++;
		}
		int mercenaries = 0;
		for(int i=0; i<Profile.mercenary_level.Length; i++) {
			if(Profile.mercenary_level[i] > 0) mercenaries++;
		}
		return new int[] {guns, guns, guns, mercenaries, Profile.armorLevel, maxed, Profile.additional_box_count};
	}
	
	private static int AchievedCount(int[] progress) {
		int count = 0;
		for(int i=0; i<goals.Length; i++) {
			if(progress[i] >= goals[i]) count++;
		}
		return count;
	}
}
