/*
 * Base for menus that are shown and hidden by a single panel tweener.
 */
using UnityEngine;

public abstract class PanelMenu : AbsMenu {
	public TweenUIPanel panelTweener;
	
	protected virtual void Awake() {
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "FadeEnd";
	}
	
	public override void Show() {
		gameObject.SetActive(true);
		panelTweener.Play(true);
	}
	
	public override void Hide() {
		panelTweener.Play(false);
	}
	
	/// <summary>
	/// A tween factor near 1 means a show has finished. Near 0 it means a hide has finished, which
	/// deactivates the panel before the hide callback runs.
	/// </summary>
	public void FadeEnd() {
		float factor = panelTweener.tweenFactor;
		if(factor > 0.5f) {
			if(showEndDelegate != null) showEndDelegate();
		}else if(factor < 0.5f) {
			gameObject.SetActive(false);
			if(hideEndDelegate != null) hideEndDelegate();
		}
	}
}
