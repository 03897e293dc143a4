/*
 * Marks a store product button with its product code and checked and unchecked sprite names.
 */
using UnityEngine;

[System.Serializable]
public class Checkbox : MonoBehaviour {
	public bool @checked;
	public string productCode;
	public string checkedSprite;
	public string uncheckedSprite;
}
