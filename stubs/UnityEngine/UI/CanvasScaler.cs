// Stand-in for UnityEngine.UI.CanvasScaler (Unity is not on this machine): scales the Canvas on its object
// to the screen against a reference resolution, matching width or height.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour {
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize }

		[SerializeField]
		ScaleMode uiScale = ScaleMode.ConstantPixelSize;
		[SerializeField]
		Vector2 reference = new Vector2(800, 600);
		[SerializeField]
		float match;

		public ScaleMode uiScaleMode {
			get { return uiScale; }
			set { uiScale = value; }
		}

		public Vector2 referenceResolution {
			get { return reference; }
			set { reference = value; }
		}

		public float matchWidthOrHeight {
			get { return match; }
			set { match = value; }
		}

		protected override void OnEnable() {
			base.OnEnable();
			Handle();
		}

		protected virtual void Update() {
			Handle();
		}

		void Handle() {
			Canvas canvas = GetComponent<Canvas>();
			if (canvas == null || uiScale != ScaleMode.ScaleWithScreenSize || reference.x <= 0 || reference.y <= 0)
				return;
			double logWidth = System.Math.Log(Screen.width / reference.x, 2);
			double logHeight = System.Math.Log(Screen.height / reference.y, 2);
			canvas.scaleFactor = (float)System.Math.Pow(2, logWidth + (logHeight - logWidth) * Mathf.Clamp01(match));
		}
	}
}
