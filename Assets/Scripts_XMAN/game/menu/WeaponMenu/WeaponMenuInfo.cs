/*
 * Fills the info panel for the gun in Constants.WEAPONMENU_SELECTED[0]. Refresh draws five stat
 * bars for the current level beside the level-0 values, splits the ammo into clip and reserve, and
 * sets the labels, buttons and buy sprite for one of four states: locked, not bought, upgradable
 * or max level. The ammo handler spends cash, adds bullets, then calls Refresh and updates the top
 * bar. The equip and unequip handlers change the profile weapon slots, then call Refresh and
 * WeaponMenu.RefreshAllItems so the panel and the list agree. Show and Hide play the panel tween,
 * and FadeEnd deactivates the panel after it fades out.
 */
using UnityEngine;

public class WeaponMenuInfo : MonoBehaviour
{
	/// <summary>
	/// Sprite names for the buy button's caption, one per state.
	/// </summary>
	private static string BuySpriteName = "text_buy";
	private static string UpgradeSpriteName = "text_upgrade";
	private static string LockSpriteName = "text_locked";
	private static string MaxSpriteName = "text_max";
	
	public TweenUIPanel panelTweener;
	
	public ScaleProperBar dmgBar;
	public ScaleProperBar accBar;
	public ScaleProperBar frateBar;
	public ScaleProperBar reloadBar;
	public ScaleProperBar critBar;
	
	public ScaleProperBar dmgBarBase;
	public ScaleProperBar accBarBase;
	public ScaleProperBar frateBarBase;
	public ScaleProperBar reloadBarBase;
	public ScaleProperBar critBarBase;
	
	public GameObject infoObj;
	
	public UILabel levelLabel;
	public UILabel gunAddLabel;
	public UILabel ammoLabel;
	public UILabel ammoCostLabel;
	
	public UILabel levelIconSprite;
	public UISprite ammoIconSprite;
	
	public UILabel nameLabel;
	
	public UISimpleButton infoButton;
	public UISimpleButton ammoButton;
	public UISimpleButton equipButton;
	public UISimpleButton unequipButton;
	public UISimpleButton buyButton;
	
	public UILabel costLabel;
	public UISprite buySprite;
	
	public WeaponMenuAmmoEffect ammoEffect;
	
	void Awake()
	{
		// Button clicks are wired once here. The buy button has no handler in this class.
		infoButton.clickDelegate += new System.Action(InfoClick);
		ammoButton.clickDelegate += new System.Action(AmmoClick);
		equipButton.clickDelegate += new System.Action(EquipClick);
		unequipButton.clickDelegate += new System.Action(UnequipClick);
		
		// Each base bar and its current bar get the same maxLength of 220, so each pair is set up
		// alike.
		dmgBarBase.maxLength = 220;
		accBarBase.maxLength = 220;
		frateBarBase.maxLength = 220;
		reloadBarBase.maxLength = 220;
		critBarBase.maxLength = 220;
		
		dmgBar.maxLength = 220;
		accBar.maxLength = 220;
		frateBar.maxLength = 220;
		reloadBar.maxLength = 220;
		critBar.maxLength = 220;
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
		// The panel tween is reset before it plays, so the fade-in starts from its beginning.
		ResetFactor();
		
		panelTweener.Play(true);
	}
	
	public void Hide()
	{
		panelTweener.Play(false);
	}
	
	public void ResetFactor()
	{
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
	}
	
