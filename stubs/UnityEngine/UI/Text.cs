// Stand-in for UnityEngine.UI.Text (Unity is not on this machine): a Graphic showing a string at a font
// size, which may be fitted between sizes.
namespace UnityEngine.UI {
	public class Text : MaskableGraphic {
		[SerializeField]
		string text_ = "";
		[SerializeField]
		int fontSize_ = 14;
		[SerializeField]
		bool bestFit;
		[SerializeField]
		int maxSize = 40;

		public virtual string text {
			get { return text_; }
			set { text_ = value ?? ""; }
		}

		public int fontSize {
			get { return fontSize_; }
			set { fontSize_ = value; }
		}

		public bool resizeTextForBestFit {
			get { return bestFit; }
			set { bestFit = value; }
		}

		public int resizeTextMaxSize {
			get { return maxSize; }
			set { maxSize = value; }
		}
	}
}
