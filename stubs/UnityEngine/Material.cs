// Stand-in for UnityEngine.Material (Unity is not on this machine): a rendering material; the game only passes
// one on to an image (RawImage.material), so it carries no data of its own here.
namespace UnityEngine {
	public class Material : Object {
	}
}
