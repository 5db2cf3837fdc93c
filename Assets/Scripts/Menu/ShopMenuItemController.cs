/*
 * Slides a shop item in or out horizontally by slideOffset using a position tweener added on first
 * use, or shows and hides it instantly. The first CheckTweener records the rest position that
 * every slide returns to. isShown tracks the goal state, and SlideEnd deactivates the object after
 * a slide out.
 */
using UnityEngine;

public class ShopMenuItemController : MonoBehaviour {
	public float slideOffset = 1000f;
	public float slideDuration = 0.3f;
	
	private TweenPosition posTweener;
	private Vector3 startPos;
	private bool isShown;
	
	private void CheckTweener() {
		if(posTweener == null) {
			startPos = transform.localPosition;
			posTweener = gameObject.AddComponent<TweenPosition>();
			posTweener.method = UITweener.Method.EaseInOut;
			posTweener.eventReceiver = gameObject;
			posTweener.callWhenFinished = "SlideEnd";
			posTweener.enabled = false;
		}
	}
	
	public void Show() {
		CheckTweener();
		posTweener.enabled = false;
		transform.localPosition = startPos;
		isShown = true;
		gameObject.SetActive(true);
	}
	
	public void Hide() {
		CheckTweener();
		posTweener.enabled = false;
		transform.localPosition = startPos;
		isShown = false;
		gameObject.SetActive(false);
	}
	
	public void ShowFromLeft() {
		Slide(-slideOffset, true);
	}
	
	public void ShowFromRight() {
		Slide(slideOffset, true);
	}
	
	public void HideToLeft() {
		Slide(-slideOffset, false);
	}
	
	public void HideToRight() {
		Slide(slideOffset, false);
	}
	
	private void Slide(float offset, bool show) {
		CheckTweener();
		// Sliding out an item that is already hidden just resets it and skips the animation.
		if(!show && !isShown) {
			Hide();
			return;
		}
		isShown = show;
		gameObject.SetActive(true);
		
		Vector3 side = startPos + new Vector3(offset, 0f, 0f);
		// A show starts at the side, but a hide starts wherever the item is now, so an interrupted
		// slide does not jump.
		posTweener.from = show ? side : transform.localPosition;
		posTweener.to = show ? startPos : side;
		posTweener.duration = slideDuration;
		posTweener.ResetFactor();
		posTweener.Play(true);
	}
	
	private void SlideEnd() {
		if(!isShown) {
			gameObject.SetActive(false);
		}
	}
}
