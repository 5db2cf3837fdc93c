/*
 * Shows the two equipped guns as sprites and lets either slot be switched. A change writes the
 * profile slot, calls the profile's weapon update, redraws both sprites and then plays an equip
 * sound.
 */
using UnityEngine;

public class MessageWeaponChange : MonoBehaviour {
	
	public UISprite sprite1;
	public UISprite sprite2;
	
	public void Refresh(){
		// The sprite name is "gun" followed by the slot's weapon index, so index 3 gives "gun3".
		sprite1.spriteName = "gun"+Profile.primitive_weapon;
		sprite2.spriteName = "gun"+Profile.secondary_weapon;
		
		// Resizes each sprite to the native pixel size of its new image.
		sprite1.MakePixelPerfect();
		sprite2.MakePixelPerfect();
	}
	
	public void Change1(int gunIndex){
		Profile.primitive_weapon = gunIndex;
		
		Profile.UpdateWeapon();
		
		Refresh();
		
		AudioManager.INSTANCE.Play("gun_equip");
	}
	
	public void Change2(int gunIndex){
		Profile.secondary_weapon = gunIndex;
		
		Profile.UpdateWeapon();
		
		Refresh();
		
		AudioManager.INSTANCE.Play("gun_equip");
	}
	
}
