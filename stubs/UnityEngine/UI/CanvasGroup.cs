// Stand-in for UnityEngine.CanvasGroup (Unity is not on this machine): the alpha, interactability and
// raycast blocking of a UI object and everything under it.
namespace UnityEngine {
	public sealed class CanvasGroup : Behaviour {
		[SerializeField]
		float alpha_ = 1f;
		[SerializeField]
		bool interactable_ = true;
		[SerializeField]
		bool blocksRaycasts_ = true;

		public float alpha {
			get { return alpha_; }
			set { alpha_ = Mathf.Clamp01(value); }
		}

		public bool interactable {
			get { return interactable_; }
			set { interactable_ = value; }
		}

		public bool blocksRaycasts {
			get { return blocksRaycasts_; }
			set { blocksRaycasts_ = value; }
		}
	}
}
