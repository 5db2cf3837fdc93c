/*
 * One item of the settings fan. Awake records the item's scene position as its open target, finds
 * the background and icon sprites, builds alpha and position tweens, and deactivates the item.
 * ShowDelay and HideDelay arm a countdown that Update turns into Show or Hide, which play the
 * tweens forward, from the parent origin to the target, or backward. Tween finish callbacks report
 * back through showEndDelegate and hideEndDelegate. settingType chooses the icon and the click
 * action, and Refresh matches the icon to the stored Profile flag.
 */
using UnityEngine;

public class FirstpageSettingsItem : MonoBehaviour {
	const string bgSpriteName = "BgSprite";
	const string iconSpriteName = "IconSprite";
	
	const float tweenPosTime = 0.3f;
	const float tweenAlphaTime = 0.3f;
	
	public SettingType settingType;
	
	UISprite bgSprite;
	UISprite iconSprite;
	
	TweenUIAlpha bgAlphaTweener;
	TweenUIAlpha iconAlphaTweener;
	TweenPosition posTweener;
	
	Vector3 targetPos;
	
	float delay;
	
	bool isToShow;
	bool isToHide;
	
	public System.Action showEndDelegate;
	public System.Action hideEndDelegate;
		
	// Use this for initialization
	void Awake () {
		// Items are laid out in their open positions in the scene; SetOrigin then collapses them
		// to the parent origin.
		targetPos = transform.localPosition;
		
		UISprite[] sprites = gameObject.GetComponentsInChildren<UISprite>();
		for(int i = 0; i < sprites.Length; i++){
			string name = sprites[i].gameObject.name;
			if(name.Equals(bgSpriteName)){
				bgSprite = sprites[i];
			}
			else{
				// Any child sprite not named BgSprite becomes the icon; if there are several, the
				// last one found wins.
				iconSprite = sprites[i];
			}
		}
		
		SetOrigin();
		
		bgAlphaTweener = bgSprite.gameObject.AddComponent<TweenUIAlpha>();
		bgAlphaTweener.from = 0;
		bgAlphaTweener.to = 1;
		bgAlphaTweener.duration = tweenAlphaTime;
		bgAlphaTweener.method = UITweener.Method.EaseInOut;
		// The background fade carries the show-end callback and the position tween carries the
		// hide-end callback. Both run in either direction, so ShowEnd and HideEnd check alpha to
		// tell which way the tween just went.
		bgAlphaTweener.callWhenFinished = "ShowEnd";
		bgAlphaTweener.eventReceiver = gameObject;
		bgAlphaTweener.enabled = false;
		
		iconAlphaTweener = iconSprite.gameObject.AddComponent<TweenUIAlpha>();
		iconAlphaTweener.from = 0;
		iconAlphaTweener.to = 1;
		iconAlphaTweener.duration = tweenAlphaTime;
		iconAlphaTweener.method = UITweener.Method.EaseInOut;
		iconAlphaTweener.enabled = false;
		
		posTweener = gameObject.AddComponent<TweenPosition>();
		posTweener.from = Vector3.zero;
		posTweener.to = targetPos;
		posTweener.duration = tweenPosTime;
		posTweener.method = UITweener.Method.EaseInOut;
		posTweener.callWhenFinished = "HideEnd";
		posTweener.eventReceiver = gameObject;
		posTweener.enabled = false;
		
		// Items start inactive; ShowDelay or Show activates them.
		gameObject.SetActive(false);
	}
	
	public void SetOrigin(){
		transform.localPosition = Vector3.zero;	
		SetAlpha(0);
	}
		
	public void SetTarget(){
		transform.localPosition = targetPos;		
		SetAlpha(1);
	}
	
	void SetAlpha(float alpha){
		bgSprite.alpha = alpha;
		iconSprite.alpha = alpha;
	}
	
	public void ShowDelay(float d){
		// Activating first lets Update run so the delay can count down.
		gameObject.SetActive(true);
		delay = d;
		isToShow = true;
		isToHide = false;
	}
	
	public void HideDelay(float d){
		delay = d;
		isToShow = false;
		isToHide = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(isToShow || isToHide){
			// The frame time is subtracted each frame; a zero delay fires on the first Update.
			delay -= Time.deltaTime;
			if(delay <= 0){
				if(isToShow){
					isToShow = false;
					Show();
				}
				else{
					isToHide = false;
					Hide();
				}
			}
		}
	}
	
