// Stand-in for UnityEngine.Screen: the host sets the size.
namespace UnityEngine {
	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
		public static int sleepTimeout;
	}
}
