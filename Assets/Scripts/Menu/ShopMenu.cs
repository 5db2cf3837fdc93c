/*
 * Drives the shop screen: three tabs chosen by check boxes, each with pages of item controllers
 * reached by arrows, plus selectable item tiles and an info panel. Selection state lives in shared
 * Constants fields: SHOP_CHECKED_TYPE for the tab, SHOP_CHECKED_INDEX (one slot per tab) for the
 * page, and SHOP_ITEM_CHECKED_INDEX for the tile, and Profile.UpdateShopMenu is called after each
 * change. Tab and arrow clicks go through ShowItems, which swaps the page controller, resets the
 * arrows and refreshes the info panel. If the selected tile belongs to another page, it then
 * selects that page's first tile. Clicking a tile selects it through CheckItem and also sends
 * BuyClick to this GameObject.
 */
using UnityEngine;

public class ShopMenu : AbsMenu {
	public TweenUIPanel panelTweener;
	public ShopMenuButtons buttons;
	
	public UISimpleCheckBox itemCheckBox;
	public UISimpleCheckBox packageCheckBox;
	public UISimpleCheckBox bankCheckBox;
	
	public ShopMenuItemController[] itemControllers;
	public ShopMenuItemController[] packageControllers;
	public ShopMenuItemController[] bankControllers;
	
	public ShopMenuArrow leftArrow;
	public ShopMenuArrow rightArrow;
	
	public ShopMenuInfo info;
	
	/// <summary>
	/// Tiles indexed by their ShopItemType value, so items[n] is the tile whose type casts to n.
	/// </summary>
	private ShopMenuItemAbs[] items;
	
	/// <summary>
	/// Tile currently selected; CheckItem uses it to release the previous selection.
	/// </summary>
	private ShopMenuItemAbs currentItem;
	
	void Awake() {
		buttons.showEndDelegate += this.ButtonShowEnd;
		buttons.hideEndDelegate += this.ButtonHideEnd;
		
		itemCheckBox.checkDelegate += this.ItemCheck;
		packageCheckBox.checkDelegate += this.PackageCheck;
		bankCheckBox.checkDelegate += this.BankCheck;
		
		leftArrow.clickDelegate += this.LeftArrowClick;
		rightArrow.clickDelegate += this.RightArrowClick;
		
		// Passing true includes inactive children, so tiles that Refresh deactivated are still
		// collected. Each child's type must be a distinct value below the child count; otherwise
		// the assignment throws or leaves a null slot that the next loop dereferences.
		ShopMenuItemAbs[] _items = gameObject.GetComponentsInChildren<ShopMenuItemAbs>(true);
		items = new ShopMenuItemAbs[_items.Length];
		for(int i=0; i<_items.Length; i++) {
			items[(int)_items[i].type] = _items[i];
		}
		
		for(int i=0; i<items.Length; i++) {
			items[i].Refresh();
			items[i].ReleaseCheck();
			// Both handlers are chained on clickDelegate, so a first click selects the tile and
			// also starts the buy flow. A click on an already checked tile reaches only
			// RecheckItem, through doubleClickDelegate.
			items[i].clickDelegate += this.CheckItem;
			items[i].clickDelegate += this.RecheckItem;
			items[i].doubleClickDelegate += this.RecheckItem;
		}
	}
	
	public void RefreshAll() {
		for(int i=0; i<items.Length; i++) {
			items[i].Refresh();
		}
		info.RefreshInfo(Constants.SHOP_CHECKED_TYPE,Constants.SHOP_CHECKED_INDEX[Constants.SHOP_CHECKED_TYPE]);
	}
	
