/*
 * Forwards drag deltas to a settable delegate; drags are ignored when none is set.
 */
using UnityEngine;

public class MenuCommonTouchpad : MonoBehaviour {
	public DragDelegate dragDelegate;
	
	void OnDrag(Vector2 delta) {
		if(dragDelegate != null) {
			dragDelegate(delta);
		}
	}
	
	public delegate void DragDelegate(Vector2 delta);
}
