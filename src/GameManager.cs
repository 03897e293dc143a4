using UnityEngine;
using System.Collections;

/// <summary>
/// The level's counterpart of MainMenu; the level scenes are not in this commit.
/// </summary>
[System.Serializable]
public class GameManager : MonoBehaviour {
	public Transform backgroundSFXInstance;
	public AudioConfig audioConfig;
	public bool freeSpinsPaused;
	public int freeSpinsLeft;
	
	/// <summary>
	/// Resumes a run of free spins that a message paused: one a second until none are left or
	/// they are paused again.
	/// </summary>
	public virtual IEnumerator FreeSpins() {
		freeSpinsPaused = false;
		while (freeSpinsLeft > 0 && !freeSpinsPaused) {
			freeSpinsLeft--;
			yield return new WaitForSeconds(1);
		}
	}
	
	public virtual void AdjustGold(float amt) {
		PlayerPrefs.SetFloat("Player_Cash", PlayerPrefs.GetFloat("Player_Cash") + amt);
		if (amt > 0) PlayerPrefs.SetFloat("Player_AllTimeCash", PlayerPrefs.GetFloat("Player_AllTimeCash") + amt);
	}
	
	public virtual void AdjustGems(int amt) {
		PlayerPrefs.SetInt("Player_Gems", PlayerPrefs.GetInt("Player_Gems") + amt);
	}
}
