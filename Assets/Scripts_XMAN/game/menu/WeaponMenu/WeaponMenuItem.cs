/*
 * One weapon slot in the menu list. Refresh draws it from the gun's lock, level and equip state.
 * SetCheck and ReleaseCheck toggle the selection corner. A click passes gunType through
 * clickDelegate, which WeaponMenu subscribes to. Pressing and releasing switch the background
 * between two alphas.
 */
using UnityEngine;

public class WeaponMenuItem : MonoBehaviour
{
	/// <summary>
	/// Background alpha while released and while pressed. downAlpha also fades the grey weapon and
	/// name of locked or unbought guns.
	/// </summary>
	private static float upAlpha = 0.1f;
	private static float downAlpha = 0.3f;
	
	public int uiIndex;
	public GunType gunType;
	public UISprite spriteBg;
	public UISprite spriteWeapon;
	public UISprite spriteLock;
	public GameObject corner;
	
	public UILabel labelName;
	public UISprite spriteSign;
	public UILabel labelLevel;
	public UISprite recommand;
	
	[HideInInspector]
	public bool isChecked;
	
	public delegate void GunTypeDelegate(GunType type);	
	public GunTypeDelegate clickDelegate;
	
	void Awake()
	{
		spriteBg.alpha = upAlpha;
	}
	
	public void Refresh()
	{
		int gunIndex = (int)gunType;
		
		int level = GunData.GetGunLevel(gunIndex);
		bool isLocked = GunData.IsGunLocked_deprecate(gunIndex);
		int currLevel = GunData.GetGunLevel(gunIndex);
		bool isEquiped = Profile.isGunEquiped(gunIndex);
		
		labelName.transform.localPosition = new Vector3(-83, -48, -10);
		labelName.transform.localScale = new Vector3(26, 26, 1);
		
		string levelSprite = string.Empty;
		
		// The badge is turned off first, so only locked or unbought guns can show it.
		recommand.gameObject.SetActive(false);
		
		if (isLocked)
		{
			// The recommend flag is looked up by uiIndex, not by gun index.
			if (GunData.gunsRecommand[uiIndex]) recommand.gameObject.SetActive(true);
			spriteLock.gameObject.SetActive(true);
			// Grey at downAlpha marks guns the player cannot use yet.
			spriteWeapon.color = new Color(0.5f, 0.5f, 0.5f, downAlpha);
			labelName.color = new Color(0.5f, 0.5f, 0.5f, downAlpha);
			labelName.text = Constants.WEAPON_NAMES[gunIndex].ToLower();
		}
		else if (level <= 0)
		{
			if (GunData.gunsRecommand[uiIndex]) recommand.gameObject.SetActive(true);
			spriteLock.gameObject.SetActive(false);
			spriteWeapon.color = new Color(0.5f, 0.5f, 0.5f, downAlpha);
			labelName.color = new Color(0.5f, 0.5f, 0.5f, downAlpha);
			labelName.text = Constants.WEAPON_NAMES[gunIndex].ToLower();
		}
		else if (level < 6)
		{
			spriteLock.gameObject.SetActive(false);
			spriteWeapon.color = Color.white;
			labelName.color = Color.white;
			labelName.text = Constants.WEAPON_NAMES[gunIndex].ToLower();
			// The level is shown as a row of "s" characters, built by getLevelString.
			levelSprite = getLevelString(level);
		}
		else
		{
			spriteLock.gameObject.SetActive(false);
			spriteWeapon.color = Color.white;
			labelName.color = Color.white;
			labelName.text = Constants.WEAPON_NAMES[gunIndex].ToLower();
			levelSprite = getLevelString(level);
		}
		
		labelLevel.text = levelSprite;
		
		if (isEquiped)
		{
			spriteSign.gameObject.SetActive(true);
		}
		else
		{
			spriteSign.gameObject.SetActive(false);
		}
	}
	
	public void SetCheck()
	{
		corner.SetActive(true);
		
		isChecked = true;
		
		HelpController.ShowWeaponHelp();
	}
	
	public void ReleaseCheck()
	{
		corner.SetActive(false);
		
		isChecked = false;
	}
	
	void OnClick()
	{
		// The delegate runs before the select sound plays. With no subscriber, only the sound
		// plays.
		if (clickDelegate != null) clickDelegate(gunType);
		
		AudioManager.INSTANCE.Play("select");
	}
	
	void OnPress(bool isDown)
	{
		if(isDown)
		{
			spriteBg.alpha = downAlpha;
		}
		else
		{
			spriteBg.alpha = upAlpha;
		}
	}
	
	private string getLevelString(int level)
	{
		string levelText = string.Empty;
		
		// Appends one "s" per level, so 3 gives "sss". A level of 0 or below gives an empty
		// string.
		while (level-- > 0)
		{
			levelText += "s";
		}
		
		return levelText;
	}
}
