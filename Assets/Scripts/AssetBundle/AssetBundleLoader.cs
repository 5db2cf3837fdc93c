using UnityEngine;
using System.Collections;

public class AssetBundleLoader : MonoBehaviour {

		public delegate void LoadEnd (AssetBundle assetBundle);

		public delegate void LoadFailedDelegate (AssetBundleLoader loader);
	
		public string assetBundleName = string.Empty;
		public int assetBundleVersion = 0;
		public static string localURL = "jar:file://" + Application.dataPath + "!/assets/Android/";
		public static string extension = ".assetbundle";

		public WWW www;

		public string assetBundleURL;
		public LoadEnd loadEnd;
		public LoadFailedDelegate loadFailed;
		public bool isDone;

		#region static method GetLoader
		public static AssetBundleLoader GetLoader (string name)
		{
				return GetLoader (name, 0);
		}

		public static AssetBundleLoader GetLoader (string name, int version)
		{
				GameObject go = new GameObject ();
				go.name = name + "Loader";

				AssetBundleLoader loader = go.AddComponent<AssetBundleLoader> ();
				loader.assetBundleName = name;
				loader.assetBundleVersion = version;
			
				loader.assetBundleURL = localURL + loader.assetBundleName + extension;
			
				return loader;				
		}
		#endregion
	
		#region Load
		public void Load ()
		{
				StartCoroutine ("LoadRoutine", assetBundleURL);
		}

		IEnumerator LoadRoutine (string url)
		{				
				yield return new WaitForSeconds (0.5f);

				www = new WWW (url);
			
				while (!www.isDone) {					
						yield return null;
				}

				if (www.error != null) {
						if (loadFailed != null) {
								loadFailed (this);
						}
						Debug.Log("AssetBundle " + assetBundleName + " Load Error : " + www.error);
				} else {		
						if (loadEnd != null) {
								loadEnd (www.assetBundle);
						}
				}

				yield return www;

				// The host object is destroyed whether the load worked or failed. The bundle stays
				// loaded, and unloading it is left to whoever received it through loadEnd.
				Destroy (this.gameObject);

		}
		#endregion

}
