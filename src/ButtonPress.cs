/*
 * Drives a record toggle button's sprite and pressed flag from press events. In long-press mode
 * each press flips the button, and switching it on first stops SoundController playback and turns
 * the RecordVoice and Play buttons off, so only one of them is active at a time. BUTTON_EVENT is
 * set on every press and is not cleared here.
 */
using UnityEngine;

public class ButtonPress : MonoBehaviour {
	
	public bool LongPress;	
	public bool OncePressable;
	public Sprite ActiveSprite;
	public Sprite DiactiveSprite;

	[HideInInspector]
	public  bool BUTTON_EVENT;
	
	public static int trackKey = 3;

	public bool buttonPressed;
	
	void Start () {
		buttonPressed = false;	
		this.GetComponent<UISprite>().spriteName = DiactiveSprite.name;
	}
	
	void Update () {
	}
	
	public void OnPress(bool pressed) {
		
		if (pressed) {
			if (LongPress) {			
				
				// Each object is looked up by name on every press; if RecordVoice, Play or
				// SoundControl is missing, Find returns null and the press throws.
				if (!buttonPressed) {
					GameObject.Find ("SoundControl").GetComponent<SoundController>().GetComponent<AudioSource>().Stop();
					GameObject.Find ("RecordVoice").GetComponent<UISprite>().spriteName = GameObject.Find ("RecordVoice").GetComponent<ButtonPressVoice>().DiactiveSprite.name;
					GameObject.Find ("RecordVoice").GetComponent<ButtonPressVoice>().buttonPressed = false;
					GameObject.Find ("SoundControl").GetComponent<SoundController>().Stop();
					GameObject.Find ("Play").GetComponent<UISprite>().spriteName = GameObject.Find ("Play").GetComponent<PlayRecord>().DiactiveSprite.name;
					GameObject.Find ("Play").GetComponent<PlayRecord>().trigger = false;
					

					this.GetComponent<UISprite>().spriteName = ActiveSprite.name;
					buttonPressed = true;		
				} else {
					this.GetComponent<UISprite>().spriteName = DiactiveSprite.name;
					buttonPressed = false;
				}			
			} else {
				this.GetComponent<UISprite>().spriteName = ActiveSprite.name;
				buttonPressed = true;
			}
			
			BUTTON_EVENT = true;
		} else {
			// A release only clears a momentary button; toggle and once-pressable buttons keep
			// their state.
			if (!LongPress && !OncePressable) {
				this.GetComponent<UISprite>().spriteName = DiactiveSprite.name;
				buttonPressed = false;
			}
		}		
	}
}
