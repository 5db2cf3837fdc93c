/*
 * Caches audio clips by name. It looks first under the Resources "Sound/" folder and then in the
 * asset bundle if one is set. Only clips that are found get cached, so a missing name is searched
 * again on every call and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClipManager
{

		private static Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip> ();
		private static AssetBundle bundle;
		private const string Dir = "Sound/";

		public static AudioClip GetClip (string name)
		{			
				if (clips.ContainsKey (name)) {
						return clips [name];
				}
				AudioClip clip = Resources.Load (Dir + name, typeof(AudioClip)) as AudioClip;
				if (clip != null) {
						clips.Add (name, clip);
						return clip;
				}
				if (bundle != null) {
						AudioClip bclip = bundle.Load (name, typeof(AudioClip)) as AudioClip;
						if (bclip != null) {
								clips.Add (name, bclip);								
						}
						return bclip;
				}
				return null;
		}
}
