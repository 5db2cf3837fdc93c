/// <summary>
/// Displays one buyable bonus item in the medal list: its icon, remaining count, lock state and
/// whether it is equipped. Clicks and presses are forwarded through delegates so the owning list
/// decides what they do.
/// </summary>
public class ReadyMenuMedal : UnityEngine.MonoBehaviour
{
	public delegate void ReadyMenuMedalDelegate(ReadyMenuMedal medal);

	public int index;

	public UISprite spriteItem;

	public UnityEngine.GameObject objLock;

	public UILabel labelNum;

	public ReadyMenuMedalDelegate medalClickDelegate;

	public ReadyMenuMedalDelegate medalDownDelegate;

	private static UnityEngine.Color equipedColor = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1f);

	private static UnityEngine.Color unequipedColor = new UnityEngine.Color(1f, 1f, 1f, 1f);

	private static UnityEngine.Color zeroColor = new UnityEngine.Color(1f, 0.2f, 0.2f, 1f);

	public UnityEngine.Vector3 itemPos => spriteItem.transform.position;

	public void SetLocked(bool isLocked)
	{
		spriteItem.gameObject.SetActive(!isLocked);
		labelNum.gameObject.SetActive(!isLocked);
		objLock.SetActive(isLocked);
	}

	public void SetState(bool isEquiped)
	{
		// Equipped items are greyed out; zero counts later override the label colour with red.
		UnityEngine.Color color = (isEquiped ? equipedColor : unequipedColor);
		spriteItem.color = color;
		labelNum.color = color;
		int count = Profile.additional_count[index];
		labelNum.text = count.ToString();
		// For items with index 0 to 2, a positive count is shown as "O" rather than as the number.
		if (index <= 2 && count > 0)
		{
			labelNum.text = "O";
		}
		if (count <= 0)
		{
			labelNum.color = zeroColor;
		}
	}

	public void ItemClick()
	{
		if (medalClickDelegate != null)
		{
			medalClickDelegate(this);
		}
	}

	public void ItemDown()
	{
		if (medalDownDelegate != null)
		{
			medalDownDelegate(this);
		}
	}
}
