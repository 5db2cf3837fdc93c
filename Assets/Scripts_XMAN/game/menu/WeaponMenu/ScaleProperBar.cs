/*
 * Sets the object's local x scale to maxLength times the value clamped to 0..1.
 */
using UnityEngine;

public class ScaleProperBar : MonoBehaviour {
	public float maxLength;
	
	public void SetValue(float value) {
		Vector3 scale = transform.localScale;
		scale.x = Mathf.Clamp01(value) * maxLength;
		transform.localScale = scale;
	}
}
