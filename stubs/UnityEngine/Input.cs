// Stand-in for UnityEngine.Input: the host sets the key pressed or released for one frame.
namespace UnityEngine {
	public static class Input {
		public static KeyCode keyDown;
		public static KeyCode keyUp;

		public static bool GetKeyDown(KeyCode key) {
			return key == keyDown;
		}

		public static bool GetKeyUp(KeyCode key) {
			return key == keyUp;
		}
	}
}
