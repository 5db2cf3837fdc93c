/*
 * Plays the shop buttons' tweens forward or backward and reports when each direction finishes.
 */
using UnityEngine;
using System;

public class ShopMenuButtons : MonoBehaviour {
	
	public UITweener[] contentTweeners;
	
	public System.Action showEndDelegate;
	public System.Action hideEndDelegate;
	
	public void Show() {
		gameObject.SetActive(true);
		for(int i=0; i<contentTweeners.Length; i++) {
			contentTweeners[i].ResetStart();
			contentTweeners[i].ResetFactor();
			contentTweeners[i].Play(true);
		}
	}
	
	public void Hide() {
		for(int i=0; i<contentTweeners.Length; i++) {
			contentTweeners[i].Play(false);
		}
	}
	
	public void FadeEnd() {
		// The direction is read from the first tweener's factor: above 0.5 counts as shown, below
		// 0.5 as hidden, and exactly 0.5 triggers neither.
		float factor = contentTweeners[0].tweenFactor;
		if(factor > 0.5f) {
			ShowEnd();
		}else if(factor < 0.5f){
			HideEnd();
		}
	}
	
	private void ShowEnd() {
		if(showEndDelegate != null) {
			showEndDelegate();
		}
	}
	
	private void HideEnd() {
		if(hideEndDelegate != null) {
			hideEndDelegate();
		}
		gameObject.SetActive(false);
	}
	
}
