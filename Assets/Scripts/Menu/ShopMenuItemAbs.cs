/*
 * Base for shop tiles: holds the tile's type and click delegates, and darkens its background while
 * it is pressed.
 */
using UnityEngine;

public abstract class ShopMenuItemAbs : MonoBehaviour {
	public UISprite bg;
	
	private static float bgUpAlpha = 0.12f;
	private static float bgDownAlpha = 0.3f;
	
	public ShopItemType type;
	
	public ShopMenuItemClickDelegate clickDelegate;
	public ShopMenuItemClickDelegate doubleClickDelegate;
	
	public abstract void SetCheck();
	
	public abstract void ReleaseCheck();
	
	public abstract void SetCheckWithoutDelegate();
	
	public virtual void Refresh() {
	}
	
	public void OnPress(bool isDown) {
		if(isDown) {
			// Pressing raises the background alpha from 0.12 to 0.3, and releasing restores it.
			bg.alpha = bgDownAlpha;
		}else {
			bg.alpha = bgUpAlpha;
		}
	}
	
	public delegate void ShopMenuItemClickDelegate(ShopMenuItemAbs item);
}
