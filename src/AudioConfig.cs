/*
 * Holds the background music and level-entry clips that MenuScene gives MainMenu or GameManager.
 */
using UnityEngine;

[System.Serializable]
public class AudioConfig {
	public AudioClip backgroundMusic;
	public AudioClip enterLevelSFX;
}
