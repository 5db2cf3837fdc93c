/// <summary>
/// Shows one weapon slot on the ready screen, choosing by index which profile weapon to display.
/// Index 0 or below shows the primary weapon and any higher index the secondary; an empty slot
/// (negative id) hides the gun sprite and shows the equip text, otherwise the sprite and the change
/// text.
/// </summary>
public class ReadyMenuGun : UnityEngine.MonoBehaviour
{
	public int index;

	public UnityEngine.GameObject objLock;

	public UnityEngine.Transform transGun;

	public UISprite spriteGun;

	public UnityEngine.GameObject objButton;

	public UILabel labelName;

	public UISprite spriteChange;

	public void Refresh()
	{
		if (index <= 0)
		{
			objLock.SetActive(value: false);
			if (Profile.primitive_weapon < 0)
			{
				spriteGun.gameObject.SetActive(value: false);
				labelName.text = "装备";
			}
			else
			{
				spriteGun.gameObject.SetActive(value: true);
				// The sprite name is built from the weapon id, e.g. weapon 3 gives "gun3";
				// MakePixelPerfect then resizes it to the new sprite.
				spriteGun.spriteName = "gun" + Profile.primitive_weapon;
				spriteGun.MakePixelPerfect();
				labelName.text = "更换武器";
			}
		}
		else if (Profile.secondary_weapon < 0)
		{
			objLock.SetActive(value: false);
			spriteGun.gameObject.SetActive(value: false);
			objButton.SetActive(value: true);
			labelName.gameObject.SetActive(value: true);
			spriteChange.gameObject.SetActive(value: true);
			labelName.text = "装备";
		}
		else
		{
			objLock.SetActive(value: false);
			spriteGun.gameObject.SetActive(value: false);
			objButton.SetActive(value: true);
			labelName.gameObject.SetActive(value: true);
			spriteChange.gameObject.SetActive(value: true);
			spriteGun.gameObject.SetActive(value: true);
			spriteGun.spriteName = "gun" + Profile.secondary_weapon;
			spriteGun.MakePixelPerfect();
			labelName.text = "更换武器";
		}
	}

	public void LockClick()
	{
	}

	public void ButtonClick()
	{
	}
}