	public void Refresh()
	{
		int gunIndex = Constants.WEAPONMENU_SELECTED[0];
		
		// Both checks are needed because the branches below test locked first, then level.
		bool isLocked = GunData.IsGunLocked_deprecate(gunIndex);
		int level = GunData.GetGunLevel(gunIndex);
		int maxlevel = GunData.gunMaxLevel(gunIndex);
		
		// A negative level is clamped to 0, so the level-0 property row is read for guns not yet
		// bought.
		WeaponProperty pro = BaseGameData.INSTANCE().weapon.property(gunIndex, Mathf.Max(0, level));
		
		// Each stat is mapped to a bar value. dmg 1850 gives 1840^0.6 / 1840^0.6 = 1, and dmg 10
		// gives 0. acc 25 gives 0.5. fRate 190 gives 0.5, so a lower fRate gives a longer bar.
		// reloadTime 850 gives 1 and 3850 gives 0. bingo 450 gives 0.5.
		float dmg = Mathf.Pow(pro.dmg-10, 0.6f) / Mathf.Pow(1840f, 0.6f);
		float acc = pro.acc / 50f;
		float frate = 95f / pro.fRate;
		float reload = (3850f - pro.reloadTime) / 3000f;
		float crit = pro.bingo / 900f;
		
		// The same formulas run on the level-0 row, so each stat shows its starting value beside
		// the current one.
		WeaponProperty basePro = BaseGameData.INSTANCE().weapon.property(gunIndex, 0);
		
		float dmgBase = Mathf.Pow(basePro.dmg-10, 0.6f) / Mathf.Pow(1840f, 0.6f);
		float accBase = basePro.acc / 50f;
		float frateBase = 95f / basePro.fRate;
		
		float reloadBase = (3850f - basePro.reloadTime) / 3000f;
		
		float critBase = basePro.bingo / 900f;
		
		dmgBarBase.SetValue(dmgBase);
		accBarBase.SetValue(accBase);
		frateBarBase.SetValue(frateBase);
		reloadBarBase.SetValue(reloadBase);
		critBarBase.SetValue(critBase);
		
		dmgBar.SetValue(dmg);
		accBar.SetValue(acc);
		frateBar.SetValue(frate);
		reloadBar.SetValue(reload);
		critBar.SetValue(crit);
		
		int totalBullet = GunData.totalBullet(gunIndex);
		
		int clipNum = pro.clipNum;
		int bulletPrice = pro.bulletPrice;
		
		int left = 0;
		int right = 0;
		
		// Splits the total into clip and reserve. A total of 45 with a clip of 30 gives "30/15",
		// and a total of 10 gives "10/0".
		if (totalBullet < clipNum)
		{
			left = totalBullet;
			right = 0;
		}
		else
		{
			left = clipNum;
			right = totalBullet - clipNum;
		}
		
		// Alphas and the buy sprite position are reset before branching because the locked and max
		// states hide or move them. Without this reset, the state of the previously shown gun
		// would carry over.
		buySprite.alpha = 1;
		costLabel.alpha = 1;
		levelLabel.alpha = 1;
		
		buySprite.transform.localPosition = new Vector3(35, -15, 0);
		nameLabel.text = Constants.WEAPON_NAMES[gunIndex].ToLower();
		
		// Locked: the level, ammo and cost are hidden, equip and buy are disabled, and the lock
		// caption is centered.
		if (isLocked)
		{
			infoObj.SetActive(true);
			
			levelLabel.alpha = 0;
			ammoLabel.text = string.Empty;
			
			levelIconSprite.alpha = 0;
			ammoIconSprite.alpha = 0;
			
			ammoButton.SetEnabled(false);
			ammoCostLabel.text = string.Empty;
			
			equipButton.gameObject.SetActive(true);
			unequipButton.gameObject.SetActive(false);
			equipButton.SetEnabled(false);
			buyButton.SetEnabled(false);
			
			buySprite.spriteName = LockSpriteName;
			buySprite.MakePixelPerfect();
			buySprite.transform.localPosition = new Vector3(35, 0, 0);
			costLabel.alpha = 0;
		}
		else if (level <= 0)
		{
			infoObj.SetActive(true);
			
			// A fixed text is shown in place of a level number.
			levelLabel.text = "未解锁";
			ammoLabel.text = string.Empty;
			
			levelIconSprite.alpha = 0;
			ammoIconSprite.alpha = 0;
			
			ammoButton.SetEnabled(false);
			ammoCostLabel.text = string.Empty;
			ammoCostLabel.text = string.Empty;
			
			equipButton.gameObject.SetActive(true);
			unequipButton.gameObject.SetActive(false);
			equipButton.SetEnabled(false);
			buyButton.SetEnabled(true);
			
			buySprite.spriteName = BuySpriteName;
			buySprite.MakePixelPerfect();
			
			costLabel.text = GunData.gunUpgradeCost(gunIndex, level) + "C";
		}
		else if (level < maxlevel)
		{
			infoObj.SetActive(true);
			
			levelLabel.text = level + string.Empty;
			ammoLabel.text = left + "/" + right;
			
			levelIconSprite.alpha = 1;
			ammoIconSprite.alpha = 1;
			
			ammoButton.SetEnabled(true);
			ammoCostLabel.text = bulletPrice + "C";
			
			// An equipped gun shows unequip. Otherwise equip is shown, enabled only when
			// Profile.canEquip is true.
			if (Profile.isGunEquiped(gunIndex))
			{
				equipButton.gameObject.SetActive(false);
				unequipButton.gameObject.SetActive(true);
				
				unequipButton.SetEnabled(true);
			}
			else if (Profile.canEquip)
			{
				equipButton.gameObject.SetActive(true);
				unequipButton.gameObject.SetActive(false);
				
				equipButton.SetEnabled(true);
			}
			else
			{
				equipButton.gameObject.SetActive(true);
				unequipButton.gameObject.SetActive(false);
				
				equipButton.SetEnabled(false);
			}
			
			buyButton.SetEnabled(true);
			
			buySprite.spriteName = UpgradeSpriteName;
			buySprite.MakePixelPerfect();
			
			costLabel.text = GunData.gunUpgradeCost(gunIndex, level) + "C";
		}
		else
		{
			infoObj.SetActive(true);
			
			levelLabel.text = "最大";
			ammoLabel.text = left + "/" + right;
			
			levelIconSprite.alpha = 1;
			ammoIconSprite.alpha = 1;
			
			ammoButton.SetEnabled(true);
			ammoCostLabel.text = bulletPrice + "C";
			
			if (Profile.isGunEquiped(gunIndex))
			{
				equipButton.gameObject.SetActive(false);
				unequipButton.gameObject.SetActive(true);
				
				unequipButton.SetEnabled(true);
			}
			else if (Profile.canEquip)
			{
				equipButton.gameObject.SetActive(true);
				unequipButton.gameObject.SetActive(false);
				
				equipButton.SetEnabled(true);
			}
			else
			{
				equipButton.gameObject.SetActive(true);
				unequipButton.gameObject.SetActive(false);
				
				equipButton.SetEnabled(false);
			}
			
			buyButton.SetEnabled(false);
			
			buySprite.spriteName = MaxSpriteName;
			buySprite.MakePixelPerfect();
			buySprite.transform.localPosition = new Vector3(35, 0, 0);
			
			costLabel.text = string.Empty;
		}
		
		// The partner gun is seven indices away. Gun 3 pairs with 10 under the "talos" prefix, and
		// gun 9 pairs with 2 under "evo". The bonus shown is this gun's luckDmgAdd.
		if (level > 0)
		{
			int partnerGun = gunIndex;
			string partnerSeries = string.Empty;
			if (partnerGun < 7)
			{
				partnerGun = partnerGun + 7;
				partnerSeries = "talos  ";
			}
			else
			{
				partnerGun = partnerGun - 7;
				partnerSeries = "evo  ";
			}
			
			gunAddLabel.text = "equip  with  " + partnerSeries + Constants.WEAPON_NAMES[partnerGun].ToLower() + "  +" + BaseGameData.INSTANCE().weapon.weapons[gunIndex].luckDmgAdd + "%  damage";
		}
		else
		{
			gunAddLabel.text = string.Empty;
		}
	}
	
