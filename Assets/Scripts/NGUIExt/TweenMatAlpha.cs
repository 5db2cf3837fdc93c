/*
 * Tweens only the alpha of the renderer material's _Color and leaves its RGB unchanged.
 */
using UnityEngine;

public class TweenMatAlpha : UITweener {
	public float from = 0f;
	public float to = 1f;
	
	protected override void OnUpdate(float factor, bool isFinished) {
		// renderer.material gives this renderer its own material instance, so other objects
		// sharing the material keep their alpha.
		Material mat = renderer.material;
		Color color = mat.GetColor("_Color");
		color.a = Mathf.Lerp(from, to, factor);
		mat.SetColor("_Color", color);
	}
}
