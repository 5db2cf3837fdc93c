// Stand-in for Unity's UnityEngine.AudioSource (not the engine): no sound device; Play/Stop are reported and isPlaying lasts the clip's length.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		float endTime;
		bool started;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }

		public bool isPlaying {
			get { return started && clip != null && (loop || Time.realtimeSinceStartup < endTime); }
		}

		public void Play() {
			if (clip == null) return;
			started = true;
			endTime = Time.realtimeSinceStartup + clip.length;
			Engine.Report("sound", clip.name);
		}

		public void Stop() {
			if (!isPlaying) return;
			started = false;
			Engine.Report("stop", clip.name);
		}
	}
}