	public void SetInfoEnable(bool isEnabled)
	{
		infoButton.SetEnabled(isEnabled);
	}
	
	public void InfoClick()
	{
		int gunIndex = Constants.WEAPONMENU_SELECTED[0];
		// Reopens the preview for the selected gun and reruns its help steps.
		Menu.INSTANCE.weaponMenu.ShowWeaponDetail(gunIndex);
	}
	
	public void AmmoClick()
	{
		int gunIndex = Constants.WEAPONMENU_SELECTED[0];
		
		// The property row is read at the raw level, with no clamp.
		int level = GunData.gunLevel[gunIndex];
		WeaponProperty pro = BaseGameData.INSTANCE().weapon.property(gunIndex, level);
		
		int cost = pro.bulletPrice;
		int bulletNum = pro.bulletNum;
		
		// Without enough cash only the message box opens. The help calls at the end run in either
		// case.
		if (Profile.cash < cost) {
			MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY, 0, cost, 0);
		}
		else {
			// The floating "-cost" text is shown before the cash is deducted.
			ammoEffect.Show("-" + cost + "C");
			Profile.UpdateCash(-cost);
		
			GunData.addBullet(gunIndex, bulletNum);
			
			Refresh();
			Menu.INSTANCE.topbar.UpdateMoney();
		}
		
