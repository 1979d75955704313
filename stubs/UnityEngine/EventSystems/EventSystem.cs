// Stand-in for UnityEngine.EventSystems.EventSystem (Unity is not on this machine): the current event system
// and the selected GameObject, which gets select and deselect events. The player's commands stand in for its
// input module (stubs/UnityEngine/PlayerCommands.cs).
namespace UnityEngine.EventSystems {
	public class EventSystem : UIBehaviour {
		static EventSystem current_;

		public static EventSystem current {
			get { return current_ == null ? null : current_; }
		}

		GameObject selected;
		bool selecting;

		public GameObject currentSelectedGameObject {
			get { return selected; }
		}

		public void SetSelectedGameObject(GameObject selected) {
			SetSelectedGameObject(selected, new BaseEventData(this));
		}

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) {
			if (selecting) {
				Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
				return;
			}
			selecting = true;
			if (selected != this.selected) {
				ExecuteEvents.Execute(this.selected, pointer, ExecuteEvents.deselectHandler);
				this.selected = selected;
				ExecuteEvents.Execute(this.selected, pointer, ExecuteEvents.selectHandler);
			}
			selecting = false;
		}

		protected override void OnEnable() {
			base.OnEnable();
			if (current_ == null)
				current_ = this;
		}

		protected override void OnDisable() {
			if (current_ == this)
				current_ = null;
			base.OnDisable();
		}
	}
}
