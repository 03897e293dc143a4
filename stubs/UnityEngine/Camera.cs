// Stand-in for UnityEngine.Camera.
namespace UnityEngine {
	public class Camera : Behaviour {
		/// <summary>
		/// The first live camera in the world.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.all) if (go.GetComponent<Camera>()) return go.GetComponent<Camera>();
				return null;
			}
		}
	}
}
