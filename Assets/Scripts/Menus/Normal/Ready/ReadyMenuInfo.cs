/// <summary>
/// Keeps the ready screen's loadout panel in step with the profile: the equip boxes, both gun slots
/// and the grenade and blood box counts. Awake subscribes to every box's equip and unequip
/// callbacks. When an unequip animation finishes, the box is cleared in the profile and the medal
/// list is refreshed.
/// </summary>
public class ReadyMenuInfo : UnityEngine.MonoBehaviour
{
	public ReadyMenuMedalEquip[] medalEquips;

	public ReadyMenuGun gun1;

	public ReadyMenuGun gun2;

	public UILabel grenadeLabel;

	public UILabel bloodboxLabel;

	private static UnityEngine.Color zeroColor = new UnityEngine.Color(1f, 0.2f, 0.2f, 1f);

	private void Awake()
	{
		for (int i = 0; i < medalEquips.Length; i++)
		{
			medalEquips[i].equipEndDelegate += MedalEquipEnd;
			medalEquips[i].unequipEndDelegate += MedalUnequipEnd;
		}
	}

	public void Refresh()
	{
		for (int i = 0; i < medalEquips.Length; i++)
		{
			// Boxes whose index is at or above the unlocked count stay locked; e.g. with 2
			// unlocked, boxes 0 and 1 are open and 2 upward are locked.
			medalEquips[i].SetLocked(medalEquips[i].boxIndex >= Profile.additional_box_count);
			medalEquips[i].SetAddition(Profile.additional_equiped[medalEquips[i].boxIndex]);
		}
		gun1.Refresh();
		gun2.Refresh();
		grenadeLabel.text = "*" + Profile.grenadeNum;
		bloodboxLabel.text = "*" + Profile.bloodboxNum;
		// Counts of zero or below are drawn in the red zeroColor as a warning.
		if (Profile.grenadeNum <= 0)
		{
			grenadeLabel.color = zeroColor;
		}
		else
		{
			grenadeLabel.color = UnityEngine.Color.white;
		}
		if (Profile.bloodboxNum <= 0)
		{
			bloodboxLabel.color = zeroColor;
		}
		else
		{
			bloodboxLabel.color = UnityEngine.Color.white;
		}
	}

	public void UpdateGrenade()
	{
		// The label text is updated only when the zoom effect fires its event, so the number
		// changes during the animation rather than before it.
		ZoomInOutEffect zoomInOutEffect = ZoomInOutEffect.Play(grenadeLabel.gameObject, 1.5f);
		zoomInOutEffect.SetEvent(SetGrenade);
	}

	private void SetGrenade()
	{
		// White is set without checking for zero, unlike Refresh.
		grenadeLabel.color = UnityEngine.Color.white;
		grenadeLabel.text = "*" + Profile.grenadeNum;
	}

	public void UpdateBloodBox()
	{
		ZoomInOutEffect zoomInOutEffect = ZoomInOutEffect.Play(bloodboxLabel.gameObject, 1.5f);
		zoomInOutEffect.SetEvent(SetBloodBox);
	}

	public void SetBloodBox()
	{
		bloodboxLabel.color = UnityEngine.Color.white;
		bloodboxLabel.text = "*" + Profile.bloodboxNum;
	}

	public void MedalEquipEnd(ReadyMenuMedalEquip medalEquip)
	{
	}

	public void MedalUnequipEnd(ReadyMenuMedalEquip medalEquip)
	{
		// -1 marks the box as empty, the same value SetAddition treats as nothing to show.
		Profile.additional_equiped[medalEquip.boxIndex] = -1;
		Profile.UpdateAddition();
		Menu.INSTANCE.readyMenu.medals.Refresh();
	}
}
