// Stand-in for 2D Toolkit's tk2dUIProgressBar: its value, nothing drawn.
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour {
	public float Value;
}
