/*
 * Tweens the object's local position and its UIPanel clip range together, each linearly between
 * its from and to values.
 */
using UnityEngine;

public class TweenDraggablePanel : UITweener {
	public Vector3 fromPos;
	public Vector3 toPos;
	public Vector4 fromRange;
	public Vector4 toRange;
	
	protected override void OnUpdate(float factor, bool isFinished) {
		transform.localPosition = Vector3.Lerp(fromPos, toPos, factor);
		// The clip range is blended by hand: factor 0.25 gives 0.75 of fromRange plus 0.25 of
		// toRange.
		GetComponent<UIPanel>().clipRange = (1f - factor) * fromRange + factor * toRange;
	}
}
