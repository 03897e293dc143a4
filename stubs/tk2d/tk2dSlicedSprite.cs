// Stand-in for 2D Toolkit's tk2dSlicedSprite: its color, nothing drawn.
using UnityEngine;

public class tk2dSlicedSprite : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
}
