/*
 * Daily bonus panel that checks the current day's item when shown.
 */
using UnityEngine;

public class DailyBonusMenu : PanelMenu {
	public DailyBonusItem[] items;
	
	public override void Show() {
		base.Show();
		// Day 1 checks item 0, and any day past the item count checks the last item.
		int day = Mathf.Clamp(Profile.currentDay - 1, 0, items.Length - 1);
		for(int i=0; i<items.Length; i++) {
			if(i == day) {
				items[i].SetCheck();
			}else {
				items[i].ReleaseCheck();
			}
		}
	}
}
