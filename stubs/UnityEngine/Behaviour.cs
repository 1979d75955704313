// Stand-in for UnityEngine.Behaviour (Unity is not on this machine): a component that can be enabled
// and disabled; turning it on or off on an active object runs OnEnable/OnDisable through the Player.
namespace UnityEngine {
	public class Behaviour : Component {
		internal bool enabledValue = true;
		internal bool awakeCalled;
		internal bool enableCalled;
		internal bool startCalled;

		public bool enabled {
			get { return enabledValue; }
			set {
				if (enabledValue == value) return;
				enabledValue = value;
				Player.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled {
			get { return enabledValue && gameObjectValue.activeInHierarchy; }
		}
	}
}
