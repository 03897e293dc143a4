// Stand-in for 2D Toolkit's tk2dCamera: nothing drawn.
using UnityEngine;

public class tk2dCamera : MonoBehaviour {
}
