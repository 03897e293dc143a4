using UnityEngine;

/// <summary>
/// Marks a pin on the map; MainMenu places the "you are here" marker from its position.
/// </summary>
[System.Serializable]
public class LevelPin : MonoBehaviour {
}
