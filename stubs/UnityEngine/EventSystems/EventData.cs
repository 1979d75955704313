// Stand-in for UnityEngine.EventSystems BaseEventData, PointerEventData and AxisEventData (Unity is not on this
// machine): what an event carries to its handlers.
namespace UnityEngine.EventSystems {
	public class BaseEventData {
		// Nothing here asks the event system that sends the event.
		public BaseEventData(EventSystem eventSystem) {
		}
	}

	public class PointerEventData : BaseEventData {
		public enum InputButton { Left = 0 }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) {
			eligibleForClick = false;
			button = InputButton.Left;
		}

		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public Vector2 scrollDelta { get; set; }
		public InputButton button { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public bool eligibleForClick { get; set; }
		public bool dragging { get; set; }
	}

	// The type ExecuteEvents.moveHandler takes; nothing here makes a move event.
	public class AxisEventData : BaseEventData {
		public AxisEventData(EventSystem eventSystem) : base(eventSystem) {
		}
	}
}
