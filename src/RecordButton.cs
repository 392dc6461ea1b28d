using UnityEngine;

public class RecordButton : MonoBehaviour {

	bool trigger;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnPress(bool pressed) {
		if (pressed) {	

			if(!trigger){				
				GetComponent<MicrophoneRecord>().StartRecording();
			}
			else{
				GetComponent<MicrophoneRecord>().StopRecording();
			}
			
			trigger = !trigger;
		}	
	}
}
