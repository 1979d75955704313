// Stand-in for UnityEngine.ScriptableObject (Unity is not on this machine): the base of data objects that live
// outside the object tree.
namespace UnityEngine {
	public class ScriptableObject : Object {
	}
}
