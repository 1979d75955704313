// Stand-in for UnityEngine.EventSystems.UIBehaviour (Unity is not on this machine): the MonoBehaviour base of
// the UI components, with the life-cycle messages as protected virtual methods that subclasses override.
namespace UnityEngine.EventSystems {
	public abstract class UIBehaviour : MonoBehaviour {
		protected virtual void Awake() { }

		protected virtual void OnEnable() { }

		protected virtual void Start() { }

		protected virtual void OnDisable() { }

		public virtual bool IsActive() {
			return isActiveAndEnabled;
		}
	}
}
