// Stand-in for UnityEngine.UI.CanvasScaler (Unity is not on this machine): the reference resolution the UI of
// the Canvas on its object is laid out for.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour {
		[SerializeField]
		Vector2 reference = new Vector2(800, 600);

		public Vector2 referenceResolution {
			get { return reference; }
			set { reference = value; }
		}
	}
}
