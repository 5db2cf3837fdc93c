/*
 * Forwards NGUI's OnClick to clickDelegate, but only while the button is enabled. Disabling
 * multiplies each child widget's RGB by 0.5 and turns off the collider so clicks no longer reach
 * the button.
 */
using UnityEngine;

public class UISimpleButton : MonoBehaviour {
	public System.Action clickDelegate;
	private static float disabledDarken = 0.5f;
	
	private bool mEnabled = true;
	private UIWidget[] widgets;
	private Color[] colors;
	
	public bool isEnabled {
		get { return mEnabled; }
	}
	
	void OnClick() {
		if(mEnabled && clickDelegate != null) {
			clickDelegate();
		}
	}
	
	public void SetEnabled(bool isEnabled) {
		// The base colours are captured once, on the first call, so later disable calls scale from
		// them and never darken twice.
		if(widgets == null) {
			widgets = GetComponentsInChildren<UIWidget>(true);
			colors = new Color[widgets.Length];
			for(int i=0; i<widgets.Length; i++) {
				colors[i] = widgets[i].color;
			}
		}
		mEnabled = isEnabled;
		float k = isEnabled ? 1f : disabledDarken;
		for(int i=0; i<widgets.Length; i++) {
			Color c = colors[i];
			// Alpha comes from the widget's current value, so a running fade is not undone.
			widgets[i].color = new Color(c.r * k, c.g * k, c.b * k, widgets[i].alpha);
		}
		Collider col = GetComponent<Collider>();
		if(col != null) {
			col.enabled = isEnabled;
		}
	}
}
