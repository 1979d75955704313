// Stand-in for UnityEngine.AudioSource (Unity is not on this machine): plays its clip against the frame loop's
// unscaled time (pitch is the playback speed); it is playing while the clip has not run out, or always when looping,
// until stopped or paused. No sound is made; the stand-in's player lists what plays.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;

		// The playback, which a copy (Instantiate) does not take over.
		[System.NonSerialized] bool started;
		[System.NonSerialized] bool paused;
		// Unscaled time at which position 0 of the clip played, and the position held while paused.
		[System.NonSerialized] float startTime;
		[System.NonSerialized] float pausedAt;

		float Elapsed { get { return paused ? pausedAt : (Time.unscaledTime - startTime) * pitch; } }

		public bool isPlaying {
			get { return started && !paused && clip != null && (loop || Elapsed < clip.length); }
		}

		// The playback position in seconds within the clip.
		public float time {
			get {
				if (!started || clip == null)
					return 0f;
				float elapsed = Elapsed;
				if (loop && clip.length > 0f)
					return elapsed % clip.length;
				return Mathf.Min(elapsed, clip.length);
			}
		}

		public void Play() {
			started = true;
			paused = false;
			startTime = Time.unscaledTime;
		}

		public void Stop() {
			started = false;
			paused = false;
		}

		public void Pause() {
			if (!started || paused)
				return;
			pausedAt = Elapsed;
			paused = true;
		}

		// The engine starts a source with playOnAwake when it is enabled, and stops it when disabled.
		void OnEnable() {
			if (playOnAwake && clip != null)
				Play();
		}

		void OnDisable() {
			Stop();
		}
	}
}
