/*
 * Holds on and off sprite names; DisableButton turns off its tk2dUIItem, so Do ignores presses on
 * it.
 */
using UnityEngine;

[System.Serializable]
public class OptionsButton : MonoBehaviour {
	public string spriteOn;
	public string spriteOff;
	
	public virtual void DisableButton() {
		((tk2dUIItem)GetComponent(typeof(tk2dUIItem))).enabled = false;
	}
}
