/*
 * Button handlers for the mercenary panel: back returns to the start menu, and buy opens the
 * matching confirmation box for the mercenary currently picked.
 */
using UnityEngine;

public class MercenaryMenuController : MonoBehaviour {
	
	public void BackClick() {
		AudioManager.INSTANCE.Play("back");
		Menu.SetTouchable(false);
		Menu.targetMenu = MenuIndex.START;
		Menu.INSTANCE.mercenaryMenu.Hide();
	}
	
	public void BuyClick() {
		int index = Constants.MERCENARY_CHECKED_INDEX;
		int level = Profile.mercenary_level[index];
		CMercenaryProperty next = BaseGameData.INSTANCE().mercenary.property(index, level + 1);
		// The wallet checked depends on the next level's cost type: cash for TYPE_CASH, gold for
		// any other type.
		int money = next.costType == MessageBox.TYPE_CASH ? Profile.cash : Profile.gold;
		
		if(next.cost > money) {
			MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY, next.costType, next.cost, index);
		}else if(level <= 0) {
			MessageBox.INSTANCE.Show(MessageBox.TAG_BUY_MERCENARY, next.costType, next.cost, index);
		}else {
			MessageBox.INSTANCE.Show(MessageBox.TAG_UPGRADE_MERCENARY, next.costType, next.cost, index);
		}
	}
}
