/*
 * Shows a starter reward box that grants grenades, blood boxes, cash and gold when either button
 * closes it, and hands over to the tutorial once the fade-out ends.
 */
using UnityEngine;

public class FreshRewardMessageBox : MonoBehaviour {
	
	public static FreshRewardMessageBox INSTANCE;
	
	public TweenUIPanel panelTweener;
	public TweenScale scaleTweener;
	
	private bool confirmed;
	
	/// <summary>
	/// Registers the static instance and starts hidden until Show is called.
	/// </summary>
	void Awake(){
		INSTANCE = this;
		gameObject.SetActive(false);
	}
	
	public void Show(){
		gameObject.SetActive(true);
		confirmed = false;
		AudioManager.INSTANCE.Play("toast");
		ResetFactor();
		panelTweener.Play(true);
		scaleTweener.Play(true);
	}
	
	public void Hide(){
		panelTweener.Play(false);
		scaleTweener.Play(false);
	}
	
	private void ResetFactor(){
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		scaleTweener.ResetStart();
		scaleTweener.ResetFactor();
	}
	
	/// <summary>
	/// confirmed stops a second click from granting the reward twice; Show resets it.
	/// </summary>
	private void Confirm(){
		if (confirmed)
			return;
		confirmed = true;
		Profile.grenadeNum += 3;
		Profile.bloodboxNum += 3;
		Profile.UpdateCash(5000);
		Profile.UpdateGold(10);
		Profile.UpdateAddition();
		Menu.INSTANCE.topbar.UpdateMoney();
	}
	
	public void OKClick(){
		Confirm();
		Hide();
	}
	
	public void CancelClick(){
		Confirm();
		Hide();
	}
	
	/// <summary>
	/// A tweenFactor above 0.5 means the box is still mostly open, so nothing happens. Otherwise
	/// the tutorial is shown and the box is deactivated.
	/// </summary>
	public void FadeEnd(){
		float rate = panelTweener.tweenFactor;
		if (rate > 0.5f){
			//hide
		}else{
			TutorialController.INSTANCE.Show();
			gameObject.SetActive(false);
		}
	}
}
