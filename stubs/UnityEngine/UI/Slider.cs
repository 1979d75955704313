// Stand-in for UnityEngine.UI.Slider (Unity is not on this machine): a value kept between minValue and
// maxValue (rounded when wholeNumbers), invoking onValueChanged when it changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Slider : Selectable {
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField]
		float minValue_ = 0f;
		[SerializeField]
		float maxValue_ = 1f;
		[SerializeField]
		bool wholeNumbers_;
		[SerializeField]
		float value_;
		[SerializeField]
		SliderEvent onValueChanged_ = new SliderEvent();

		public SliderEvent onValueChanged {
			get { return onValueChanged_; }
		}

		public virtual float value {
			get { return wholeNumbers_ ? Mathf.Round(value_) : value_; }
			set { Set(value, true); }
		}

		protected virtual void Set(float input, bool sendCallback) {
			float clamped = Mathf.Clamp(input, minValue_, maxValue_);
			if (wholeNumbers_)
				clamped = Mathf.Round(clamped);
			if (value_ == clamped)
				return;
			value_ = clamped;
			if (sendCallback)
				onValueChanged_.Invoke(clamped);
		}
	}
}
