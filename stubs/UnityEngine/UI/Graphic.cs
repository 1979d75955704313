// Stand-in for UnityEngine.UI.Graphic (Unity is not on this machine): the base of the drawn UI elements, with
// their colour, material, raycast flag and the tint that state transitions cross-fade to.
using System.Collections;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public abstract class Graphic : UIBehaviour {
		[SerializeField]
		Color color_ = Color.white;
		[SerializeField]
		Material material_;
		[SerializeField]
		bool raycastTarget_ = true;

		Color tint = Color.white;
		Coroutine fade;

		public virtual Color color {
			get { return color_; }
			set { color_ = value; }
		}

		public virtual Material material {
			get { return material_; }
			set { material_ = value; }
		}

		public virtual bool raycastTarget {
			get { return raycastTarget_; }
			set { raycastTarget_ = value; }
		}

		public RectTransform rectTransform {
			get { return transform as RectTransform; }
		}

		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) {
			if (!useAlpha)
				targetColor.a = tint.a;
			if (fade != null) {
				StopCoroutine(fade);
				fade = null;
			}
			if (duration <= 0f || !isActiveAndEnabled) {
				tint = targetColor;
				return;
			}
			fade = StartCoroutine(Fade(tint, targetColor, duration, ignoreTimeScale));
		}

		IEnumerator Fade(Color from, Color to, float duration, bool ignoreTimeScale) {
			for (float elapsed = 0f; elapsed < duration; ) {
				yield return null;
				elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
				tint = Color.Lerp(from, to, Mathf.Clamp01(elapsed / duration));
			}
			fade = null;
		}
	}
}
