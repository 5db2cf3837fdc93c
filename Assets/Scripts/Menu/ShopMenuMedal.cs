/*
 * Draws one medal slot from the profile counts and marks it when it is the checked shop item.
 */
using UnityEngine;

public class ShopMenuMedal : MonoBehaviour {
	public int index;
	public UILabel labelNum;
	public GameObject objLock;
	public GameObject corners;
	
	public void Refresh() {
		bool isLocked = Profile.additional_locked[index];
		int num = Profile.additional_count[index];
		objLock.SetActive(isLocked);
		labelNum.gameObject.SetActive(!isLocked);
		// Slots 0 to 2 show O once owned instead of a count.
		labelNum.text = (index <= 2 && num > 0) ? "O" : num.ToString();
		corners.SetActive(index == Constants.SHOP_ITEM_CHECKED_INDEX);
	}
}
