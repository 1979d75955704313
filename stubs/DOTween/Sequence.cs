// Stand-in for DG.Tweening.Sequence (DOTween is not on this machine): tweens and callbacks placed one after
// another on one timeline that plays as a single tween.
using System.Collections.Generic;

namespace DG.Tweening {
	public sealed class Sequence : Tween {
		private sealed class Item {
			internal float start;
			internal Tween tween;
			internal TweenCallback callback;
		}

		private readonly List<Item> items = new List<Item>();
		// Set when the sequence starts, so callbacks at its very start fire on the first render.
		private bool atStart;

		internal Sequence() {
			ease = Ease.Linear;
			DOTween.Add(this);
		}

		public Sequence Append(Tween t) {
			// The tween now plays as part of this timeline, not on its own.
			DOTween.Remove(t);
			t.parent = this;
			float start = duration + t.delay;
			items.Add(new Item { start = start, tween = t });
			duration = start + t.duration;
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback) {
			items.Add(new Item { start = duration, callback = callback });
			return this;
		}

		internal override void Startup() {
			atStart = true;
		}

		internal override float EasedPosition(float p) {
			return duration > 0f ? EaseCurve.Evaluate(ease, p / duration) * duration : p;
		}

		internal override void Render(float from, float to, bool fireCallbacks) {
			bool first = atStart;
			atStart = false;
			if (to >= from) {
				foreach (Item item in items.ToArray()) {
					if (!isActive) return;
					if (item.callback != null) {
						if (fireCallbacks && (from < item.start || (first && from == item.start)) && item.start <= to) item.callback();
					} else {
						RenderChild(item, from, to, fireCallbacks);
					}
				}
			} else {
				Item[] reversed = items.ToArray();
				System.Array.Reverse(reversed);
				foreach (Item item in reversed) {
					if (item.tween != null) RenderChild(item, from, to, false);
				}
			}
		}

		private void RenderChild(Item item, float from, float to, bool fireCallbacks) {
			Tween child = item.tween;
			float end = item.start + child.duration;
			float low = from < to ? from : to;
			float high = from < to ? to : from;
			if (!child.isActive || high < item.start || low > end) return;
			child.StartupOnce();
			float localFrom = Clamp(from - item.start, child.duration);
			float localTo = Clamp(to - item.start, child.duration);
			child.position = localTo;
			child.Render(localFrom, localTo, fireCallbacks);
			if (fireCallbacks && from < end && to >= end && child.onComplete != null) child.onComplete();
		}

		private static float Clamp(float value, float max) {
			return value < 0f ? 0f : value > max ? max : value;
		}
	}
}
