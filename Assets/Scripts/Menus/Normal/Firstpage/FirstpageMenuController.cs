/*
 * Start page buttons. Each one sets the target menu and hides the start page with touch blocked,
 * so Menu shows the target when the hide ends. Accept also marks its hint as seen.
 */
using UnityEngine;

public class FirstpageMenuController : MonoBehaviour {
	
	public void ShopClick() {
		Go(MenuIndex.SHOP);
	}
	
	public void WeaponClick() {
		Go(MenuIndex.PRIMITIVE_WEAPON);
	}
	
	public void MercenaryClick() {
		Go(MenuIndex.MERCENARY);
	}
	
	public void MoreClick() {
		Go(MenuIndex.MORE);
	}
	
	public void DailyTaskClick() {
		Go(MenuIndex.DAILYTASK);
	}
	
	public void AcceptClick() {
		HelpController.SetShown(HelpType.FPMissionAccept);
		HelpController.Hide(HelpType.FPMissionAccept);
		Go(MenuIndex.READY);
	}
	
	private void Go(int index) {
		Menu.SetTouchable(false);
		Menu.targetMenu = index;
		Menu.INSTANCE.firstpageMenu.Hide();
	}
}
