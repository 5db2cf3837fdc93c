/*
 * Opens and closes a fan of settings items, starting each item 0.05 s after the previous one and
 * swapping the on and off buttons. Clicks are locked while the fan animates and unlocked when the
 * last item in the array reports that its show or hide tween has ended.
 */
using UnityEngine;

public class FirstpageSettingsController : MonoBehaviour {
	public GameObject buttonSettingOn;
	public GameObject buttonSettingOff;
	public FirstpageSettingsItem[] settingItems;
	
	bool enableClick = true;
	
	// Use this for initialization
	void Awake () {
		// Only the last item is hooked because it gets the largest delay, so its end marks the
		// whole group as finished; settingItems must not be empty.
		settingItems[settingItems.Length - 1].showEndDelegate += ShowEnd;
		settingItems[settingItems.Length - 1].hideEndDelegate += HideEnd;
	}
	
	void ShowEnd(){
		enableClick = true;
	}
	
	void HideEnd(){
		enableClick = true;
	}
	
	public void SettingOnClick(){
		if(enableClick == false)
			return;
		
		enableClick = false;
		
		for(int i = 0; i < settingItems.Length; i++){
			// Item i waits i * 0.05 s, so the fourth item (i = 3) starts after 0.15 s.
			settingItems[i].ShowDelay(i * 0.05f);
		}		
		
		buttonSettingOn.SetActive(false);
		buttonSettingOff.SetActive(true);	
		
		AudioManager.INSTANCE.Play("show");
	}
	
	public void SettingOffClick(){
		if(enableClick == false)
			return;
		
		enableClick = false;
		
		for(int i = 0; i < settingItems.Length; i++){
			settingItems[i].HideDelay(i * 0.05f);
		}		
		
		buttonSettingOn.SetActive(true);
		buttonSettingOff.SetActive(false);
		
		AudioManager.INSTANCE.Play("close");
	}
	
	/// <summary>
	/// Starts every item hiding at once, with no sound, and leaves enableClick unchanged.
	/// </summary>
	public void Hide(){
		for(int i = 0; i < settingItems.Length; i++){
			settingItems[i].HideDelay(0);
		}		
		
		buttonSettingOn.SetActive(true);
		buttonSettingOff.SetActive(false);
	}
	
	/// <summary>
	/// Returns every item to its rewound, inactive state and accepts clicks again.
	/// </summary>
	public void Show(){
		for(int i = 0; i < settingItems.Length; i++){
			settingItems[i].ResetFactor();
		}
		
		enableClick = true;
	}
}
