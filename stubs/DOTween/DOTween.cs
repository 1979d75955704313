// Stand-in for DG.Tweening.DOTween (DOTween is not on this machine): creates tweens and sequences and runs
// every live tween from a hidden GameObject "[DOTween]" whose Update advances them by the frame's time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core {
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening {
	using DG.Tweening.Core;

	public static class DOTween {
		internal static readonly Ease defaultEaseType = Ease.OutQuad;

		private static readonly List<Tween> tweens = new List<Tween>();
		private static DOTweenComponent updater;

		public static Sequence Sequence() {
			return new Sequence();
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
			return new TweenerCore<float>(null, () => getter(), v => setter(v), endValue, duration, (a, b, t) => a + (b - a) * t);
		}

		// True when a live tween has this target or id.
		public static bool IsTweening(object targetOrId) {
			return tweens.Exists(t => t.isActive && Equals(t.target, targetOrId));
		}

		// Kills every live tween with this target or id and returns how many.
		public static int Kill(object targetOrId) {
			List<Tween> found = tweens.FindAll(t => t.isActive && Equals(t.target, targetOrId));
			foreach (Tween t in found) t.Kill();
			return found.Count;
		}

		internal static void Add(Tween t) {
			tweens.Add(t);
			if (updater == null) {
				GameObject go = new GameObject("[DOTween]");
				go.hideFlags = HideFlags.HideInHierarchy;
				updater = go.AddComponent<DOTweenComponent>();
			}
		}

		internal static void Remove(Tween t) {
			tweens.Remove(t);
		}

		// Advances the tweens that were live when the frame's update began; tweens made during it start next time.
		internal static void Update(float deltaTime, float unscaledDeltaTime) {
			foreach (Tween t in tweens.ToArray()) {
				if (t.parent == null && t.isActive) t.Advance(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
			}
		}

		internal static void Clear(DOTweenComponent component) {
			if (updater != component) return;
			updater = null;
			foreach (Tween t in tweens) {
				t.isActive = false;
				t.isPlaying = false;
			}
			tweens.Clear();
		}
	}

	internal class DOTweenComponent : MonoBehaviour {
		private void Update() {
			DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
		}

		private void OnDestroy() {
			DOTween.Clear(this);
		}
	}
}
