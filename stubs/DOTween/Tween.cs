// Stand-in for DG.Tweening.Tween and Tweener (DOTween is not on this machine): a value animated over the
// frame loop's time, with delay, ease and callbacks; DOTween's hidden updater advances it.
using System;

namespace DG.Tweening {
	public delegate void TweenCallback();

	public abstract class Tween {
		internal object target;
		internal float delay;
		internal float duration;
		internal Ease ease;
		internal bool isIndependentUpdate;
		internal bool autoKill = true;
		internal TweenCallback onStart;
		internal TweenCallback onPlay;
		internal TweenCallback onComplete;

		internal float position;
		internal float delayElapsed;
		internal bool isActive = true;
		internal bool isPlaying = true;
		internal bool isComplete;
		internal bool startedUp;
		internal bool playPending = true;
		internal Sequence parent;

		// Reads the values the tween starts from (the first time it plays into its span).
		internal abstract void Startup();
		// Sets the animated values for a position inside the tween (0..duration).
		internal abstract void Render(float from, float to, bool fireCallbacks);

		internal void StartupOnce() {
			if (startedUp) return;
			startedUp = true;
			Startup();
			if (onStart != null) onStart();
		}

		// One update of a tween that is not inside a sequence.
		internal void Advance(float deltaTime) {
			if (!isActive || !isPlaying) return;
			if (delayElapsed < delay) {
				delayElapsed += deltaTime;
				if (delayElapsed < delay) return;
				deltaTime = delayElapsed - delay;
				delayElapsed = delay;
			}
			StartupOnce();
			if (playPending) {
				playPending = false;
				if (onPlay != null) onPlay();
			}
			if (!isActive || !isPlaying) return;
			MoveTo(position + deltaTime, true);
		}

		internal void MoveTo(float to, bool fireCallbacks) {
			float from = position;
			position = to < 0f ? 0f : to > duration ? duration : to;
			Render(EasedPosition(from), EasedPosition(position), fireCallbacks);
			if (position >= duration && fireCallbacks && isActive && !isComplete) {
				isComplete = true;
				isPlaying = false;
				if (onComplete != null) onComplete();
				if (autoKill) Kill();
			}
		}

		internal virtual float EasedPosition(float p) {
			return p;
		}

		public void Kill(bool complete = false) {
			if (!isActive) return;
			isActive = false;
			isPlaying = false;
			DOTween.Remove(this);
		}

		public bool IsActive() {
			return isActive;
		}

		public bool IsPlaying() {
			return isActive && isPlaying && !isComplete;
		}

		public float Duration() {
			return duration;
		}

		public float ElapsedPercentage() {
			if (duration <= 0f) return isComplete ? 1f : 0f;
			return position / duration;
		}

		// Sends the tween to a position in time (delay excluded) and pauses it there, or plays on from
		// there with andPlay; the end position completes it.
		public void Goto(float to, bool andPlay = false) {
			if (!isActive) return;
			delayElapsed = delay;
			StartupOnce();
			if (to < duration) isComplete = false;
			isPlaying = andPlay;
			if (andPlay) playPending = true;
			MoveTo(to, false);
			if (to >= duration && !isComplete) {
				isComplete = true;
				isPlaying = false;
				if (onComplete != null) onComplete();
				if (autoKill) Kill();
			}
		}

		internal void PauseTween() {
			if (isActive) isPlaying = false;
		}
	}

	public abstract class Tweener : Tween {
	}

	// A tweener over one value of type T read and written through a getter and a setter.
	internal sealed class TweenerCore<T> : Tweener {
		private readonly Func<T> getter;
		private readonly Action<T> setter;
		private readonly Func<T, T, float, T> lerp;
		private readonly T endValue;
		private T startValue;

		internal TweenerCore(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp) {
			this.target = target;
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration < 0f ? 0f : duration;
			this.lerp = lerp;
			this.ease = DOTween.defaultEaseType;
			DOTween.Add(this);
		}

		internal override void Startup() {
			startValue = getter();
		}

		internal override void Render(float from, float to, bool fireCallbacks) {
			UnityEngine.Object unityTarget = target as UnityEngine.Object;
			if (target is UnityEngine.Object && unityTarget == null) {
				// The target was destroyed: the tween dies with it.
				Kill();
				return;
			}
			float t = duration > 0f ? to / duration : 1f;
			setter(lerp(startValue, endValue, EaseCurve.Evaluate(ease, t)));
		}
	}
}
