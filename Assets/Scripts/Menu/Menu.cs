/*
 * Central menu switcher that holds every panel and the shared navigation state. To switch menus,
 * code sets targetMenu and hides the current menu. When the hide ends, that menu becomes preMenu
 * and the target is shown, and when the show ends, touch comes back. Start shows the saved target,
 * then shows either the daily bonus on a new day or the result of CheckFresh.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	public static Menu INSTANCE;
	
	public static int targetMenu = MenuIndex.START;
	public static int nowMenu = MenuIndex.START;
	public static int preMenu = MenuIndex.START;
	
	private static bool isTouchable = true;
	private static bool isTutorialTouchable = true;
	private static bool discountShown;
	
	public UICamera uiCamera;
	public UICamera tutorialCamera;
	public TopBar topbar;
	public MenuCommonTouchpad touchpad;
	public MissionMenu missionMenu;
	
	public FirstpageMenu firstpageMenu;
	public ReadyMenu readyMenu;
	public ShopMenu shopMenu;
	public MercenaryMenu mercenaryMenu;
	public WeaponMenu weaponMenu;
	public MoreMenu moreMenu;
	public DailyTaskMenu dailytaskMenu;
	
	public DailyBonusMenu dailyBonusMenu;
	public FirstPurchaseMenu firstPurchaseMenu;
	
	private AbsMenu[] menus;
	
	void Awake() {
		INSTANCE = this;
		// This order must match the MenuIndex values, because GetMenu indexes this array directly.
		menus = new AbsMenu[] {firstpageMenu, readyMenu, shopMenu, mercenaryMenu, weaponMenu, moreMenu, dailytaskMenu};
		for(int i=0; i<menus.Length; i++) {
			menus[i].showEndDelegate += MenuShowEnd;
			menus[i].hideEndDelegate += MenuHideEnd;
		}
		dailyBonusMenu.hideEndDelegate += DailyBonusHideEnd;
		firstPurchaseMenu.showEndDelegate += MenuShowEnd;
		firstPurchaseMenu.hideEndDelegate += FirstPurchaseHideEnd;
	}
	
	void Start() {
		DateUtil.Refresh();
		SetTouchable(false);
		preMenu = MenuIndex.START;
		nowMenu = targetMenu;
		GetMenu(nowMenu).Show();
		AudioManager.INSTANCE.PlayBG("firstpage");
		
		if(Constants.isNewDay) {
			Constants.isNewDay = false;
			dailyBonusMenu.Show();
		}else {
			CheckFresh();
		}
	}
	
	public AbsMenu GetMenu(int index) {
		return menus[index];
	}
	
	public static void SetTouchable(bool touchable) {
		isTouchable = touchable;
		ApplyTouchable();
	}
	
	public static void SetTutorialTouchable(bool touchable) {
		isTutorialTouchable = touchable;
		ApplyTouchable();
	}
	
	/// <summary>
	/// The main camera takes input only when both flags allow it; the tutorial camera takes over
	/// whenever tutorial touch is off.
	/// </summary>
	private static void ApplyTouchable() {
		if(INSTANCE != null) {
			INSTANCE.uiCamera.enabled = isTouchable && isTutorialTouchable;
			INSTANCE.tutorialCamera.enabled = !isTutorialTouchable;
		}
	}
	
	/// <summary>
	/// Static fields outlive the scene, so this resets navigation to the start menu with input on.
	/// </summary>
	public static void ResetState() {
		targetMenu = MenuIndex.START;
		nowMenu = MenuIndex.START;
		preMenu = MenuIndex.START;
		isTouchable = true;
		isTutorialTouchable = true;
	}
	
	private void MenuShowEnd() {
		SetTouchable(true);
	}
	
	private void MenuHideEnd() {
		preMenu = nowMenu;
		nowMenu = targetMenu;
		GetMenu(nowMenu).Show();
	}
	
	private void DailyBonusHideEnd() {
		SetTouchable(true);
		CheckFresh();
	}
	
	/// <summary>
	/// Reshows the current menu, not a new target, after the first purchase offer closes.
	/// </summary>
	private void FirstPurchaseHideEnd() {
		GetMenu(nowMenu).Show();
	}
	
	private void CheckFresh() {
		if(Profile.isTutorial && Profile.turorialIndex == 0) {
			FreshRewardMessageBox.INSTANCE.Show();
		}else if(!discountShown && MessageBox.INSTANCE.isHiding && (CutOffUtil.state == 1 || CutOffUtil.state == 2)) {
			discountShown = true;
			MessageBox.INSTANCE.Show(MessageBox.TAG_DISCOUNT);
		}
	}
}
