/*
 * Works as ButtonPress does, but for the voice record button. In long-press mode a press toggles
 * it, and turning it on stops SoundController audio, turns the Record button off and resets the
 * Play button's sprite and trigger. BUTTON_EVENT is set on every press and never cleared here.
 */
using UnityEngine;

public class ButtonPressVoice : MonoBehaviour {
	
	public bool LongPress;	
	public bool OncePressable;
	public Sprite ActiveSprite;
	public Sprite DiactiveSprite;
	
	[HideInInspector]
	public bool BUTTON_EVENT;
	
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
				
				if (!buttonPressed) {
					GameObject.Find ("SoundControl").GetComponent<SoundController>().GetComponent<AudioSource>().Stop();
					GameObject.Find ("Record").GetComponent<UISprite>().spriteName = GameObject.Find ("Record").GetComponent<ButtonPress>().DiactiveSprite.name;
					this.GetComponent<UISprite>().spriteName = ActiveSprite.name;
					buttonPressed = true;		
					// Clearing the other button's flag makes its next press an activation, which
					// matches the sprite just reset.
					GameObject.Find ("Record").GetComponent<ButtonPress>().buttonPressed = false;
					GameObject.Find ("SoundControl").GetComponent<SoundController>().Stop();

					GameObject.Find ("Play").GetComponent<UISprite>().spriteName = GameObject.Find ("Play").GetComponent<PlayRecord>().DiactiveSprite.name;
					GameObject.Find ("Play").GetComponent<PlayRecord>().trigger = false;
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
			// Momentary buttons revert on release; long-press and once-pressable ones keep their
			// state.
			if (!LongPress && !OncePressable) {
				this.GetComponent<UISprite>().spriteName = DiactiveSprite.name;
				buttonPressed = false;
			}
		}		
	}
}
