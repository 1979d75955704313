// Stand-in for UnityEngine.UI.Scrollbar (Unity is not on this machine): a position from 0 to 1 and the size
// of its handle, invoking onValueChanged when the position changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Scrollbar : Selectable {
		[Serializable]
		public class ScrollEvent : UnityEvent<float> { }

		[SerializeField]
		float value_;
		[SerializeField]
		float size_ = 0.2f;
		[SerializeField]
		ScrollEvent onValueChanged_ = new ScrollEvent();

		public ScrollEvent onValueChanged {
			get { return onValueChanged_; }
		}

		public float value {
			get { return value_; }
			set { Set(value, true); }
		}

		public float size {
			get { return size_; }
			set { size_ = Mathf.Clamp01(value); }
		}

		internal void Set(float input, bool sendCallback) {
			float clamped = Mathf.Clamp01(input);
			if (value_ == clamped)
				return;
			value_ = clamped;
			if (sendCallback)
				onValueChanged_.Invoke(clamped);
		}
	}
}
