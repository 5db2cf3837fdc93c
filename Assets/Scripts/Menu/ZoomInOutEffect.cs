/*
 * One-shot scale pulse: over 0.3 seconds the object grows to scale times its base size and back,
 * and the peak action runs once at the midpoint.
 */
using UnityEngine;

public class ZoomInOutEffect : MonoBehaviour {
	private static float duration = 0.3f;
	
	private float scale;
	private Vector3 baseScale;
	private float timer;
	private bool isDone;
	private System.Action peakAction;
	
	public static ZoomInOutEffect Play(GameObject go, float scale) {
		ZoomInOutEffect effect = go.GetComponent<ZoomInOutEffect>();
		// A running effect is reused: its pending peak action fires at once, and the timer
		// restarts from the base scale it first recorded.
		if(effect == null || effect.isDone) {
			effect = go.AddComponent<ZoomInOutEffect>();
			effect.baseScale = go.transform.localScale;
		}else {
			effect.FirePeak();
		}
		effect.scale = scale;
		effect.timer = 0f;
		return effect;
	}
	
	public void SetEvent(System.Action action) {
		peakAction = action;
	}
	
	void Update() {
		timer += Time.deltaTime;
		float half = duration * 0.5f;
		if(timer < half) {
			transform.localScale = baseScale * Mathf.Lerp(1f, scale, timer / half);
			return;
		}
		FirePeak();
		if(timer < duration) {
			transform.localScale = baseScale * Mathf.Lerp(scale, 1f, (timer - half) / half);
		}else {
			transform.localScale = baseScale;
			isDone = true;
			Destroy(this);
		}
	}
	
	private void FirePeak() {
		if(peakAction != null) {
			// The action is cleared before it is called, so it runs only once even if it restarts
			// the effect.
			System.Action action = peakAction;
			peakAction = null;
			action();
		}
	}
}
