/*
 * Tweens the alpha of the UIWidget on this object. The alpha property returns the value at the
 * tween's current factor without applying it.
 */
using UnityEngine;

public class TweenUIAlpha : UITweener {
	public float from = 0f;
	public float to = 1f;
	
	public float alpha {
		get { return Mathf.Lerp(from, to, tweenFactor); }
	}
	
	protected override void OnUpdate(float factor, bool isFinished) {
		GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, factor);
	}
}
