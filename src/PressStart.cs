using UnityEngine;

public class PressStart : MonoBehaviour {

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
	
	/// <summary>
	/// Same toggle rules as PianoStart, but it opens GeneralScene.
	/// </summary>
	public void OnPress(bool pressed) {
		
		if (pressed) {
			if (LongPress) {			

				if (!buttonPressed) {
					// Only switching on loads the scene; a second press in toggle mode just
					// reverts the sprite.
					Application.LoadLevel("GeneralScene");
					this.GetComponent<UISprite>().spriteName = ActiveSprite.name;
					buttonPressed = true;		
				} else {
					this.GetComponent<UISprite>().spriteName = DiactiveSprite.name;
					buttonPressed = false;
				}			
			} else {
				Application.LoadLevel("GeneralScene");
				this.GetComponent<UISprite>().spriteName = ActiveSprite.name;
				buttonPressed = true;
			}
			
			// Set on every press; nothing here clears it.
			BUTTON_EVENT = true;
		} else {
			if (!LongPress && !OncePressable) {
				this.GetComponent<UISprite>().spriteName = DiactiveSprite.name;
				buttonPressed = false;
			}
		}		
	}
}
