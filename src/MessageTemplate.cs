/*
 * Holds a message's title and body text meshes and its open and win sounds.
 */
using UnityEngine;

[System.Serializable]
public class MessageTemplate : MonoBehaviour {
	public tk2dTextMesh titleMesh;
	public tk2dTextMesh textMesh;
	public AudioClip openSFX;
	public AudioClip winSFX;
}
