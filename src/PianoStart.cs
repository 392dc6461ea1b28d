/*
 * Loads the PianoListner scene when pressed and shows the active sprite. In long-press mode only
 * the press that turns the button on loads the scene, and the next press just turns it off.
 * BUTTON_EVENT is set on every press.
 */
using UnityEngine;

public class PianoStart : MonoBehaviour {

	public bool LongPress;	
	public bool OncePressable;
	public Sprite ActiveSprite;
	public Sprite DiactiveSprite;
	
	[HideInInspector]
	public bool BUTTON_EVENT;
	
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
					Application.LoadLevel("PianoListner");
					this.GetComponent<UISprite>().spriteName = ActiveSprite.name;
					buttonPressed = true;		
				} else {
					this.GetComponent<UISprite>().spriteName = DiactiveSprite.name;
					buttonPressed = false;
				}			
			} else {
				Application.LoadLevel("PianoListner");
				this.GetComponent<UISprite>().spriteName = ActiveSprite.name;
				buttonPressed = true;
			}
			
			BUTTON_EVENT = true;
		} else {
			// A release restores the inactive sprite only for momentary buttons.
			if (!LongPress && !OncePressable) {
				this.GetComponent<UISprite>().spriteName = DiactiveSprite.name;
				buttonPressed = false;
			}
		}		
	}
}
