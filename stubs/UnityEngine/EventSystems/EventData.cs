// Stand-in for UnityEngine.EventSystems BaseEventData, PointerEventData and AxisEventData (Unity is not on this
// machine): what an event carries to its handlers.
namespace UnityEngine.EventSystems {
	public class BaseEventData {
		readonly EventSystem eventSystem;

		public BaseEventData(EventSystem eventSystem) {
			this.eventSystem = eventSystem;
		}

		public bool used { get; private set; }

		public void Use() {
			used = true;
		}

		public void Reset() {
			used = false;
		}

		public GameObject selectedObject {
			get { return eventSystem != null ? eventSystem.currentSelectedGameObject : null; }
			set { if (eventSystem != null) eventSystem.SetSelectedGameObject(value, this); }
		}
	}

	public class PointerEventData : BaseEventData {
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) {
			eligibleForClick = false;
			button = InputButton.Left;
		}

		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public Vector2 scrollDelta { get; set; }
		public InputButton button { get; set; }
		public GameObject pointerEnter { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject rawPointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public bool eligibleForClick { get; set; }
		public int clickCount { get; set; }
		public float clickTime { get; set; }
		public bool dragging { get; set; }
	}

	public enum MoveDirection { Left = 0, Up = 1, Right = 2, Down = 3, None = 4 }

	public class AxisEventData : BaseEventData {
		public AxisEventData(EventSystem eventSystem) : base(eventSystem) {
			moveDir = MoveDirection.None;
		}

		public Vector2 moveVector { get; set; }
		public MoveDirection moveDir { get; set; }
	}
}
