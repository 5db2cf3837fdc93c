/*
 * Shows an end-of-level pop-up that either pays out a reward (plain, with an extra item, or with
 * armor) or shows a tip that points to the shop, mercenary or weapon menu. Show or ShowForTip
 * stores the mode in tag, lays out the panel for that mode and plays the opening tweens. OKClick
 * and CancelClick then run Confirm, which writes the reward into Profile, and Hide, which plays
 * the tweens backwards. isHiding makes further clicks return early while the box closes, until the
 * next Show. Tip mode also writes static menu-selection state in Menu and Constants, and its OK
 * path starts loading the next task.
 */
using UnityEngine;

public class EndMessageBox : MonoBehaviour {

	/// <summary>
	/// Values for tag: Show receives one of the first three, and ShowForTip always sets TAG_TIP.
	/// </summary>
	public const int TAG_NO_EXTRA = 0;
	public const int TAG_EXTRA = 1;
	public const int TAG_ARMOR = 2;
	public const int TAG_TIP = 3;
	
	/// <summary>
	/// Each icon name is this prefix plus one entry picked by extraIndex, so an extraIndex outside
	/// 0..7 throws in ResetInfo.
	/// </summary>
	private const string extraSpriteNamePrefix = "readymenu_icon_";
	private static string[] extraSpriteNames = new string[] {
		"noreload",
		"armor",
		"infinity",
		"dmg",
		"frate",
		"cash",
		"exp",
		"crit"
	};
	
	public TweenUIPanel panelTweener;
	public TweenScale scaleTweener;
	public UISprite bg;
	public Transform titleOffset;
	public UILabel titleLabel;
	public UILabel introLabel;
	public UILabel goldLabel;
	public UILabel cashLabel;
	public Transform rewardOffset;
	public Transform closeBtn;
	public Transform okBtn;
	
	public GameObject extraObj;
	public GameObject armorObj;
	
	public UISprite[] extraSprites;
	public UILabel extraLabel;
	
	public GameObject cameraObj;

	//message type
	private int tag;
	/// <summary>
	/// Amounts that Confirm passes to Profile.UpdateCash and UpdateGold in the three reward modes.
	/// </summary>
	private int gold;
	private int cash;
	private int extraIndex;
	
	/// <summary>
	/// Hide sets this and Show or ShowForTip clears it; both click handlers return early while it
	/// is true.
	/// </summary>
	private bool isHiding = false;


	/// <summary>
	/// Only the three reward modes are handled here, because ShowForTip lays out tips through
	/// SetTypeTip instead.
	/// </summary>
	private void ResetInfo(){
		titleLabel.text = "升级!";
		switch (tag){
			case TAG_NO_EXTRA:
				SetTypeNoExtra();
				cashLabel.text = "C " + cash;
				goldLabel.text = "G " + gold;
				break;
			case TAG_EXTRA:
				SetTypeExtra();
				cashLabel.text = "C " + cash;
				goldLabel.text = "G " + gold;
				// Every sprite in extraSprites gets the same icon; for example, extraIndex 3 gives
				// "readymenu_icon_dmg".
				for (int i = 0; i < extraSprites.Length; ++i){
					extraSprites[i].spriteName = extraSpriteNamePrefix + extraSpriteNames[extraIndex];
				}
				// Matches the three items that Confirm adds to additional_count.
				extraLabel.text = "3";
				break;
			case TAG_ARMOR:	
				SetTypeArmor();
				cashLabel.text = "C " + cash;
				goldLabel.text = "G " + gold;
				break;
		}
	}
	
