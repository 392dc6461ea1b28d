/*
 * Play/stop toggle for the saved recording. Starting playback stops the Camera's
 * AudioListenerRecorder, turns both record buttons off and plays SoundController; pressing again
 * stops it.
 */
using UnityEngine;

public class PlayRecord : MonoBehaviour {

	public bool trigger;

	public Sprite ActiveSprite;
	public Sprite DiactiveSprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Clearing trigger once SoundController's source goes silent lets the next press start
		// playback again after a take ends on its own; the sprite is not reset here.
		if(GameObject.Find ("SoundControl").GetComponent<SoundController>().GetComponent<AudioSource>().isPlaying == false)
		{
			trigger = false;

		}
	
	}


	public void OnPress(bool pressed) {
		
		if (pressed) {			
		
			if(!trigger){
				GameObject.Find("Camera").GetComponent<AudioListenerRecorder>().StopRecording(); 

				GameObject.Find ("RecordVoice").GetComponent<UISprite>().spriteName = GameObject.Find ("RecordVoice").GetComponent<ButtonPressVoice>().DiactiveSprite.name;
				GameObject.Find ("RecordVoice").GetComponent<ButtonPressVoice>().buttonPressed = false;

				GameObject.Find ("Record").GetComponent<UISprite>().spriteName = GameObject.Find ("Record").GetComponent<ButtonPress>().DiactiveSprite.name;
				GameObject.Find ("Record").GetComponent<ButtonPress>().buttonPressed = false;
				GameObject.Find ("SoundControl").GetComponent<SoundController>().Play(0);
				GetComponent<UISprite>().spriteName = ActiveSprite.name;
			}
			else{
				GameObject.Find ("SoundControl").GetComponent<SoundController>().Stop();
				GetComponent<UISprite>().spriteName = DiactiveSprite.name;
			}

			// Only a press-down flips trigger; releases are ignored.
			trigger = !trigger;
		}		
	}
}
