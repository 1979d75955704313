// Stand-in for DG.Tweening.TweenParams (DOTween is not on this machine): settings kept together and given to a tween with SetAs.
namespace DG.Tweening {
	public class TweenParams {
		internal float delay;
		internal Ease ease = DOTween.defaultEaseType;
		internal bool isIndependentUpdate;
		internal bool autoKill = true;
		/// <summary>
		/// Only the start, play and complete callbacks are kept here; DOTween's TweenParams also
		/// holds others, such as OnUpdate and OnKill.
		/// </summary>
		internal TweenCallback onStart;
		internal TweenCallback onPlay;
		internal TweenCallback onComplete;

		public TweenParams SetDelay(float delay) {
			this.delay = delay;
			return this;
		}

		public TweenParams SetEase(Ease ease) {
			this.ease = ease;
			return this;
		}

		public TweenParams SetUpdate(bool isIndependentUpdate) {
			this.isIndependentUpdate = isIndependentUpdate;
			return this;
		}

		public TweenParams SetAutoKill(bool autoKillOnCompletion) {
			this.autoKill = autoKillOnCompletion;
			return this;
		}

		public TweenParams OnStart(TweenCallback action) {
			this.onStart = action;
			return this;
		}

		public TweenParams OnPlay(TweenCallback action) {
			this.onPlay = action;
			return this;
		}

		public TweenParams OnComplete(TweenCallback action) {
			this.onComplete = action;
			return this;
		}
	}
}
