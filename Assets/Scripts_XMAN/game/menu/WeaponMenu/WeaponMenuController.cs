/*
 * Handles the back and buy buttons of the weapon menu. Back chooses the menu to return to and
 * starts hiding the weapon menu. Buy opens one of three message boxes for the selected gun, based
 * on its cost and level.
 */
using UnityEngine;

public class WeaponMenuController : MonoBehaviour {

	public void BackClick()
	{
		AudioManager.INSTANCE.Play("back");
		// Touch is turned off before the hide begins.
		Menu.SetTouchable(false);
		if (Constants.WEAPONMENU_FROM_READY)
		{
			Menu.targetMenu = MenuIndex.READY;
			// The flag is cleared, so the next back press returns to START unless the flag is set
			// again.
			Constants.WEAPONMENU_FROM_READY = false;
		}
		else
		{
			Menu.targetMenu = MenuIndex.START;
		}
		
		Menu.INSTANCE.weaponMenu.Hide();
		
		HelpController.SetShown(HelpType.WeaponBack);
		HelpController.Hide(HelpType.WeaponBack);
	}
	
	public void BuyClick()
	{
		int gunIndex = Constants.WEAPONMENU_SELECTED[0];
		int level = GunData.gunLevel[gunIndex];
		int cost = GunData.gunUpgradeCost(gunIndex, level);
	    
	    // The cash check comes first. A gun at level 0 that costs more than the player has shows
	    // the not-enough-money box, not the buy box.
	    if (cost > Profile.cash) {
	        MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY, 0, cost, gunIndex);
			HelpController.Hide();
	    }
        else if (level <= 0)
        {
            MessageBox.INSTANCE.Show(MessageBox.TAG_BUY_WEAPON, 0, cost, gunIndex);
			
			HelpController.SetShown(HelpType.WeaponBuy);
			HelpController.Hide(HelpType.WeaponBuy);
        }
        else
        {
            MessageBox.INSTANCE.Show(MessageBox.TAG_UPGRADE_WEAPON, 0, cost, gunIndex);
			
			HelpController.SetShown(HelpType.WeaponUpgrade);
			HelpController.Hide(HelpType.WeaponUpgrade);
        }
	}
}
