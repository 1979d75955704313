// Stand-in for UnityEngine.UI.Dropdown (Unity is not on this machine): a list of options and the index of
// the chosen one; choosing another invokes onValueChanged with its index.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Dropdown : Selectable {
		[Serializable]
		public class OptionData {
			[SerializeField]
			string text_;

			public OptionData(string text) {
				text_ = text;
			}

			public string text {
				get { return text_; }
			}
		}

		[Serializable]
		public class DropdownEvent : UnityEvent<int> { }

		[SerializeField]
		List<OptionData> options_ = new List<OptionData>();
		[SerializeField]
		int value_;
		[SerializeField]
		DropdownEvent onValueChanged_ = new DropdownEvent();

		public List<OptionData> options {
			get { return options_; }
			set { options_ = value; }
		}

		public DropdownEvent onValueChanged {
			get { return onValueChanged_; }
		}

		public int value {
			get { return value_; }
			set {
				int index = Mathf.Clamp(value, 0, Math.Max(0, options_.Count - 1));
				if (index == value_)
					return;
				value_ = index;
				onValueChanged_.Invoke(value_);
			}
		}
	}
}
