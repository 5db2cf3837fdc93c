/*
 * A shop slot in the in-game grenade and blood menu. It reacts only while the state is
 * BuyGrenadeBlood: a click stores its index in the static savedBuyIndex, then opens either a
 * not-enough-gold box or a buy confirmation priced from SHOP_ITEM_COST.
 */
using UnityEngine;

public class InGameBuyGrenadeBloodClick : MonoBehaviour {

	public static int savedBuyIndex;

	public int index;

	void OnClick() {
		if (InGameRoot.state != InGameState.BuyGrenadeBlood) {
			return;
		}
		savedBuyIndex = index;
		int cost = Constants.SHOP_ITEM_COST[index];
		if (Profile.gold < cost) {
			MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY_IN_GRENADE_MENU, MessageBox.TYPE_GOLD, cost, index);
		} else {
			MessageBox.INSTANCE.Show(MessageBox.TAG_BUY_ITEM_INGAME, MessageBox.TYPE_GOLD, cost, index);
		}
	}
}
