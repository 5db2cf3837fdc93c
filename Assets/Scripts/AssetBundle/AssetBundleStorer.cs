/*
 * Keeps loaded asset bundles in a static registry shared by all callers, keyed by name, with a
 * reference count for each. Each Add must be paired with a Release. When the count reaches zero
 * the bundle is unloaded together with the assets loaded from it. ReleaseForced and ReleaseAll
 * unload regardless of the count.
 */
using UnityEngine;
using System.Collections.Generic;
public class AssetBundleStorer {

		private static Dictionary<string, AssetBundlePair> _dict;
		
		private static Dictionary<string, AssetBundlePair> dict {
				get {
						if (_dict == null) {
								_dict = new Dictionary<string, AssetBundlePair> ();
						}
						return _dict;
				}
		}
	
		public static void Add(string name,AssetBundle bundle){
				// For a name that is already stored only the count rises, and the bundle argument
				// is ignored, so the first stored bundle is kept.
				if(dict.ContainsKey(name)){
						AssetBundlePair pair = dict[name];
						pair.semphore ++;
				}else{
						AssetBundlePair newPair = new AssetBundlePair(bundle);
						newPair.semphore ++;
						dict.Add(name,newPair);
				}				
		}
	
		public static AssetBundle Get(string name){
				if(dict.ContainsKey(name)){
						return dict[name].bundle;
				}else{
						return null;
				}
		}
	
		public static void ReleaseForced(string name){
				if(dict.ContainsKey(name)){
						AssetBundle bundle = dict[name].bundle;						
						dict.Remove(name);
						
						bundle.Unload(true);
				}
		}
	
		public static void Release(string name){
				if(dict.ContainsKey(name)){
						AssetBundlePair pair = dict[name];
						pair.semphore -- ; 
						// Example: two Adds and then one Release leave the count at 1 and the
						// bundle loaded; a second Release unloads it.
						if(pair.semphore <= 0){
								dict.Remove(name);
								pair.bundle.Unload(true);
						}
				}
		}
		
		public static void ReleaseAll(){
				foreach(KeyValuePair<string,AssetBundlePair> pair in dict){
						pair.Value.bundle.Unload(true);
				}
				dict.Clear();				
		}
}

public class AssetBundlePair{
		public AssetBundle bundle;
		public int semphore;
		public AssetBundlePair(AssetBundle bundle){
				this.bundle = bundle;
		}
}