		HelpController.SetShown(HelpType.WeaponAmmo);
		HelpController.Hide(HelpType.WeaponAmmo);
		HelpController.ShowWeaponHelp();
	}
	
	public void EquipClick()
	{
		int gunIndex = Constants.WEAPONMENU_SELECTED[0];
		
		// A negative slot means it is empty. The primary slot is filled first, then the secondary.
		// With both slots taken, the change dialog opens with this gun's index.
		if (Profile.primitive_weapon < 0)
		{
			Profile.primitive_weapon = gunIndex;
			Profile.UpdateWeapon();
			Refresh();
			Menu.INSTANCE.weaponMenu.RefreshAllItems();
			
			AudioManager.INSTANCE.Play("gun_equip");
			
			HelpController.SetShown(HelpType.WeaponEquip);
			HelpController.Hide(HelpType.WeaponEquip);
			HelpController.ShowWeaponHelp();
		}
		else if(Profile.secondary_weapon < 0)
		{
			Profile.secondary_weapon = gunIndex;
			Profile.UpdateWeapon();
			Refresh();
			Menu.INSTANCE.weaponMenu.RefreshAllItems();
			
			AudioManager.INSTANCE.Play("gun_equip");
			
			HelpController.SetShown(HelpType.WeaponEquip);
			HelpController.Hide(HelpType.WeaponEquip);
			HelpController.ShowWeaponHelp();
		}
		else
		{
			MessageBox.INSTANCE.Show(MessageBox.TAG_WEAPON_CHANGE, 0, 0, gunIndex);
		}
	}
	
	public void UnequipClick()
	{
		int gunIndex = Constants.WEAPONMENU_SELECTED[0];
		
		// If the gun is not in the primary slot, the secondary slot is the one cleared.
		if (Profile.primitive_weapon == gunIndex)
		{
			Profile.primitive_weapon = -1;
		}
		else
		{
			Profile.secondary_weapon = -1;
		}
		
		Profile.UpdateWeapon();
		Refresh();
		Menu.INSTANCE.weaponMenu.RefreshAllItems();
		
		AudioManager.INSTANCE.Play("gun_unequip");
	}
	
	public void FadeEnd()
	{
		// An alpha above 0.5 means the panel faded in, and below 0.5 means it faded out. Exactly
		// 0.5 does nothing.
		float alpha = panelTweener.alpha;
		
		if (alpha > 0.5f)
		{
			ShowEnd();
		}
		else if (alpha < 0.5f)
		{
			HideEnd();
		}
	}
	
	private void ShowEnd()
	{
		
	}
	
	private void HideEnd()
	{
		// The panel is deactivated only after it has faded out.
		gameObject.SetActive(false);
	}
}