	public void Show(){
		gameObject.SetActive(true);
		
		Refresh();
		
		bgAlphaTweener.ResetStart();
		
		// Show fades more slowly than the Awake settings, and the background begins 0.2 s after
		// the icon and the slide.
		bgAlphaTweener.duration = 0.5f;
		bgAlphaTweener.delay = 0.2f;
		
		iconAlphaTweener.duration = 0.5f;
		
		posTweener.duration = 0.3f;
		
		bgAlphaTweener.Play(true);
		iconAlphaTweener.Play(true);
		posTweener.Play(true);	
	}
	
	public void Hide(){
		// On hide the background fades fastest (0.12 s), then the icon (0.2 s), while the item
		// slides back over 0.3 s.
		bgAlphaTweener.duration = 0.12f;
		iconAlphaTweener.duration = 0.2f;
		posTweener.duration = 0.3f;
		
		bgAlphaTweener.Play(false);
		iconAlphaTweener.Play(false);
		posTweener.Play(false);
	}
	
	public void ResetFactor(){
		bgAlphaTweener.ResetFactor();
		iconAlphaTweener.ResetFactor();
		posTweener.ResetFactor();
		gameObject.SetActive(false);
	}
	
	public void ShowEnd(){
		// Passes only after the forward fade, which ends near alpha 1; the reverse fade ends near
		// 0 and is ignored.
		if(bgSprite.alpha > 0.5f){
			if(showEndDelegate != null)
				showEndDelegate();
		}
	}
	
	public void HideEnd(){
		// Passes only after the backward run, when the icon alpha is below half; the item then
		// deactivates before it notifies.
		if(iconAlphaTweener.alpha < 0.5f){
			gameObject.SetActive(false);
			if(hideEndDelegate != null)
				hideEndDelegate();
		}
	}
	
	void Refresh(){
		switch(settingType){
		case SettingType.MUSIC:
			if(Profile.musicEnable){
				iconSprite.spriteName = "firstpage_setting_music_on";
			}
			else{
				iconSprite.spriteName = "firstpage_setting_music_off";
			}
			iconSprite.MakePixelPerfect();
			break;
		case SettingType.SOUND:
			if(Profile.soundEnable){
				iconSprite.spriteName = "firstpage_setting_sound_on";
			}			
			else{
				iconSprite.spriteName = "firstpage_setting_sound_off";
			}
			iconSprite.MakePixelPerfect();
			break;
		case SettingType.NOTIFICATION:
			if(Profile.notificationEnable){
				iconSprite.spriteName = "firstpage_setting_noti_on";
			}
			else{
				iconSprite.spriteName = "firstpage_setting_noti_off";
			}
			iconSprite.MakePixelPerfect();
			break;
		}
	}
	
	/// <summary>
	/// MUSIC and SOUND flip and save their Profile flag, while the other types open a web view,
	/// mail or a message box.
	/// </summary>
	public void OnClick(){
		AudioManager.INSTANCE.Play("set");
		
		switch(settingType){
		case SettingType.MUSIC:
			// The flag is flipped and saved before Refresh so the icon shows the new value.
			Profile.musicEnable = ! Profile.musicEnable;
			Profile.UpdateSettings();
			if(Profile.musicEnable){
				AudioManager.INSTANCE.PlayBG("firstpage");
			}
			else{
				AudioManager.INSTANCE.StopBG();
			}
			Refresh();
			if(Profile.musicEnable){
				Toast.Show("Music On", 5);	
			}
			else{
				Toast.Show("Music Off", 5);
			}
			break;
		case SettingType.SOUND:
			Profile.soundEnable = !Profile.soundEnable;
			Profile.UpdateSettings();
			Refresh();
			if(Profile.soundEnable){
				Toast.Show("Sound On", 5);
			}
			else{
				Toast.Show("Sound Off", 5);	
			}
			break;
		case SettingType.NOTIFICATION:
			CPaymentUtil.CallMethod("ShowWebView");
			break;
		case SettingType.MAIL:
			MailUtil.SendMail();
			break;
		case SettingType.HELP:
			MessageBox.INSTANCE.Show(MessageBox.TAG_GAME_INFO, 1, 1, 1);
			break;
		case SettingType.FACEBOOK:
			MessageBox.INSTANCE.Show(MessageBox.TAG_CONTACT_US, 1, 1, 1);
			break;
		}
	}
}
