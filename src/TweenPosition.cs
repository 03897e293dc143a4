using UnityEngine;
using System.Collections;

[System.Serializable]
public class TweenPosition : MonoBehaviour {
	public Vector3 from;
	public Vector3 to;
	public bool hasPlayed;
	
	/// <summary>
	/// Moves the object from its closed position (from) to its open one (to), or back, in ten steps
	/// about 0.01 s apart. hasPlayed is set to forward only when the move ends.
	/// </summary>
	public virtual IEnumerator Play(bool forward) {
		Vector3 start = forward ? from : to;
		Vector3 end = forward ? to : from;
		for (int i = 1; i <= 10; i++) {
			transform.localPosition = Vector3.Lerp(start, end, i / 10f);
			yield return new WaitForSeconds(0.01f);
		}
		hasPlayed = forward;
	}
}
