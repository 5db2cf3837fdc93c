/*
 * Back button that blocks touch, targets the start menu, then hides the more menu.
 */
using UnityEngine;

public class MoreMenuController : MonoBehaviour {
	
	public void BackClick() {
		AudioManager.INSTANCE.Play("back");
		Menu.SetTouchable(false);
		Menu.targetMenu = MenuIndex.START;
		Menu.INSTANCE.moreMenu.Hide();
	}
}
