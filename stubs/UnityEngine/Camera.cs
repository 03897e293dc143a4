// Stand-in for UnityEngine.Camera.
namespace UnityEngine {
	public class Camera : Behaviour {
		/// <summary>
		/// The first live camera in the world.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.all) {
					Camera camera = go.GetComponent<Camera>();
					if (camera) return camera;
				}
				return null;
			}
		}
	}
}
