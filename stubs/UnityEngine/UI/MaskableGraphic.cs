// Stand-in for UnityEngine.UI.MaskableGraphic (Unity is not on this machine): the base of the Graphics that a
// mask may clip (Image, RawImage, Text); with no masks here it adds nothing to Graphic.
namespace UnityEngine.UI {
	public abstract class MaskableGraphic : Graphic {
	}
}
