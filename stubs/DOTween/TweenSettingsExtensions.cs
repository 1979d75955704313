// Stand-in for DG.Tweening's settings and control extensions (DOTween is not on this machine): chained
// setters that return the tween they were called on.
namespace DG.Tweening {
	public static class TweenSettingsExtensions {
		public static T SetEase<T>(this T t, Ease ease) where T : Tween {
			t.ease = ease;
			return t;
		}

		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween {
			t.autoKill = autoKillOnCompletion;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween {
			t.onComplete = action;
			return t;
		}

		// Applies every setting of the parameters to the tween.
		public static T SetAs<T>(this T t, TweenParams tweenParams) where T : Tween {
			t.delay = tweenParams.delay;
			t.ease = tweenParams.ease;
			t.isIndependentUpdate = tweenParams.isIndependentUpdate;
			t.autoKill = tweenParams.autoKill;
			t.onStart = tweenParams.onStart;
			t.onPlay = tweenParams.onPlay;
			t.onComplete = tweenParams.onComplete;
			return t;
		}

		public static T Pause<T>(this T t) where T : Tween {
			t.PauseTween();
			return t;
		}
	}
}
