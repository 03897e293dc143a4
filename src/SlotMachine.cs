using UnityEngine;

[System.Serializable]
public class SlotMachine : MonoBehaviour {
	/// <summary>
	/// The number of reels in motion.
	/// </summary>
	public int spinning;
}
