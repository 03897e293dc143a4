// Stand-in for UnityEngine.Application: the host sets the network and loads the scene asked for; a page opened, a load and a quit are printed.
namespace UnityEngine {
	public static class Application {
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Set by LoadLevel, for the host to load that scene.
		/// </summary>
		public static bool isLoadingLevel;
		public static int loadedLevel;
		public static string loadedLevelName;
		public static event System.Action quitting;

		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}

		public static void LoadLevel(string name) {
			Debug.Log("LoadLevel " + name);
			loadedLevelName = name;
			loadedLevel = -1;
			isLoadingLevel = true;
		}

		public static void LoadLevel(int index) {
			Debug.Log("LoadLevel " + index);
			loadedLevelName = null;
			loadedLevel = index;
			isLoadingLevel = true;
		}

		public static void Quit() {
			Debug.Log("Quit");
			if (quitting != null) quitting();
		}
	}
}
