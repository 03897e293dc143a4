// Stand-in for the game's link to its Parse backend and to the Upsight and AdMob ad networks, none of which can be had: it keeps and prints what it would send.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ParseSaver {
	/// <summary>
	/// The server's copy of the player's record.
	/// </summary>
	public static Dictionary<string, object> record = new Dictionary<string, object>();

	public static void ParseSaveInfo(string key, object value, bool saveNow) {
		record[key] = value;
		Debug.Log("Parse save " + key + " " + value);
	}

	public static IEnumerator UpdateLevelStats() {
		Debug.Log("Parse level stats asked");
		yield break;
	}

	public static void UpsightAnnounceAds(string placement, bool showNow) {
		Debug.Log("Upsight ad " + placement);
	}

	public static void ShowAdmob() {
		Debug.Log("AdMob ad");
	}
}
