using UnityEngine;

/// <summary>
/// Holds no state; its Start and Update do nothing.
/// </summary>
public class PlayPiano : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
