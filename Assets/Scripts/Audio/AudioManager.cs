/*
 * A singleton that persists across scene loads and plays audio. Background music goes through one
 * AudioSource, and each effect gets its own AudioSource on a new GameObject. Clips come from
 * ClipManager.GetClip. Music is skipped when Profile.musicEnable is off and effects when
 * Profile.soundEnable is off. A non-looping effect destroys itself after its clip ends; for a
 * looping one, the caller keeps the returned source. PlayDelay queues requests that Update plays
 * once their delay runs out. Update also drives a linear volume fade of the music source.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// The instance.
	/// </summary>	
	public static AudioManager INSTANCE;

	/// <summary>
	/// The audio mgr.
	/// </summary>
	public AudioSource audioMgr;
	
	/// <summary>
	/// The audio clip.
	/// </summary>
	private AudioClip audioClip;
	private float preVolume;
	private float timer; 
	private bool fade;
	private float fadeOutTime = 0.2f;
	
	private List<AudioInfo> delayList = new List<AudioInfo> ();
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{
		// Only the first instance survives. A later copy, for example from reloading a scene that
		// contains the manager, destroys itself, so INSTANCE keeps pointing at the original.
		if (INSTANCE != null) {
			Debug.Log ("Already exist AudioManager.");
			GameObject.Destroy (this.gameObject);
			return;
		}
		
		AudioManager.INSTANCE = this;
		// preVolume is the music source's starting volume. The fade scales down from it and PlayBG
		// restores it.
		preVolume = audioMgr.volume;		
		GameObject.DontDestroyOnLoad (this.gameObject);
	}

	void Update ()
	{		
		if(fade){
			timer += Time.deltaTime;
			if(timer >= fadeOutTime){
				audioMgr.Stop ();
				fade = false;
			}else{
				// The fade is linear over the 0.2 s fadeOutTime: a timer of 0.1 gives k = 0.5 and
				// half the volume, and at 0.2 the source stops.
				float k = 1f - timer/fadeOutTime;
				audioMgr.volume = k * preVolume;
			}			
		}
	
		if (delayList.Count > 0) {
			// Due entries are collected here and removed after the loop, so removing them does not
			// shift indexes while delayList is still being walked.
			List<AudioInfo> checkList = new List<AudioInfo> ();
			for (int i = 0; i < delayList.Count; i++) {
				delayList [i].timer -= Time.deltaTime;
				if (delayList [i].timer <= 0) {
					// Delayed sounds go through the Vector3 overload, so they play at that point
					// in the manager's local space.
					Play (delayList [i].clipName, delayList [i].point, delayList [i].volume, delayList [i].pitch, delayList [i].loop);
					checkList.Add (delayList [i]);
				}
			}
	
			for (int i = 0; i < checkList.Count; i++) {
				delayList.Remove (checkList [i]);
			}
		}
	}

	private class AudioInfo
	{	
		public float timer;
		public string clipName;
		public Vector3 point;
		public float volume;
		public float pitch;
		public bool loop;
	}

	public void PlayBG (string clipName)
	{
		if (!Profile.musicEnable) {
			return;
		}
		// Asking for the clip that is already assigned only resumes it if it is stopped, so the
		// music carries on without restarting.
		if(audioMgr.clip != null && audioMgr.clip.name.Equals(clipName)){		
			if(!audioMgr.isPlaying){
				audioMgr.Play ();				
			}
			return;
		}		
		// Restoring preVolume undoes any fade left on the previous track.
		audioMgr.volume = preVolume;
		audioMgr.clip = ClipManager.GetClip (clipName);
		audioMgr.Play ();
	}

	public void StopBG ()
	{
		audioMgr.Stop ();		
	}
	
	public AudioSource Play (string clipName)
	{	
		return Play (clipName, new Vector3 (0, 0, 0), false);
	}

	public AudioSource Play (string clipName, Transform emitter, bool loop)
	{
		return Play (clipName, emitter, 1f, 1f, loop);
	}

	public AudioSource Play (string clipName, Transform emitter, float volume, bool loop)
	{
		return Play (clipName, emitter, volume, 1f, loop);
	}

	public AudioSource Play (string clipName, Transform emitter, float volume, float pitch, bool loop)
	{
		if (!Profile.soundEnable) {
			return null;
		}
		
		// The effect object becomes a child of the emitter, so the sound follows the emitter as it
		// moves.
		GameObject go = new GameObject ("Audio: " + clipName);
		go.transform.position = emitter.position;
		go.transform.parent = emitter;
		GameObject.DontDestroyOnLoad (go);
	
		AudioSource source = go.AddComponent<AudioSource> ();
		AudioClip clip = ClipManager.GetClip (clipName);
		if (clip == null) {
			Debug.Log ("no clip " + clipName);
			GameObject.Destroy (go);
			return null;
		}
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.loop = loop;
	
		source.Play ();
	
		if (!loop) {
			// A non-looping effect is destroyed after exactly the clip length. A looping one lives
			// until the caller destroys it or its emitter is destroyed.
			GameObject.Destroy (go, source.clip.length);
		}
	
		return source;
	}

	public void PlayDelay (string clipName, float delay)
	{
		PlayDelay (clipName, delay, new Vector3 (0, 0, 0), false);
	}

	public void PlayDelay (string clipName, float delay, Vector3 point, bool loop)
	{
		PlayDelay (clipName, delay, point, 1f, 1f, loop);
	}

	public void PlayDelay (string clipName, float delay, Vector3 point, float volume, bool loop)
	{
		PlayDelay (clipName, delay, point, volume, 1f, loop);
	}

	public void PlayDelay (string clipName, float delay, Vector3 point, float volume, float pitch, bool loop)
	{
		if (!Profile.soundEnable) {
			return;
		}
		
		AudioInfo info = new AudioInfo ();
		
		info.timer = delay;
		info.clipName = clipName;
		info.point = point;
		info.volume = volume;
		info.pitch = pitch;
		info.loop = loop;
		
		delayList.Add (info);
	}

	public AudioSource Play (string clipName, Vector3 point, bool loop)
	{
		return Play (clipName, point, 1f, 1f, loop);
	}

	public AudioSource Play (string clipName, Vector3 point, float volume, bool loop)
	{
		return Play (clipName, point, volume, 1f, loop);
	}

	/// <summary>
	/// These effects are children of the persistent manager, placed at point in its local space, so
	/// they survive scene loads. Removal is scheduled half a second after the clip ends.
	/// </summary>
	public AudioSource Play (string clipName, Vector3 point, float volume, float pitch, bool loop = false)
	{
		if (!Profile.soundEnable) {
			return null;
		}
		
		GameObject go = new GameObject ("Audio:" + clipName);
		go.transform.parent = this.transform;
		go.transform.localPosition = point;
		
		AudioSource source = go.AddComponent<AudioSource> ();
		AudioClip clip = ClipManager.GetClip (clipName);
		if (clip == null) {
			Debug.Log ("no clip " + clipName);
			GameObject.Destroy (go);
			return null;
		}
		source.clip = clip;
		source.volume = volume;
		
		source.pitch = pitch;
		source.loop = loop;
		source.Play ();
	
		if (!loop) {
			GameObject.DestroyObject (go, source.clip.length + 0.5f);
		}
	
		return source;
	}
	
	
	/// <summary>
	/// Works like the Vector3 Play with default values at the world origin, but skips the
	/// Profile.soundEnable check, so it plays even when effects are turned off.
	/// </summary>
	public AudioSource PlayIgonreSettings(string clipName)
	{	
		Vector3 point = Vector3.zero;
		float volume = 1f;
		float pitch = 1f;
		bool loop = false;
		
		GameObject go = new GameObject ("Audio:" + clipName);
		go.transform.position = point;
		GameObject.DontDestroyOnLoad (go);
	
		AudioSource source = go.AddComponent<AudioSource> ();
		AudioClip clip = ClipManager.GetClip (clipName);
		if (clip == null) {
			Debug.Log ("no clip " + clipName);
			GameObject.Destroy (go);
			return null;
		}
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.loop = loop;
	
		source.Play ();
	
		if (!loop) {
			GameObject.DestroyObject (go, source.clip.length + 0.5f);
		}
	
		return source;
	}	

	public AudioSource PlayGunSound (int type)
	{
		string clipName = "ak";
		return Play (clipName);
	}

	public AudioSource PlayGunSound (GunType type)
	{
		string clipName = "ak";
		return Play (clipName);
	}
}
