using UnityEngine;

public class PianoRecord : MonoBehaviour {


	bool trigger;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Alternate presses start and stop recording on the Camera object's AudioListenerRecorder;
	/// releases are ignored.
	/// </summary>
	public void OnPress(bool pressed) {

		if (pressed) {
			if(!trigger){

				GameObject.Find("Camera").GetComponent<AudioListenerRecorder>().StartRecording();
			}
			else{
				GameObject.Find ("Camera").GetComponent<AudioListenerRecorder>().StopRecording();
			}	
			
			trigger = !trigger;
		}
	}
}
