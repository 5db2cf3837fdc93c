/*
 * First purchase offer; OK presets the shop to a gold item on the bank page before hiding.
 */
using UnityEngine;

public class FirstPurchaseMenu : PanelMenu {
	
	public void OKClick() {
		Menu.SetTouchable(false);
		Constants.SHOP_CHECKED_TYPE = 2;
		Constants.SHOP_CHECKED_INDEX[2] = 1;
		Constants.SHOP_ITEM_CHECKED_INDEX = (int)ShopItemType.GOLD4;
		Hide();
	}
	
	public void CancelClick() {
		Menu.SetTouchable(false);
		Hide();
	}
}
