/*
 * Fades the object's UIPanel alpha when it has a panel. Without a panel, it sets the same alpha on
 * every child UIWidget, inactive ones included.
 */
using UnityEngine;

public class TweenUIPanel : UITweener {
	public float from = 0f;
	public float to = 1f;
	
	public float alpha {
		get { return Mathf.Lerp(from, to, tweenFactor); }
	}
	
	protected override void OnUpdate(float factor, bool isFinished) {
		float value = Mathf.Lerp(from, to, factor);
		UIPanel panel = GetComponent<UIPanel>();
		if(panel != null) {
			panel.alpha = value;
			return;
		}
		// The widget search runs again on every update, so widgets added during the fade also
		// fade.
		UIWidget[] widgets = GetComponentsInChildren<UIWidget>(true);
		for(int i=0; i<widgets.Length; i++) {
			widgets[i].alpha = value;
		}
	}
}