	/// <summary>
	/// Turns the camera off only when the panel alpha is below 0.2, so it stays on while the panel
	/// is still visible.
	/// </summary>
	private void FadeEnd(){
		float rate = panelTweener.alpha;
		if (rate < 0.2f){
			cameraObj.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// 确认购买
	/// </summary>
	private void Confirm(){
		// Each reward case adds cash and gold; the extra and armor cases then unlock their item
		// and save it through the matching Profile update call.
		switch (tag){
			case TAG_NO_EXTRA:
				Profile.UpdateCash (cash);
				Profile.UpdateGold (gold);
				break;
			case TAG_EXTRA:
				Profile.UpdateCash (cash);
				Profile.UpdateGold (gold);
				Profile.additional_locked[extraIndex] = false;
				Profile.additional_count[extraIndex] += 3;
				Profile.UpdateAddition();
				break;
			case TAG_ARMOR:
				Profile.UpdateCash(cash);
				Profile.UpdateGold(gold);
				Profile.isArmorLocked = false;
				// Armor is unlocked with the full health for its current level.
				Profile.armorBlood = Constants.ArmorBlood(Profile.armorLevel);
				Profile.UpdateArmor();
				break;
			case TAG_TIP:
				//Nothing to do
				break;
		}
		
	}
	
	/// <summary>
	/// The three reward layouts share width and x positions; the extra and armor layouts are 120
	/// units taller, so the title, rewards and close button move up 60 and the OK button moves down
	/// 60.
	/// </summary>
	private void SetTypeNoExtra(){
		extraObj.SetActive(false);
		armorObj.SetActive(false);
		rewardOffset.gameObject.SetActive(true);
		bg.transform.localScale = new Vector3(600f, 160f, 1f);
		titleOffset.localPosition = new Vector3(-300f, 110f, 1f);
		rewardOffset.localPosition = new Vector3(0f, 0f, 0f);
		closeBtn.transform.localPosition = new Vector3(292f, 30f, 0f);
		okBtn.transform.localPosition = new Vector3(225f, -130f, 0f);
	}
	
	private void SetTypeExtra(){
		extraObj.SetActive(true);
		armorObj.SetActive(false);
		rewardOffset.gameObject.SetActive(true);
		bg.transform.localScale = new Vector3(600f, 280f, 1f);
		titleOffset.localPosition = new Vector3(-300f, 170f, 1f);
		rewardOffset.localPosition = new Vector3(0f, 60f, 0f);
		closeBtn.transform.localPosition = new Vector3(292f, 90f, 0f);
		okBtn.transform.localPosition = new Vector3(225f, -190f, 0f);
	}
	
	private void SetTypeArmor(){
		extraObj.SetActive(false);
		armorObj.SetActive(true);
		rewardOffset.gameObject.SetActive(true);
		bg.transform.localScale = new Vector3(600f, 280f, 1f);
		titleOffset.localPosition = new Vector3(-300f, 170f, 1f);
		rewardOffset.localPosition = new Vector3(0f, 60f, 0f);
		closeBtn.transform.localPosition = new Vector3(292f, 90f, 0f);
		okBtn.transform.localPosition = new Vector3(225f, -190f, 0f);
	}

	public GameObject Tipsnode;
	public GameObject additionTip;
	public GameObject weaponTip;
	public GameObject mercenaryTip;
	public UILabel additionLabel;
	public GameObject[] additionIcons;
	public UISprite spriteWeapon;
	public UILabel weaponLabel;
	public GameObject[] mercenarys;
	public UILabel mercenaryLabel;

	/// <summary>
	/// Static copies of the last tip shown, set by ShowForTip.
	/// </summary>
	public static CTipType tipType;
	public static int tipIndex;

	/// <summary>
	/// Hides every tip section and icon first, so only the one for tipType stays visible, then
	/// sizes the panel and points Menu at the target menu. index picks the icon, mercenary or
	/// weapon, and subIndex picks the label text.
	/// </summary>
	private void SetTypeTip(CTipType tipType, int index,int subIndex){
		extraObj.SetActive(false);
		armorObj.SetActive(false);
		rewardOffset.gameObject.SetActive(false);
		additionTip.SetActive(false);
		weaponTip.SetActive(false);
		mercenaryTip.SetActive(false);
		for (int i = 0; i < additionIcons.Length; ++i){
			additionIcons[i].SetActive(false);
		}
		for (int i = 0; i < mercenarys.Length; ++i){
			mercenarys[i].SetActive(false);
		}
		switch(tipType){
		case CTipType.Addition:
		{
			titleLabel.text = "加成";
			additionLabel.text = "使用加成道具，增加你的过关几率。";
			additionTip.SetActive(true);
			// index must be a valid position in additionIcons.
			additionIcons[index].SetActive(true);
			bg.transform.localScale = new Vector3(600f, 150f, 1f);
			titleOffset.localPosition = new Vector3(-300f, 105f, 1f);
			closeBtn.transform.localPosition = new Vector3(292f, 25f, 0f);
			okBtn.transform.localPosition = new Vector3(225f, -125f, 0f);
			Constants.SHOP_CHECKED_TYPE = 0;
			// Addition indices below 4 select shop tab 0 and the rest select tab 1; for example,
			// index 5 sets SHOP_CHECKED_INDEX[0] to 1.
			if(index<4)
				Constants.SHOP_CHECKED_INDEX[0] = 0;
			else
				Constants.SHOP_CHECKED_INDEX[0] = 1;

			Menu.targetMenu = MenuIndex.SHOP;
			Menu.nowMenu = MenuIndex.SHOP;
			

		}
			break;
		case CTipType.Mercenary:
		{
			titleLabel.text = "佣兵";
			mercenaryTip.SetActive(true);
			mercenarys[index].SetActive(true);
			bg.transform.localScale = new Vector3(600f, 280f, 1f);
			titleOffset.localPosition = new Vector3(-300f, 170f, 1f);
			closeBtn.transform.localPosition = new Vector3(292f, 90f, 0f);
			okBtn.transform.localPosition = new Vector3(225f, -190f, 0f);
			if(subIndex == 0)
				mercenaryLabel.text = "雇佣更强大的佣兵。";

			else
				mercenaryLabel.text = "升级现有佣兵。";

		
			Constants.MERCENARY_CHECKED_INDEX = index;
			Menu.targetMenu = MenuIndex.MERCENARY;
			Menu.nowMenu = MenuIndex.MERCENARY;
		}
			break;
		case CTipType.Weapon:
		{
			titleLabel.text = "武器";
			weaponTip.SetActive(true);
			// The sprite name is "gun" plus the index; for example, index 2 gives "gun2".
			// MakePixelPerfect then resizes the sprite to its native size.
			spriteWeapon.spriteName = "gun" + index;
			spriteWeapon.MakePixelPerfect();
			Debug.Log("weapon gun" + index);
			bg.transform.localScale = new Vector3(600f, 180f, 1f);
			titleOffset.localPosition = new Vector3(-300f, 120f, 1f);
			closeBtn.transform.localPosition = new Vector3(292f, 40f, 0f);
			okBtn.transform.localPosition = new Vector3(225f, -140f, 0f);
			if(subIndex == 0)
				weaponLabel.text = "在牛逼武器面前，神马都是浮云!";
			else if(subIndex == 1)
				weaponLabel.text = "buy your current weapon's twin to get an extra damage bonus.";
			else
				weaponLabel.text = "升级你的武器吧，少年!";
		
			Constants.WEAPONMENU_SELECTED[0] = index;
			Menu.targetMenu = MenuIndex.PRIMITIVE_WEAPON;
			Menu.nowMenu = MenuIndex.PRIMITIVE_WEAPON;
		}
			break;
		}

	}


	/// <summary>
	/// Activates the camera and the object before the layout is built, then resets the tweens to
	/// their start so a reopened box animates open again.
	/// </summary>
	public void Show(int tag, int gold, int cash, int extraIndex){

		cameraObj.SetActive(true);
		gameObject.SetActive(true);
		isHiding = false;
		
		this.tag = tag;
		this.gold = gold;
		this.cash = cash;
		this.extraIndex = extraIndex;
		
		ResetInfo();
		
		ResetFactor();
		panelTweener.delay = 0.05f;
		panelTweener.duration = 0.2f;
		scaleTweener.duration = 0.2f;
		
		// Playing forward opens the box, and Hide plays the same tweens in reverse.
		panelTweener.Play(true);
		scaleTweener.Play(true);	
		
		AudioManager.INSTANCE.Play("toast");
	}

	/// <summary>
	/// Runs the same opening sequence as Show, but lays out a tip with SetTypeTip. Setting tag to
	/// TAG_TIP means Confirm grants nothing.
	/// </summary>
	public void ShowForTip(CTipType type, int index, int subIndex){
		cameraObj.SetActive(true);
		tipType = type;
		tipIndex = index;
		gameObject.SetActive(true);
		isHiding = false;
		
		tag = TAG_TIP;
		this.gold = gold;
		this.cash = cash;
		this.extraIndex = extraIndex;

		SetTypeTip(type, index,subIndex);

		ResetFactor();
		panelTweener.delay = 0.05f;
		panelTweener.duration = 0.2f;
		scaleTweener.duration = 0.2f;
		
		panelTweener.Play(true);
		scaleTweener.Play(true);	
		
		AudioManager.INSTANCE.Play("toast");
	}
	
	/// <summary>
	/// When closing, the scale tween runs twice as long as the fade.
	/// </summary>
	private void Hide(){
		isHiding = true;
		
		panelTweener.duration = 0.2f;
		scaleTweener.duration = 0.4f;
		panelTweener.Play(false);
		scaleTweener.Play(false);
	}
	
	private void ResetFactor(){
		panelTweener.ResetFactor();
		scaleTweener.ResetFactor();
		panelTweener.ResetStart();
		scaleTweener.ResetStart();
	}
	
	public void OKClick(){
		if (isHiding){
			return;
		}
		Confirm();
		Hide();
		if (tag == TAG_TIP){
			// In tip mode, OK also hides the end menu and shows a loading overlay. The first
			// callback reports nextControllTask.isLoad, and the second calls ActiveCurrent.
			SingletonMonoBehaviour<InGameRoot>.instance.gameMockData.StartNextLoadTaskAddItem(); //切换逻辑链
			SingletonMonoBehaviour<InGameRoot>.instance.gameMockData.ReleaseCurrentResources(); //根据逻辑链释放旧资源
			SingletonMonoBehaviour<InGameRoot>.instance.gameMockData.StartNextLoadTask(); //预开始预加载逻辑链
			SingletonMonoBehaviour<InGameRoot>.instance.endMenuObj.gameObject.SetActive(false);
			SingletonMonoBehaviour<InGameRoot>.instance.loadingTalkManager.Show(CLoadingType.ShowCircle, string.Empty, null,
				() => {
					return SingletonMonoBehaviour<InGameRoot>.instance.gameMockData.nextControllTask.isLoad; //检查预加载逻辑链的load状态
				},
				()=>{
					SingletonMonoBehaviour<InGameRoot>.instance.gameMockData.ActiveCurrent(); //加载后的操作
				}, false);
		}
		AudioManager.INSTANCE.Play("blue_btn");
	}
	
	/// <summary>
	/// Cancel still runs Confirm, so the reward is granted either way. It differs only in sending
	/// Menu back to START, which also replaces the menu chosen by SetTypeTip.
	/// </summary>
	public void CancelClick(){
		if (isHiding){
			return;
		}
		Menu.targetMenu = MenuIndex.START;
		Confirm();
		Hide();
		AudioManager.INSTANCE.Play("blue_btn");
	}
		

}
