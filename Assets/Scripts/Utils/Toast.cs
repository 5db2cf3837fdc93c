using UnityEngine;

// A short message shown on the scene's "Toast" label (if any), which fades out after the given seconds.
public static class Toast {
	public static void Show(string text, int duration) {
		GameObject go = GameObject.Find("Toast");
		// Scenes without a Toast object drop the message.
		if (go == null) {
			return;
		}
		UILabel label = go.GetComponent<UILabel>();
		label.text = text;
		label.alpha = 1f;
		TweenUIAlpha fade = go.GetComponent<TweenUIAlpha>();
		if (fade == null) {
			fade = go.AddComponent<TweenUIAlpha>();
		}
		fade.from = 1f;
		fade.to = 0f;
		// The label stays fully visible for duration seconds, then fades over half a second.
		fade.delay = duration;
		fade.duration = 0.5f;
		fade.ResetFactor();
		fade.ResetStart();
		fade.Play(true);
	}
}
