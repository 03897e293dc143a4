// Stand-in for 2D Toolkit's tk2dTextMesh: its text, nothing drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text;
}
