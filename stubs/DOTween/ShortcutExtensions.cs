// Stand-in for DG.Tweening's shortcut extensions (DOTween is not on this machine): DO* methods that tween a
// property of a Unity object from its value when the tween starts to the given end value.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
	public static class ShortcutExtensions {
		private static float Lerp(float a, float b, float t) {
			return a + (b - a) * t;
		}

		private static Vector2 Lerp(Vector2 a, Vector2 b, float t) {
			return new Vector2(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t));
		}

		private static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
		}

		private static Color Lerp(Color a, Color b, float t) {
			return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
		}

		// The end angle nearest to the start angle, so the rotation takes the short way round.
		private static float NearestAngle(float from, float to) {
			float delta = (to - from) % 360f;
			if (delta > 180f) delta -= 360f;
			if (delta < -180f) delta += 360f;
			return from + delta;
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) {
			return new TweenerCore<float>(target, () => target.alpha, v => target.alpha = v, endValue, duration, Lerp);
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration) {
			return new TweenerCore<float>(target, () => target.color.a, v => {
				Color c = target.color;
				c.a = v;
				target.color = c;
			}, endValue, duration, Lerp);
		}

		public static Tweener DOColor(this Graphic target, Color endValue, float duration) {
			return new TweenerCore<Color>(target, () => target.color, v => target.color = v, endValue, duration, Lerp);
		}

		public static Tweener DOFillAmount(this Image target, float endValue, float duration) {
			return new TweenerCore<float>(target, () => target.fillAmount, v => target.fillAmount = v, endValue, duration, Lerp);
		}

		/// <summary>
		/// This stub's DOMove takes no snapping argument, unlike DOTween's DOMove, which has an
		/// optional one that rounds values to whole numbers.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) {
			return new TweenerCore<Vector3>(target, () => target.position, v => target.position = v, endValue, duration, Lerp);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration) {
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
			return new TweenerCore<Vector3>(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp);
		}

		/// <summary>
		/// This stub's DOLocalRotate takes no RotateMode argument, unlike DOTween's. It always
		/// turns each Euler angle the short way round: from 350 to 10 degrees it tweens up to 370
		/// (20 degrees) rather than down 340.
		/// </summary>
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) {
			return new TweenerCore<Vector3>(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v),
				endValue, duration, (a, b, t) => Lerp(a, new Vector3(NearestAngle(a.x, b.x), NearestAngle(a.y, b.y), NearestAngle(a.z, b.z)), t));
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) {
			return new TweenerCore<Vector2>(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, Lerp);
		}

		public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration) {
			return new TweenerCore<float>(target, () => target.anchoredPosition.x, v => {
				Vector2 p = target.anchoredPosition;
				p.x = v;
				target.anchoredPosition = p;
			}, endValue, duration, Lerp);
		}

		public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration) {
			return new TweenerCore<float>(target, () => target.anchoredPosition.y, v => {
				Vector2 p = target.anchoredPosition;
				p.y = v;
				target.anchoredPosition = p;
			}, endValue, duration, Lerp);
		}
	}
}
