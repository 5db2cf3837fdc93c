/*
 * Runs a menu with two tabs, profile and achievements, and slides between them with one position
 * tween. The chosen tab is stored in Constants.MORE_CHECKED_TAB, with 0 for profile and 1 for
 * achievements. Show opens the stored tab, switching to achievements when one is newly earned, and
 * raises showEndDelegate once the buttons finish appearing. After a hide, hideEndDelegate is
 * raised when the panel fade ends.
 */
using UnityEngine;

public class MoreMenu : AbsMenu {
	
	public TweenUIPanel panelTweener;
	public UITweener[] contentTweener;
	public TweenPosition posTweener;
	public ShopMenuButtons buttons;
	public MoreMenuAchieve achi;
	public MoreMenuProfile prof;
	public UISimpleCheckBox profileCheck;
	public UISimpleCheckBox achieveCheck;


	void Awake(){
		profileCheck.checkDelegate += ProfileClick;
		achieveCheck.checkDelegate += AchieveClick;
		
		buttons.showEndDelegate += BtnShowEnd;
	}
	
	public override void Show(){
		gameObject.SetActive(true);
		panelTweener.Play(true);
		
		Vector3 startPos = Vector3.zero;
		// A new achievement overrides the profile tab, and the change is passed on to
		// Profile.UpdateMoreMenu.
		if(Constants.MORE_CHECKED_TAB == 0){
			if(MoreMenuAchieve.isNewAchieved()){
				achi.Show();
				Constants.MORE_CHECKED_TAB=1;
				Profile.UpdateMoreMenu();
			}else{
				prof.Show();
				// The profile content sits at x 400 and the achievements content at 0.
				startPos = new Vector3(400,0,0);
			}
		}else{
			achi.Show();
		}
		// On opening, the content jumps straight to the tab's position without sliding.
		posTweener.transform.localPosition = startPos;
		
		buttons.Show();
		
		ResetCheck();
	}

	
	
	public override void Hide(){
		panelTweener.Play(false);
		
		if(Constants.MORE_CHECKED_TAB == 0){
			prof.Hide();
		}else{
			achi.Hide();
		}
		
		buttons.Hide();
		
		AudioManager.INSTANCE.Play("slide_in",Vector3.zero,1,1,false);
	}
	
	public void FadeEnd(){
		float fade = panelTweener.alpha;
		// Alpha above 0.5 is a finished show and needs nothing; alpha below 0.5 is a finished
		// hide.
		if(fade>0.5f){
			
		}else if(fade<0.5f){
			if(hideEndDelegate!=null)hideEndDelegate();
			gameObject.SetActive(false);
		}
	}
	
	public void BtnShowEnd(){
		if(showEndDelegate!=null)showEndDelegate();
	}
	

	
	void ProfileClick(){
		prof.ShowFromInner();
		achi.Hide();
		Constants.MORE_CHECKED_TAB = 0;
		
		// The slide starts from the current position, so a click in the middle of a slide
		// continues from where the content is.
		posTweener.from = posTweener.transform.localPosition;
		posTweener.to = new Vector3(400,0,0);
		
		posTweener.ResetFactor();
		posTweener.Play(true);
		
		ResetCheck();
	}
	
	void AchieveClick(){
		prof.Hide();
		achi.ShowFromInner();
		Constants.MORE_CHECKED_TAB = 1;
		
		posTweener.from = posTweener.transform.localPosition;
		posTweener.to = new Vector3(0,0,0);
		
		posTweener.ResetFactor();
		posTweener.Play(true);
		
		ResetCheck();
	}
	
	void ResetCheck(){
		if(Constants.MORE_CHECKED_TAB == 0){
			// Keeps both checkboxes in step with the stored tab, so exactly one of them is
			// checked.
			profileCheck.SetChecked(true);
			achieveCheck.SetChecked(false);
		}else{
			profileCheck.SetChecked(false);
			achieveCheck.SetChecked(true);
		}
	}
}
