// Stand-in for 2D Toolkit's tk2dSprite: the sprite's name and color, nothing drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
	public string spriteName;

	public void SetSprite(string name) {
		spriteName = name;
	}
}
