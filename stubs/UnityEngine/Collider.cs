// Stand-in for UnityEngine.Collider: what takes a press on an object.
namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
	}
}
