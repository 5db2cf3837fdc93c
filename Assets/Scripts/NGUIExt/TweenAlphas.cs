/*
 * Tweens the alpha of every UIWidget under this object, inactive ones included, between from and
 * to.
 */
using UnityEngine;

public class TweenAlphas : UITweener {
	public float from = 1f;
	public float to = 0f;
	private UIWidget[] widgets;
	
	protected override void OnUpdate(float factor, bool isFinished) {
		// The widget list is gathered on the first update and again only while it is empty.
		if(widgets == null || widgets.Length == 0) {
			widgets = GetComponentsInChildren<UIWidget>(true);
		}
		float value = Mathf.Lerp(from, to, factor);
		for(int i=0; i<widgets.Length; i++) {
			widgets[i].alpha = value;
		}
	}
}