	public override void Show() {
		// On the first visit while no first-purchase reward has been given, the first-purchase
		// menu opens instead and the shop stays inactive. The flag is set first so that the next
		// Show goes through.
		if (!Constants.FIRSTPURCHASE_SHOWN && !Profile.firstPurchasedRewarded){
			Constants.FIRSTPURCHASE_SHOWN = true;
			Menu.INSTANCE.firstPurchaseMenu.Show();
			return;
		}
		gameObject.SetActive(true);
		
		ResetFactor();
		panelTweener.Play(true);
		buttons.Show();
		
		for(int i=0; i<items.Length; i++) {
			items[i].Refresh();
		}
		SetCheckedType(Constants.SHOP_CHECKED_TYPE);
		// The type is unchanged here, so this hides and then reshows the same controller, making
		// it slide in from the right.
		ShowItemsWithoutSound(Constants.SHOP_CHECKED_TYPE,Constants.SHOP_CHECKED_INDEX[Constants.SHOP_CHECKED_TYPE],true);
		
		// Restores the stored tile selection before isTabChecked tests whether it lies on the page
		// being shown.
		CheckItem(items[Constants.SHOP_ITEM_CHECKED_INDEX]);
		
		if(!isTabChecked()) {
			ResetCheckedItem();
		}
		
		info.Show();
		AudioManager.INSTANCE.Play("slide_inner", Vector3.zero, 1f, 0.8f);
		
	}
	
	public override void Hide() {
		panelTweener.Play(false);
		buttons.Hide();
		GetItemController(Constants.SHOP_CHECKED_TYPE,Constants.SHOP_CHECKED_INDEX[Constants.SHOP_CHECKED_TYPE]).Hide();
		
		info.Hide();
		
		AudioManager.INSTANCE.Play("slide_inner", Vector3.zero, 1f, 1f);
	}
	
	public void ResetFactor() {
		panelTweener.ResetFactor();
	}
	
	private void ButtonShowEnd() {
		if(showEndDelegate != null) {
			showEndDelegate();
		}
	}
	
