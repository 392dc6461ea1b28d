using UnityEngine;

public class DontGoToSleep : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps running while unfocused, and the screen never dims or locks.
		Application.runInBackground = true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
