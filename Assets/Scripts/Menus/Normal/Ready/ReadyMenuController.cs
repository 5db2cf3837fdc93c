/// <summary>
/// Handles the ready screen's buttons: navigation back, to the shop or to weapon selection, buying
/// consumables or an extra equip box, and starting the level. Navigation handlers disable touch,
/// record the target menu, then hide the ready menu. Purchase handlers compare the price with the
/// player's funds and open a message box, with -1 when funds are short and an item-specific code
/// otherwise.
/// </summary>
public class ReadyMenuController : UnityEngine.MonoBehaviour
{
	public void BackClick()
	{
		AudioManager.INSTANCE.Play("back");
		Menu.SetTouchable(false);
		Menu.targetMenu = MenuIndex.START;
		Menu.INSTANCE.readyMenu.Hide();
	}

	public void ShopClick()
	{
		Menu.SetTouchable(false);
		Menu.targetMenu = MenuIndex.SHOP;
		Menu.INSTANCE.readyMenu.Hide();
	}

	public void GrenadeClick()
	{
		int method = 1;
		int cost = 4;
		// Method 0 compares against cash and method 1 against gold; with method fixed at 1, only
		// the gold balance decides.
		if ((method == 0 && Profile.cash < cost) || (method == 1 && Profile.gold < cost))
		{
			MessageBox.INSTANCE.Show(-1, method, cost);
		}
		else
		{
			MessageBox.INSTANCE.Show(9, method, cost);
		}
	}

	public void BloodBoxClick()
	{
		int method = 1;
		int cost = 3;
		if ((method == 0 && Profile.cash < cost) || (method == 1 && Profile.gold < cost))
		{
			MessageBox.INSTANCE.Show(-1, method, cost);
		}
		else
		{
			MessageBox.INSTANCE.Show(10, method, cost);
		}
	}

	public void GunLockClick()
	{
		int method = 1;
		int cost = 15;
		if ((method == 0 && Profile.cash < cost) || (method == 1 && Profile.gold < cost))
		{
			MessageBox.INSTANCE.Show(-1, method, cost);
		}
		else
		{
			MessageBox.INSTANCE.Show(11, method, cost);
		}
	}

	public void Change1Click()
	{
		Constants.WEAPONMENU_FROM_READY = true;
		Menu.SetTouchable(false);
		Menu.targetMenu = MenuIndex.PRIMITIVE_WEAPON;
		Menu.INSTANCE.readyMenu.Hide();
	}

	public void Change2Click()
	{
		Constants.WEAPONMENU_FROM_READY = true;
		Menu.SetTouchable(false);
		Menu.targetMenu = MenuIndex.PRIMITIVE_WEAPON;
		Menu.INSTANCE.readyMenu.Hide();
	}

	public void LockClick()
	{
		int method = 1;
		// The unlock price depends on how many boxes are already unlocked, so each further box can
		// cost a different amount.
		int cost = Constants.ADDITION_BOX_UNLOCK_COST[Profile.additional_box_count];
		if ((method == 0 && Profile.cash < cost) || (method == 1 && Profile.gold < cost))
		{
			MessageBox.INSTANCE.Show(-1, method, cost);
		}
		else
		{
			MessageBox.INSTANCE.Show(13, method, cost);
		}
	}

	public void PlayClick()
	{
		// A negative weapon id means that slot is empty, so play is refused only when both slots
		// are empty.
		if (Profile.primitive_weapon < 0 && Profile.secondary_weapon < 0)
		{
			MessageBox.INSTANCE.Show(19);
			return;
		}
		LevelAglusType levelAglusType = StageDataManager.selectData.levelAglusType;
		if (levelAglusType == LevelAglusType.LEVEL_MAIN_LINE || levelAglusType == LevelAglusType.LEVEL_BRANCH_LINE)
		{
			int.Parse(StageDataManager.selectData.wordItem.missionIndex.Split('-')[0]);
		}
		// Menu state is reset and the background music stopped before the "_game" scene load
		// starts.
		Menu.ResetState();
		AudioManager.INSTANCE.StopBG();
		LoadingScene.ShowLoadLevel("_game");
	}
}
