/*
 * Small hierarchy helpers for components and layers, all of which include inactive objects, plus a
 * logging pass-through.
 */
using System;
using UnityEngine;

public static class Helper {

	public static Component[] GetComponents(GameObject go, Type type) {
		return go.GetComponentsInChildren(type, true);
	}

	public static T[] GetComponents<T>(GameObject go) where T : Component {
		return go.GetComponentsInChildren<T>(true);
	}

	public static Component GetComponent(GameObject go, string childName, Type type) {
		Transform child = FindChild(go.transform, childName);
		return child == null ? null : child.gameObject.GetComponent(type);
	}

	/// <summary>
	/// Searches depth first in child order: a whole subtree is searched before the next sibling,
	/// the starting object itself is never matched, and the first hit wins.
	/// </summary>
	static Transform FindChild(Transform parent, string childName) {
		for (int i = 0; i < parent.childCount; i++) {
			Transform child = parent.GetChild(i);
			if (child.name == childName) {
				return child;
			}
			Transform found = FindChild(child, childName);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	public static void SetChildLayer(GameObject go, string layerName) {
		int layer = LayerMask.NameToLayer(layerName);
		// The array includes go itself, so the root changes layer too.
		Transform[] all = go.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < all.Length; i++) {
			all[i].gameObject.layer = layer;
		}
	}
}

public static class CAndroidDebuger {

	public static void Log(string message) {
		Debug.Log(message);
	}
}
