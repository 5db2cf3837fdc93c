/// <summary>
/// Controls one equip box on the ready screen. Equipping writes the bonus index into the profile's
/// box, then animates the icon from the clicked medal's position into the box and calls EquipEnd
/// when the tween finishes. Unequipping animates the icon back to its medal and, through
/// UnequipEnd, lets the subscriber clear the profile entry. A single TweenPosition on the icon is
/// created once and reused for both directions.
/// </summary>
public class ReadyMenuMedalEquip : UnityEngine.MonoBehaviour
{
	public delegate void ReadyMenuMedalEquipDelegate(ReadyMenuMedalEquip medalEquip);

	public int boxIndex;

	public UnityEngine.GameObject objLock;

	public UISprite spriteItem;

	public ReadyMenuMedalEquipDelegate equipEndDelegate;

	public ReadyMenuMedalEquipDelegate unequipEndDelegate;

	private static UnityEngine.Vector3 spriteTargetPosition = UnityEngine.Vector3.zero;

	private static string iconSpriteNamePrefix = "readymenu_icon_";

	/// <summary>
	/// Indexed by bonus index, so valid indices are 0 to 7; SetAddition and SetAdditionEquip build
	/// the icon name from prefix plus suffix.
	/// </summary>
	private static string[] iconSpriteNameSuffix = new string[8] { "noreload", "armor", "infinity", "dmg", "frate", "cash", "exp", "crit" };

	public void SetLocked(bool isLocked)
	{
		objLock.SetActive(isLocked);
	}

	public void SetAddition(int index)
	{
		// A negative index means the box is empty, so the icon is hidden and no sprite name is
		// built.
		if (index < 0)
		{
			spriteItem.gameObject.SetActive(value: false);
			return;
		}
		spriteItem.spriteName = iconSpriteNamePrefix + iconSpriteNameSuffix[index];
		spriteItem.MakePixelPerfect();
	}

	public void SetAdditionEquip(int index, UnityEngine.Vector3 startPosition)
	{
		Profile.additional_equiped[boxIndex] = index;
		Profile.UpdateAddition();
		// The start point is a world position; flattening z to this box's depth before converting
		// to local space keeps the icon on the box's plane.
		startPosition.z = base.transform.position.z;
		startPosition = base.transform.InverseTransformPoint(startPosition);
		spriteItem.transform.localPosition = startPosition;
		spriteItem.gameObject.SetActive(value: true);
		spriteItem.spriteName = iconSpriteNamePrefix + iconSpriteNameSuffix[index];
		spriteItem.MakePixelPerfect();
		TweenPosition tweenPosition = spriteItem.GetComponent<TweenPosition>();
		if (tweenPosition == null)
		{
			tweenPosition = spriteItem.gameObject.AddComponent<TweenPosition>();
		}
		tweenPosition.from = startPosition;
		tweenPosition.to = spriteTargetPosition;
		tweenPosition.duration = 0.15f;
		tweenPosition.method = UITweener.Method.EaseOut;
		// The tween calls the named method on this object when it finishes, so the method names
		// must match EquipEnd and UnequipEnd.
		tweenPosition.eventReceiver = base.gameObject;
		tweenPosition.callWhenFinished = "EquipEnd";
		tweenPosition.ResetFactor();
		tweenPosition.Play();
		// Refreshing the list right away greys out the medal just equipped, since the profile has
		// already been updated.
		Menu.INSTANCE.readyMenu.medals.Refresh();
		AudioManager.INSTANCE.Play("gun_equip");
	}

	/// <summary>
	/// Unlike equipping, the profile is not changed here; the box is cleared only when the tween
	/// ends and UnequipEnd notifies the subscriber.
	/// </summary>
	public void SetAdditionUnequip(UnityEngine.Vector3 startPosition)
	{
		startPosition.z = base.transform.position.z;
		startPosition = base.transform.InverseTransformPoint(startPosition);
		TweenPosition tweenPosition = spriteItem.GetComponent<TweenPosition>();
		if (tweenPosition == null)
		{
			tweenPosition = spriteItem.gameObject.AddComponent<TweenPosition>();
		}
		tweenPosition.from = spriteTargetPosition;
		tweenPosition.to = startPosition;
		tweenPosition.duration = 0.2f;
		tweenPosition.method = UITweener.Method.EaseOut;
		tweenPosition.eventReceiver = base.gameObject;
		tweenPosition.callWhenFinished = "UnequipEnd";
		tweenPosition.ResetFactor();
		tweenPosition.Play();
		AudioManager.INSTANCE.Play("gun_unequip");
	}

	public void ItemClick()
	{
		int additionIndex = Profile.additional_equiped[boxIndex];
		if (additionIndex < 0)
		{
			UnityEngine.Debug.Log("Item Index smaller than 0");
		}
		else
		{
			// Looks the medal up by the bonus index, so the medals array must be ordered so that
			// each position matches that medal's index.
			SetAdditionUnequip(Menu.INSTANCE.readyMenu.medals.medals[additionIndex].itemPos);
		}
	}

	public void EquipEnd()
	{
		if (equipEndDelegate != null)
		{
			equipEndDelegate(this);
		}
	}

	public void UnequipEnd()
	{
		// The icon is hidden before the callback, so the box is empty by the time the profile is
		// cleared.
		spriteItem.gameObject.SetActive(value: false);
		if (unequipEndDelegate != null)
		{
			unequipEndDelegate(this);
		}
	}
}
