/*
 * Handles the shop's back, gift and buy buttons; the buy price and the message shown depend on the
 * index range of the selected tile.
 */
using UnityEngine;

public class ShopMenuController : MonoBehaviour {
	
	public void BackClick() {
		AudioManager.INSTANCE.Play("back");
		Menu.SetTouchable(false);
		Menu.targetMenu = Menu.preMenu;
		Menu.INSTANCE.shopMenu.Hide();
	}
	
	public void BuyClick() {
		int itemToBuy = Constants.SHOP_ITEM_CHECKED_INDEX;
		ShopItemType item = (ShopItemType)itemToBuy;
		
		// Tiles 0–2 can be owned at most once, so nothing happens if their count is above zero.
		// moneyTpye is fixed at 1, so only gold is compared.
		if(itemToBuy < 3) {
			if(Profile.additional_count[itemToBuy] > 0) {
				return;
			}
			
			int moneyTpye = 1;
			int cost = Constants.ADDITION_COST[itemToBuy];
			if((moneyTpye == 0 && Profile.cash < cost) || (moneyTpye == 1 && Profile.gold < cost)) {
				MessageBox.INSTANCE.Show(-1,moneyTpye,cost,itemToBuy);
				return;
			}else {
				MessageBox.INSTANCE.Show(4,moneyTpye,cost,itemToBuy);
			}
		}else if(itemToBuy < 8) {
			if(Profile.additional_locked[itemToBuy]) {
				MessageBox.INSTANCE.Show(128,0,0,itemToBuy);
				return;
			}
			
			int moneyTpye = 1;
			// Tiles 3–7 cost twice ADDITION_COST, so 100 becomes 200, which matches the label
			// ShopMenuInfo shows.
			int cost = Constants.ADDITION_COST[itemToBuy] * 2;
			if((moneyTpye == 0 && Profile.cash < cost) || (moneyTpye == 1 && Profile.gold < cost)) {
				MessageBox.INSTANCE.Show(-1,moneyTpye,cost,itemToBuy);
				return;
			}else {
				MessageBox.INSTANCE.Show(4,moneyTpye,cost,itemToBuy);
			}
		}else if(itemToBuy < 14) {
			itemToBuy -= 8;
			
			int moneyTpye = 1;
			int cost = Constants.SHOP_ITEM_COST[itemToBuy];
			if((moneyTpye == 0 && Profile.cash < cost) || (moneyTpye == 1 && Profile.gold < cost)) {
				MessageBox.INSTANCE.Show(-1,moneyTpye,cost,itemToBuy);
				return;
			}else {
				MessageBox.INSTANCE.Show(5,moneyTpye,cost,itemToBuy);
			}
		}else {
			// Bank tiles (14 and up) take no action here; they pay through their own OnClick.
			itemToBuy -= 14;
		}
	}
	
	public void GiftClick() {
		GiftController.INSTANCE.Show();
	}
}