	private void ButtonHideEnd() {
		if(hideEndDelegate != null) {
			hideEndDelegate();
		}
		// Deactivation waits until the buttons' hide tween has finished, and happens after the
		// listener has been notified.
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Switching tabs keeps that tab's last page, because each tab has its own slot in
	/// SHOP_CHECKED_INDEX.
	/// </summary>
	private void ItemCheck() {
		SetCheckedType(0);
		ShowItems(0,Constants.SHOP_CHECKED_INDEX[0],true);
	}
	
	private void PackageCheck() {
		SetCheckedType(1);
		ShowItems(1,Constants.SHOP_CHECKED_INDEX[1],true);
	}
	
	private void BankCheck() {
		SetCheckedType(2);
		ShowItems(2,Constants.SHOP_CHECKED_INDEX[2],true);
	}
	
	
	private void LeftArrowClick() {
		int type = Constants.SHOP_CHECKED_TYPE;
		int index = Constants.SHOP_CHECKED_INDEX[type];
		// With fromRight false, the old page leaves to the right and the new one enters from the
		// left. ResetArrow hides this arrow on page 0.
		ShowItems(type,index-1,false);
	}
	
	private void RightArrowClick() {
		int type = Constants.SHOP_CHECKED_TYPE;
		int index = Constants.SHOP_CHECKED_INDEX[type];
		ShowItems(type,index+1,true);
	}
	
	/// <summary>
	/// Swaps pages with plain Hide and Show. Unlike ShowItems, it plays no slide or sound, does not
	/// call Profile.UpdateShopMenu and does not correct the tile.
	/// </summary>
	private void SetItems(int type,int index) {
		int oldType = Constants.SHOP_CHECKED_TYPE;
		
		GetItemController(Constants.SHOP_CHECKED_TYPE,Constants.SHOP_CHECKED_INDEX[oldType]).Hide();
			
		Constants.SHOP_CHECKED_TYPE = type;
		Constants.SHOP_CHECKED_INDEX[type] = index;
		
		GetItemController(Constants.SHOP_CHECKED_TYPE,Constants.SHOP_CHECKED_INDEX[type]).Show();
				
		
		ResetArrow();
		info.RefreshInfo(type,index);
		info.ShowInfo(type,index);
	}
	
	public void ShowItems(int type,int index,bool fromRight) {
		
		AudioManager.INSTANCE.Play("slide_inner", Vector3.zero, 1f, 0.8f);
		
		// The old controller is looked up before the Constants fields are overwritten below.
		int oldType = Constants.SHOP_CHECKED_TYPE;
		if(fromRight) {
			GetItemController(Constants.SHOP_CHECKED_TYPE,Constants.SHOP_CHECKED_INDEX[oldType]).HideToLeft();
		}else {
			GetItemController(Constants.SHOP_CHECKED_TYPE,Constants.SHOP_CHECKED_INDEX[oldType]).HideToRight();
		}
		
		Constants.SHOP_CHECKED_TYPE = type;
		Constants.SHOP_CHECKED_INDEX[type] = index;
		
		Profile.UpdateShopMenu();
		
		if(fromRight) {
			GetItemController(Constants.SHOP_CHECKED_TYPE,Constants.SHOP_CHECKED_INDEX[type]).ShowFromRight();
		}else {
			GetItemController(Constants.SHOP_CHECKED_TYPE,Constants.SHOP_CHECKED_INDEX[type]).ShowFromLeft();
		}
		
		ResetArrow();
		info.RefreshInfo(type,index);
		info.ShowInfo(type,index);
		
		// If the selected tile belongs to another page, the first tile of the page now shown is
		// selected.
		if(!isTabChecked()) {
			ResetCheckedItem();
		}
	}
	
	/// <summary>
	/// Runs the same steps as ShowItems without the slide sound; Show calls it and plays its own
	/// sound afterwards.
	/// </summary>
	public void ShowItemsWithoutSound(int type,int index,bool fromRight) {
		
		int oldType = Constants.SHOP_CHECKED_TYPE;
		if(fromRight) {
			GetItemController(Constants.SHOP_CHECKED_TYPE,Constants.SHOP_CHECKED_INDEX[oldType]).HideToLeft();
		}else {
			GetItemController(Constants.SHOP_CHECKED_TYPE,Constants.SHOP_CHECKED_INDEX[oldType]).HideToRight();
		}
		
		Constants.SHOP_CHECKED_TYPE = type;
		Constants.SHOP_CHECKED_INDEX[type] = index;
		
		Profile.UpdateShopMenu();
		
		if(fromRight) {
			GetItemController(Constants.SHOP_CHECKED_TYPE,Constants.SHOP_CHECKED_INDEX[type]).ShowFromRight();
		}else {
			GetItemController(Constants.SHOP_CHECKED_TYPE,Constants.SHOP_CHECKED_INDEX[type]).ShowFromLeft();
		}
		
		ResetArrow();
		info.RefreshInfo(type,index);
		info.ShowInfo(type,index);
		
		if(!isTabChecked()) {
			ResetCheckedItem();
		}
	}
	
	private void CheckItemWithoutUpdate(ShopMenuItemAbs item) {
		item.SetCheck();
		currentItem = item;
		info.RefreshInfo(Constants.SHOP_CHECKED_TYPE,Constants.SHOP_CHECKED_INDEX[Constants.SHOP_CHECKED_TYPE]);
	}
	
	private void RecheckItem(ShopMenuItemAbs item) {
		gameObject.SendMessage("BuyClick");
	}
	
	/// <summary>
	/// A repeat click on the current tile is ignored. SetCheckWithoutDelegate marks the new tile
	/// without firing its clickDelegate, which would re-enter this method.
	/// </summary>
	private void CheckItem(ShopMenuItemAbs item) {
		if(item == currentItem)return;
		if(currentItem != null) {
			currentItem.ReleaseCheck();
		}
		
		currentItem = item;
		Constants.SHOP_ITEM_CHECKED_INDEX = (int)item.type;
		
		Profile.UpdateShopMenu();
		
		item.SetCheckWithoutDelegate();
		info.RefreshInfo(Constants.SHOP_CHECKED_TYPE,Constants.SHOP_CHECKED_INDEX[Constants.SHOP_CHECKED_TYPE]);
	}
	
	/// <summary>
	/// Maps tab 0, 1 and 2 to the item, package and bank controller arrays; any other tab returns
	/// null. The index is not range-checked here.
	/// </summary>
	private ShopMenuItemController GetItemController(int type,int index) {
		if(type == 0) {
			return itemControllers[index];
		}else if(type == 1) {
			return packageControllers[index];
		}else if(type == 2) {
			return bankControllers[index];
		}
		return null;
	}
	
	public void SetCheckedType(int type) {
		// All three boxes are cleared first so that at most one ends up checked; a type outside
		// 0–2 leaves none checked.
		itemCheckBox.SetChecked(false);
		packageCheckBox.SetChecked(false);
		bankCheckBox.SetChecked(false);
		
		switch(type) {
		case 0:
			itemCheckBox.SetChecked(true);
			break;
		case 1:
			packageCheckBox.SetChecked(true);
			break;
		case 2:
			bankCheckBox.SetChecked(true);
			break;
		}
	}
	
	private void ResetArrow() {
		int type = Constants.SHOP_CHECKED_TYPE;
		int index = Constants.SHOP_CHECKED_INDEX[type];
		
		// Example: with SHOP_TAB_COUNT[type] = 2, page 0 shows only the right arrow and page 1
		// only the left. With a count of 1, both arrows are hidden.
		if(index <= 0) {
			leftArrow.gameObject.SetActive(false);
		}else {
			leftArrow.gameObject.SetActive(true);
		}
		if(index >= Constants.SHOP_TAB_COUNT[type] - 1) {
			rightArrow.gameObject.SetActive(false);
		}else {
			rightArrow.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Picks the first tile of the shown page, mirroring the ranges in isTabChecked: tab 0 gives 0
	/// or 4, tab 1 gives 8 or 12, tab 2 gives 14 or 18. Any index other than 0 counts as the second
	/// page.
	/// </summary>
	private void ResetCheckedItem() {
		int type = Constants.SHOP_CHECKED_TYPE;
		int index = Constants.SHOP_CHECKED_INDEX[type];
		
		int newItemIndex = 0;
		if(type == 0) {
			if(index == 0) {
				newItemIndex = 0;
			}else {
				newItemIndex = 4;
			}
		}else if(type == 1) {
			if(index == 0) {
				newItemIndex = 8;
			}else {
				newItemIndex = 12;
			}
		}else {
			if(index == 0) {
				newItemIndex = 14;
			}else {
				newItemIndex = 18;
			}
		}
		CheckItem(items[newItemIndex]);
	}
	
	/// <summary>
	/// Works out the tab and page that SHOP_ITEM_CHECKED_INDEX belongs to and compares them with
	/// the ones shown. Example: tile 10 falls in 8–11, so tab 1 page 0; if tab 1 page 1 is shown,
	/// this returns false and ResetCheckedItem selects tile 12. Tiles 22 and above keep the default
	/// of tab 0 page 0.
	/// </summary>
	private bool isTabChecked() {
		int type = 0;
		int index = 0;
		
		if(Constants.SHOP_ITEM_CHECKED_INDEX < 4) {
			type = 0;
			index = 0;
		}else if(Constants.SHOP_ITEM_CHECKED_INDEX < 8) {
			type = 0;
			index = 1;
		}else if(Constants.SHOP_ITEM_CHECKED_INDEX < 12) {
			type = 1;
			index = 0;
		}else if(Constants.SHOP_ITEM_CHECKED_INDEX < 14) {
			type = 1;
			index = 1;
		}else if(Constants.SHOP_ITEM_CHECKED_INDEX < 18) {
			type = 2;
			index = 0;
		}else if(Constants.SHOP_ITEM_CHECKED_INDEX < 22) {
			type = 2;
			index = 1;
		}
		
		return type == Constants.SHOP_CHECKED_TYPE && index == Constants.SHOP_CHECKED_INDEX[Constants.SHOP_CHECKED_TYPE];
	}
	
	public void ExtraBuyEnd() {
		int type = Constants.SHOP_CHECKED_TYPE;
		int index = Constants.SHOP_CHECKED_INDEX[type];
		info.RefreshInfo(type,index);
	}
	
	/// <summary>
	/// Only the counters that changed get the zoom animation and a new value.
	/// </summary>
	public void ItemBuyEnd(bool grenadeChanged,bool bloodboxChanged) {
		int type = Constants.SHOP_CHECKED_TYPE;
		int index = Constants.SHOP_CHECKED_INDEX[type];
		if(grenadeChanged) {
			info.UpdateGrenade();
		}
		if(bloodboxChanged) {
			info.UpdateBloodBox();
		}
	}
}
