// Stand-in for 2D Toolkit's tk2dUIItem: a pressable UI item; the host presses it, and not while it is disabled.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour {
}
