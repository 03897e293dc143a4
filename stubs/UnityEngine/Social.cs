// Stand-in for UnityEngine.Social: the platform's leaderboards are not here, so the request is printed.
namespace UnityEngine {
	public static class Social {
		public static void ShowLeaderboardUI() {
			Debug.Log("ShowLeaderboardUI");
		}
	}
}
