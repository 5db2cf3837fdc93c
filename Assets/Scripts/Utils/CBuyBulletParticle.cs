/*
 * Floating label text. Show restarts a one-second animation in which the label rises 80 units from
 * where it started and fades out. Then the object deactivates itself, and a negative time marks it
 * idle.
 */
using UnityEngine;

public enum CShowDismissState {
	Show,
	Dismissing,
	Dismiss
}

public class CBuyBulletParticle : MonoBehaviour {

	const float duration = 1f;
	const float rise = 80f;

	UILabel label;
	Vector3 origin;
	float time = -1f;

	void Awake() {
		label = GetComponent<UILabel>();
		// The start position is captured once in Awake, so every Show restarts from the same
		// place.
		origin = transform.localPosition;
	}

	public void Show(string text) {
		gameObject.SetActive(true);
		transform.localPosition = origin;
		label.text = text;
		label.alpha = 1f;
		time = 0f;
	}

	void Update() {
		if (time < 0f) {
			return;
		}
		time += Time.deltaTime;
		// At 0.5 seconds the label is 40 units up with alpha 0.5; from 1 second on, factor stays
		// clamped at 1.
		float factor = Mathf.Clamp01(time / duration);
		transform.localPosition = origin + new Vector3(0f, rise * factor, 0f);
		label.alpha = 1f - factor;
		if (factor >= 1f) {
			time = -1f;
			gameObject.SetActive(false);
		}
	}
}
