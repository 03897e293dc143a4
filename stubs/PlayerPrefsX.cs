// Stand-in for the PlayerPrefsX helper script: a bool kept as an int 1 or 0 under the same key in PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX {
	public static void SetBool(string name, bool value) {
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	public static bool GetBool(string name) {
		return PlayerPrefs.GetInt(name) == 1;
	}
}
