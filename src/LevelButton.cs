/*
 * Holds the level name, such as "Level7", that MenuScene gives each map button.
 */
using UnityEngine;

[System.Serializable]
public class LevelButton : MonoBehaviour {
	public string levelName;
}
