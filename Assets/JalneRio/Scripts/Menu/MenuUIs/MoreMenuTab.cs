/*
 * Base for more menu tabs that fade in and out through a tweener added on first use; subclasses
 * fill their content in Refresh, which runs before each fade in, and ShowFromInner delays that
 * fade.
 */
using UnityEngine;

public abstract class MoreMenuTab : MonoBehaviour {
	private static float fadeDuration = 0.3f;
	private static float innerDelay = 0.15f;
	
	private TweenUIPanel fadeTweener;
	
	public void Show() {
		FadeIn(0f);
	}
	
	public void ShowFromInner() {
		FadeIn(innerDelay);
	}
	
	public void Hide() {
		CheckTweener();
		fadeTweener.delay = 0f;
		fadeTweener.Play(false);
	}
	
	private void FadeIn(float delay) {
		gameObject.SetActive(true);
		Refresh();
		CheckTweener();
		fadeTweener.delay = delay;
		fadeTweener.ResetStart();
		fadeTweener.ResetFactor();
		fadeTweener.Play(true);
	}
	
	private void CheckTweener() {
		if(fadeTweener == null) {
			fadeTweener = gameObject.AddComponent<TweenUIPanel>();
			fadeTweener.duration = fadeDuration;
			fadeTweener.eventReceiver = gameObject;
			fadeTweener.callWhenFinished = "FadeEnd";
			fadeTweener.enabled = false;
		}
	}
	
	/// <summary>
	/// Runs when either fade ends; a low alpha means it was a fade out, so the tab deactivates.
	/// </summary>
	private void FadeEnd() {
		if(fadeTweener.alpha < 0.5f) {
			gameObject.SetActive(false);
		}
	}
	
	protected abstract void Refresh();
}
