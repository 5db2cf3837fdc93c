/*
 * A cancel handler that clears every touch state held by InGameUI.
 */
using UnityEngine;

public class GameTouchManager : MonoBehaviour {

	public void OnCancel() {
		InGameUI.RemoveAllTouchState();
	}
}
