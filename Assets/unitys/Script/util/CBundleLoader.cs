/*
 * Downloads one asset bundle on an object that survives scene loads; call SetData1 before Load1.
 * On success the listed names are loaded into the shared table and the download stays on the item.
 * The callback runs either way, then the object destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;

public class CBundleLoader : MonoBehaviour {

	string url;
	BundleItem item;

	public void SetData1(string url, BundleItem item) {
		this.url = url;
		this.item = item;
	}

	public void Load1(Action onLoaded) {
		DontDestroyOnLoad(gameObject);
		StartCoroutine(LoadRoutine(onLoaded));
	}

	IEnumerator LoadRoutine(Action onLoaded) {
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null) {
			Debug.LogError("Bundle " + item.name + " load error: " + www.error);
			www.Dispose();
		} else {
			// Texture2D items load textures; every other type loads GameObjects.
			Type type = item.type == CBundleType.Texture2D ? typeof(Texture2D) : typeof(GameObject);
			for (int i = 0; i < item.allContains.Length; i++) {
				CBundleResourcesManager.INSTANCE.allLoadedObject[item.allContains[i]] = www.assetBundle.Load(item.allContains[i], type);
			}
			item.bundle = www;
		}
		if (onLoaded != null) {
			onLoaded();
		}
		Destroy(gameObject);
	}
}
