// Stand-in for NGUI 2.x UICamera (not the library): the touch path — the host's click/drag reach an object only while an enabled, active UICamera takes its layer.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour {
	static readonly List<UICamera> list = new List<UICamera>();
	static readonly Dictionary<int, GameObject> touches = new Dictionary<int, GameObject>();

	public int eventReceiverMask = -1;

	void Awake () { list.Add(this); }
	void OnDestroy () { list.Remove(this); }

	static bool Touchable (GameObject go) {
		list.RemoveAll(c => c == null);
		Collider collider = go != null ? go.GetComponent<Collider>() : null;
		// An object without a Collider still counts as touchable here, while NGUI's raycast hits
		// only colliders.
		if (collider != null && !collider.enabled) return false;
		return go != null && go.activeInHierarchy && list.Exists(c => c.enabled && c.gameObject.activeInHierarchy && (c.eventReceiverMask & (1 << go.layer)) != 0);
	}

	static void Notify (GameObject go, string message, object arg) {
		go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	// OnPress(true), OnPress(false), OnClick — unless the touch was removed meanwhile.
	public static bool Click (GameObject go) {
		if (!Touchable(go)) return false;
		touches[0] = go;
		Notify(go, "OnPress", true);
		if (!touches.Remove(0)) return true;
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		return true;
	}

	public static bool Drag (GameObject go, Vector2 delta) {
		if (!Touchable(go)) return false;
		touches[0] = go;
		Notify(go, "OnPress", true);
		if (touches.ContainsKey(0)) Notify(go, "OnDrag", delta);
		if (touches.Remove(0)) Notify(go, "OnPress", false);
		return true;
	}

	public static void RemoveTouch (int id) {
		touches.Remove(id);
	}
}
