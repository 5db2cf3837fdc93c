/*
 * Shop cell that checks itself on the first click and fires the double click delegate when clicked
 * while already checked.
 */
using UnityEngine;

public class ShopMenuItem : ShopMenuItemAbs {
	public GameObject corners;
	public GameObject lockObj;
	public GameObject ownedObj;
	public UILabel costLabel;
	
	private bool isChecked = false;
	
	public void OnClick() {
		SetCheck();
		AudioManager.INSTANCE.Play("select");
	}
	
	public override void SetCheck() {
		if(!isChecked) {
			SetCheckWithoutDelegate();
			if(clickDelegate != null) {
				clickDelegate(this);
			}
		}else {
			if(doubleClickDelegate != null) {
				doubleClickDelegate(this);
			}
		}
	}
	
	public override void SetCheckWithoutDelegate() {
		isChecked = true;
		corners.SetActive(true);
	}
	
	public override void ReleaseCheck() {
		isChecked = false;
		corners.SetActive(false);
	}
	
	public override void Refresh() {
		int index = (int)type;
		// Types below 8 are additions and show their lock, an owned mark for the three one-time
		// ones, and their cost. The rest are gold items priced from SHOP_ITEM_COST at type minus
		// 8.
		if(index < 8) {
			lockObj.SetActive(Profile.additional_locked[index]);
			ownedObj.SetActive(index < 3 && Profile.additional_count[index] > 0);
			// Per-item additions show double ADDITION_COST, so a cost of 3 is shown as 6 G.
			costLabel.text = (index < 3 ? Constants.ADDITION_COST[index] : Constants.ADDITION_COST[index] * 2) + " G";
		}else {
			lockObj.SetActive(false);
			ownedObj.SetActive(false);
			costLabel.text = Constants.SHOP_ITEM_COST[index - 8] + " G";
		}
	}
}
