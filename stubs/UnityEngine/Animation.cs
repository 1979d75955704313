// Stand-in for UnityEngine.Animation, AnimationState and AnimationClip (Unity is not on this machine): plays its clip
// against the frame loop's scaled time; the clip has a length and no curves (the stand-in draws nothing), and its
// state (time, speed, length) says where it is. A clip plays from its state's time at its speed until it reaches
// the end (or the start when the speed is negative).
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class AnimationClip : Object {
		public float length { get; set; }
	}

	public sealed class AnimationState {
		readonly AnimationClip clip;
		internal float startTime;
		internal float startPosition;
		internal bool playing;
		float speedValue = 1f;

		internal AnimationState(AnimationClip clip) {
			this.clip = clip;
		}

		public float length { get { return clip.length; } }

		public float speed {
			get { return speedValue; }
			set { startPosition = time; startTime = Time.time; speedValue = value; }
		}

		// The position in seconds, moving with time while playing and held within 0..length.
		public float time {
			get {
				if (!playing)
					return startPosition;
				return Mathf.Clamp(startPosition + (Time.time - startTime) * speedValue, 0f, clip.length);
			}
			set { startPosition = value; startTime = Time.time; }
		}

		internal bool running {
			get {
				if (!playing)
					return false;
				float t = startPosition + (Time.time - startTime) * speedValue;
				return speedValue >= 0f ? t < clip.length : t > 0f;
			}
		}
	}

	public class Animation : Behaviour {
		public AnimationClip clip { get; set; }

		readonly Dictionary<AnimationClip, AnimationState> states = new Dictionary<AnimationClip, AnimationState>();

		AnimationState State(AnimationClip c) {
			AnimationState state;
			if (!states.TryGetValue(c, out state)) {
				state = new AnimationState(c);
				states[c] = state;
			}
			return state;
		}

		// The state of the clip with that name (null when no clip has it).
		public AnimationState this[string name] {
			get { return clip != null && clip.name == name ? State(clip) : null; }
		}

		public bool isPlaying { get { return clip != null && State(clip).running; } }

		// Plays the default clip from its state's time.
		public bool Play() {
			if (clip == null)
				return false;
			AnimationState state = State(clip);
			state.startPosition = state.time;
			state.startTime = Time.time;
			state.playing = true;
			return true;
		}

		public void Stop() {
			foreach (AnimationState state in states.Values) {
				state.startPosition = 0f;
				state.playing = false;
			}
		}

		// Puts every state back to its start.
		public void Rewind() {
			foreach (AnimationState state in states.Values)
				state.time = 0f;
		}
	}
}
