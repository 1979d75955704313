// Stand-in for UnityEngine.ScaleMode (Unity is not on this machine): how an image fits its area.
namespace UnityEngine {
	public enum ScaleMode {
		StretchToFill = 0,
		ScaleAndCrop = 1,
		ScaleToFit = 2,
	}
}
