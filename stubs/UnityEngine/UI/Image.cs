// Stand-in for UnityEngine.UI.Image (Unity is not on this machine): a Graphic showing a Sprite, filled to a
// fraction, that can size itself to its sprite.
namespace UnityEngine.UI {
	public class Image : MaskableGraphic {
		[SerializeField]
		Sprite sprite_;
		[SerializeField]
		float fillAmount_ = 1f;

		public Sprite sprite {
			get { return sprite_; }
			set { sprite_ = value; }
		}

		public float fillAmount {
			get { return fillAmount_; }
			set { fillAmount_ = Mathf.Clamp01(value); }
		}

		public virtual void SetNativeSize() {
			if (sprite_ == null)
				return;
			RectTransform rect = rectTransform;
			rect.anchorMax = rect.anchorMin;
			rect.sizeDelta = new Vector2(sprite_.rect.width, sprite_.rect.height);
		}
	}
}
