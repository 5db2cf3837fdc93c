/*
 * Animates a row of arrow sprites as a travelling pulse and forwards clicks to clickDelegate.
 */
using UnityEngine;

public class ShopMenuArrow : MonoBehaviour {
	private static float minAlpha = 0f;
	private static float fadeSpeed = 2.5f;
	private static float interval = 1f;
	
	public UISprite[] arrows;
	
	private float arrowNum;
	
	public System.Action clickDelegate;
	
	private float nowTimer = 1f;
	
	void Awake() {
		arrowNum = arrows.Length;
	}
	
	void Update() {
		// The timer t rises 2.5 per second and wraps from 2 to -1. Arrow i peaks at t = (i+1)/n,
		// so with two arrows the peaks fall at 0.5 and 1.
		nowTimer += Time.deltaTime * ShopMenuArrow.fadeSpeed;
		if(nowTimer >= 2f) {
			nowTimer = - interval;
		}
		for(int i=0; i<arrowNum; i++) {
			float alpha = Mathf.Max(interval - Mathf.Abs(nowTimer - (i+1) / arrowNum),minAlpha);
			arrows[i].alpha = alpha;
		}
	}
	
	void OnClick() {
		if(clickDelegate != null) {
			clickDelegate();
		}
	}
}
