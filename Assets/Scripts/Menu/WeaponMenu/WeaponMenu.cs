/*
 * Drives the weapon menu and keeps the selected gun index in Constants.WEAPONMENU_SELECTED[0],
 * which the info panel and button controller also read. Awake indexes the child items two ways, by
 * gun type and by on-screen slot. Each selection scrolls to the item, moves the check mark, saves
 * through Profile.UpdateWeaponMenu, refreshes the info panel and opens the weapon preview. Show
 * and Hide play the content tweeners forward or backward. FadeEnd, run when a tween finishes,
 * reads the first tweener to decide whether the show or the hide callback fires.
 */
using UnityEngine;

public class WeaponMenu : AbsMenu
{
	public UITweener[] contentTweeners;
	
	public WeaponMenuInfo info;
	public WeaponMenuButtons buttons;
	public WeaponMenuWeapons weapons;
	public WeaponMenuShow weaponShow;
	public WeaponMenuScroller weaponScroller;
	
	/// <summary>
	/// uiItems maps slot order to an item and is used for next and previous; items maps gun index
	/// to an item.
	/// </summary>
	private WeaponMenuItem[] uiItems;
	private WeaponMenuItem[] items;
	
	void Awake()
	{
		// Every gunType and uiIndex must be unique and inside 0..count-1. A duplicate overwrites a
		// slot and leaves another null, and the subscription loop then throws.
		WeaponMenuItem[] items = GetComponentsInChildren<WeaponMenuItem>(true);
		this.items = new WeaponMenuItem[items.Length];
		uiItems = new WeaponMenuItem[items.Length];
		
		for (int i = 0; i < items.Length; i++)
		{
			this.items[(int)items[i].gunType] = items[i];
		}
		
		for (int i = 0; i < items.Length; i++)
		{
			uiItems[items[i].uiIndex] = items[i];
		}
		
		for (int i = 0; i < this.items.Length; i++)
		{
			// Subscribed once here, so each item's click reaches ItemClick a single time.
			this.items[i].clickDelegate += new WeaponMenuItem.GunTypeDelegate(ItemClick);
		}
	}
	
	public override void Show()
	{
		gameObject.SetActive(true);
		// The tweeners are reset before they play forward, so the show animation begins from its
		// start.
		ResetFactor();
		
		info.Show();
		info.SetInfoEnable(true);
		buttons.ShowMainButtons();
		
		for (int i = 0; i < contentTweeners.Length; i++)
		{
			contentTweeners[i].Play(true);
		}
		int gunIndex = Constants.WEAPONMENU_SELECTED[0];
		
		weapons.Show();
		RefreshAllItems();
		// Items are refreshed first, then the saved selection is reapplied. This also writes it
		// back to the profile.
		ShowGun(gunIndex);
		
		AudioManager.INSTANCE.Play("slide_in", Vector3.zero, 1f, 0.8f, false);
	}
	
	public override void Hide()
	{
		info.Hide();
		buttons.Hide();
		
		for (int i = 0; i < contentTweeners.Length; i++)
		{
			contentTweeners[i].Play(false);
		}
		
		weapons.Hide();
		weaponShow.Hide();
		
		AudioManager.INSTANCE.Play("slide_in", Vector3.zero, 1f, 1f, false);
		
		HelpController.Hide();
	}
	
	public void ResetFactor()
	{
		info.ResetFactor();
		buttons.ResetFactor();
		
		for (int i = 0; i < contentTweeners.Length; i++)
		{
			contentTweeners[i].ResetStart();
			contentTweeners[i].ResetFactor();
		}
		
		weapons.ResetFactor();
	}
	
	public void ItemClick(GunType gunType)
	{
		int gunIndex = (int)gunType;
		
		int selectedIndex = 0;
		
		// Clicking the gun that is already selected returns early: no scroll, no save and no
		// detail reload.
		if (gunIndex == Constants.WEAPONMENU_SELECTED[selectedIndex])
		{
			return;
		}
		
		weaponScroller.TweenTo(items[gunIndex].uiIndex);
		
		// Every check is cleared before the new one is set, so only one item shows its corner.
		ReleaseAllItems();
		Constants.WEAPONMENU_SELECTED[selectedIndex] = gunIndex;
		Profile.UpdateWeaponMenu();
		items[gunIndex].SetCheck();
		
		info.Refresh();
		
		ShowWeaponDetail(gunIndex);
	}
	
	private  void ShowGun(int gunIndex)
	{
		weaponScroller.TweenTo(items[gunIndex].uiIndex);
		
		ReleaseAllItems();
		Constants.WEAPONMENU_SELECTED[0] = gunIndex;
		Profile.UpdateWeaponMenu();
		items[gunIndex].SetCheck();
		
		info.Refresh();
		ShowWeaponDetail(gunIndex);
	}
	
	public void ShowNext()
	{
		int uiIndex = items[Constants.WEAPONMENU_SELECTED[0]].uiIndex;
		
		// 13 is the highest slot this steps to. At slot 13 next does nothing, and ShowPrevious
		// likewise stops at slot 0.
		if (uiIndex >= 13) return;
		
		ShowGun((int)uiItems[uiIndex + 1].gunType);
	}
	
	public void ShowPrevious()
	{
		int uiIndex = items[Constants.WEAPONMENU_SELECTED[0]].uiIndex;
		
		if (uiIndex <= 0) return;
		
		ShowGun((int)uiItems[uiIndex - 1].gunType);
	}
	
	public void ShowWeaponDetail(int gunIndex)
	{
		weaponShow.ShowGun(gunIndex);
		
		HelpController.SetShown(HelpType.WeaponInfo);
		HelpController.Hide(HelpType.WeaponInfo);
		HelpController.ShowWeaponHelp();
	}
	
	public void RefreshAllItems()
	{
		for (int i = 0; i < items.Length; i++)
		{
			items[i].Refresh();
		}
	}
	
	private void ReleaseAllItems()
	{
		for (int i = 0; i < items.Length; i++)
		{
			items[i].ReleaseCheck();
		}
	}
	
	public void FadeEnd()
	{
		// Only the first tweener is read. A factor above 0.5 means it ended forward and was shown,
		// and below 0.5 means it ended backward. Exactly 0.5 fires neither.
		float posFactor = contentTweeners[0].tweenFactor;
		
		if (posFactor > 0.5f)
		{
			ShowEnd();
		}
		else if (posFactor < 0.5f)
		{
			HideEnd();
		}
	}
	
	private void ShowEnd()
	{
		if (showEndDelegate != null) showEndDelegate();
	}
	
	private void HideEnd()
	{
		if (hideEndDelegate != null) hideEndDelegate();
		
		// The object is deactivated after the hide callback has run.
		gameObject.SetActive(false);
	}
	
	public void UpgradeGunEnd()
	{
		info.Refresh();
		
		for (int i = 0; i < items.Length; i++)
		{
			items[i].Refresh();
		}
		
		AudioManager.INSTANCE.Play("gun_upgrade");
		
		HelpController.ShowWeaponHelp();
		TutorialController.INSTANCE.Show();
	}
}
