// Stand-in for UnityEngine.UI.RawImage (Unity is not on this machine): a Graphic showing a Texture through a
// UV rectangle, that can size itself to the part of the texture it shows.
namespace UnityEngine.UI {
	public class RawImage : MaskableGraphic {
		[SerializeField]
		Texture texture_;
		[SerializeField]
		Rect uvRect_ = new Rect(0f, 0f, 1f, 1f);

		public Texture texture {
			get { return texture_; }
			set { texture_ = value; }
		}

		public Rect uvRect {
			get { return uvRect_; }
			set { uvRect_ = value; }
		}

		public virtual void SetNativeSize() {
			if (texture_ == null)
				return;
			RectTransform rect = rectTransform;
			rect.anchorMax = rect.anchorMin;
			rect.sizeDelta = new Vector2(Mathf.Round(texture_.width * uvRect_.width), Mathf.Round(texture_.height * uvRect_.height));
		}
	}
}
