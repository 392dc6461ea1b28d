/*
 * Toggles playback on press. The first press resets the "ButtonRec" button, stops its recording
 * and plays track 2, and the next press stops the sound.
 */
using UnityEngine;

public class ButtonPlay : MonoBehaviour {

	public bool trigger;
	public Sprite ActiveSprite;
	public Sprite DiactiveSprite;

	void Start () {
		
	}
	
	void Update () {

	}
	public void OnPress(bool pressed){
		// Only the press edge acts, and release is ignored.
		if(pressed)
		{
			if(!trigger){
				// Resets the record button's sprite and flag before its recording is stopped.
				GameObject.Find("ButtonRec").GetComponent<UISprite>().spriteName = GameObject.Find("ButtonRec").GetComponent<ButtonPressScript>().DiactiveSprite.name;
				GameObject.Find("ButtonRec").GetComponent<ButtonPressScript>().buttonPressed = false;
				GameObject.Find("ButtonRec").GetComponent<MicrophoneRecord>().StopRecording();
				GetComponent<UISprite>().spriteName = ActiveSprite.name;
				if(!GameObject.Find("ButtonRec").GetComponent<ButtonPressScript>().buttonPressed)
				{
					GameObject.Find("SoundControl").GetComponent<SoundController>().Play(2);
				}
			}else{
				
				GetComponent<UISprite>().spriteName = DiactiveSprite.name;
				
				GameObject.Find("SoundControl").GetComponent<SoundController>().Stop();
			}

			// The flip happens after the branch, so the branch sees the state before the press.
			trigger = !trigger;
		}
	}
}
