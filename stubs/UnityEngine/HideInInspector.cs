// Stand-in for UnityEngine.HideInInspector: an editor hint.
namespace UnityEngine {
	public class HideInInspector : System.Attribute {
	}
}
