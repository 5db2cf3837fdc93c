/*
 * Each subclass T has its own static instance. Awake sets it, so a later Awake replaces it, and
 * OnDestroy clears it only if it still points to this object.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T> {

	public static T instance;

	protected virtual void Awake() {
		instance = (T)this;
	}

	protected virtual void OnDestroy() {
		if (instance == this) {
			instance = null;
		}
	}
}
