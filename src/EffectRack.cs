using UnityEngine;

/// <summary>
/// Marks the object that carries the player's effects. WavExporter looks it up; nothing of it is
/// called yet.
/// </summary>
public class EffectRack : MonoBehaviour {

}
