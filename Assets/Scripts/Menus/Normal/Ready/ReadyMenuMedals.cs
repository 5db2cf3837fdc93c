/// <summary>
/// Runs the list of bonus items on the ready screen and decides what a click does. A click does
/// nothing for an equipped item, shows a message for a locked one, offers a purchase when none are
/// left, offers to unlock a box when no box is free, or otherwise equips the item into the free box
/// the profile reports. Pressing an item shows its name and description, swapping the info text
/// with a fade out and fade in.
/// </summary>
public class ReadyMenuMedals : UnityEngine.MonoBehaviour
{
	public ReadyMenuMedal[] medals;

	public UILabel labelInfo;

	/// <summary>
	/// Set just before purchase message 12 opens, holding the item's name and description on a new
	/// line.
	/// </summary>
	public static string infoAdd = string.Empty;

	private string targetText = string.Empty;

	private const string infoText = "点击加成框装备，卸下或者购买加成";

	private void Awake()
	{
		for (int i = 0; i < medals.Length; i++)
		{
			medals[i].medalClickDelegate += MedalClick;
			medals[i].medalDownDelegate += MedalDown;
		}
	}

	public void Show()
	{
		ShowInfoWithoutAnim(infoText);
	}

	public void Refresh()
	{
		bool[] isEquiped = Profile.additional_isEquiped;
		for (int i = 0; i < medals.Length; i++)
		{
			int index = medals[i].index;
			medals[i].SetLocked(Profile.additional_locked[index]);
			medals[i].SetState(isEquiped[index]);
		}
	}

	public void MedalClick(ReadyMenuMedal medal)
	{
		bool[] additional_isEquiped = Profile.additional_isEquiped;
		// Checks run in this order: equipped, then locked, then out of stock, then no free box,
		// then equip.
		if (additional_isEquiped[medal.index])
		{
			return;
		}
		if (Profile.additional_locked[medal.index])
		{
			MessageBox.INSTANCE.Show(128, 0, 0, medal.index);
			return;
		}
		// Unity's bool conversion on the medal is false for a destroyed object.
		if ((bool)medal && Profile.additional_count[medal.index] <= 0)
		{
			int method = 1;
			int cost = Constants.ADDITION_COST[medal.index];
			if ((method == 0 && Profile.cash < cost) || (method == 1 && Profile.gold < cost))
			{
				MessageBox.INSTANCE.Show(-1, method, cost, medal.index);
			}
			else
			{
				infoAdd = "\n" + Constants.ADDITION_NAME[medal.index] + ": " + Constants.ADDITION_INTRO[medal.index];
				MessageBox.INSTANCE.Show(12, method, cost, medal.index);
			}
			return;
		}
		int additional_toEquip_index = Profile.additional_toEquip_index;
		if (additional_toEquip_index < 0)
		{
			// With 5 boxes unlocked no more can be bought, so message 124 is shown instead of a
			// price.
			if (Profile.additional_box_count >= 5)
			{
				MessageBox.INSTANCE.Show(124, 1, 1);
				return;
			}
			int method2 = 1;
			int cost2 = Constants.ADDITION_BOX_UNLOCK_COST[Profile.additional_box_count];
			if ((method2 == 0 && Profile.cash < cost2) || (method2 == 1 && Profile.gold < cost2))
			{
				MessageBox.INSTANCE.Show(125, method2, cost2);
			}
			else
			{
				MessageBox.INSTANCE.Show(13, method2, cost2);
			}
		}
		else
		{
			// A non-negative index names the free box chosen by the profile; the item flies there
			// from its own icon position.
			Menu.INSTANCE.readyMenu.info.medalEquips[additional_toEquip_index].SetAdditionEquip(medal.index, medal.itemPos);
		}
	}

	public void MedalDown(ReadyMenuMedal medal)
	{
		int index = medal.index;
		ShowInfo(Constants.ADDITION_NAME[index] + ": " + Constants.ADDITION_INTRO[index]);
	}

	private void CheckTweener()
	{
		TweenUIAlpha tweenUIAlpha = labelInfo.GetComponent<TweenUIAlpha>();
		if (tweenUIAlpha == null)
		{
			tweenUIAlpha = labelInfo.gameObject.AddComponent<TweenUIAlpha>();
		}
		// The tween is disabled and its receiver set on every call, so each caller starts from a
		// stopped tween that reports back to this object.
		tweenUIAlpha.enabled = false;
		tweenUIAlpha.eventReceiver = base.gameObject;
	}

	private void ShowInfoWithoutAnim(string text)
	{
		labelInfo.text = text;
		CheckTweener();
		TweenUIAlpha alphaTweener = labelInfo.GetComponent<TweenUIAlpha>();
		// Starting from the label's current alpha lets a new fade begin cleanly even if an earlier
		// one was cut off.
		alphaTweener.from = labelInfo.alpha;
		alphaTweener.to = 1f;
		alphaTweener.duration = 0.3f;
		alphaTweener.ResetFactor();
		alphaTweener.ResetStart();
		alphaTweener.Play();
		// Clearing the callback keeps a pending ShowInfoMiddle from replacing this text when the
		// fade ends.
		alphaTweener.callWhenFinished = string.Empty;
	}

	private void ShowInfo(string text)
	{
		targetText = text;
		CheckTweener();
		TweenUIAlpha alphaTweener = labelInfo.GetComponent<TweenUIAlpha>();
		alphaTweener.from = labelInfo.alpha;
		alphaTweener.to = 0f;
		alphaTweener.duration = 0.3f;
		alphaTweener.ResetFactor();
		alphaTweener.ResetStart();
		alphaTweener.Play();
		// When the fade-out ends, ShowInfoMiddle is called by name to swap in targetText and fade
		// back in.
		alphaTweener.callWhenFinished = "ShowInfoMiddle";
	}

	public void ShowInfoMiddle()
	{
		labelInfo.text = targetText;
		TweenUIAlpha alphaTweener = labelInfo.GetComponent<TweenUIAlpha>();
		alphaTweener.from = labelInfo.alpha;
		alphaTweener.to = 1f;
		alphaTweener.duration = 0.3f;
		alphaTweener.ResetFactor();
		alphaTweener.ResetStart();
		alphaTweener.Play();
		// Cleared so the fade-in does not call ShowInfoMiddle again and start a loop.
		alphaTweener.callWhenFinished = string.Empty;
	}
}
