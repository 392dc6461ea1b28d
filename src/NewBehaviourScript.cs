/*
 * Keeps a pressed flag that each press-down event flips.
 */
using UnityEngine;
public class NewBehaviourScript : MonoBehaviour 
{

	private bool buttonPressed;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (buttonPressed)
			GetComponent<UISprite>().spriteName = string.Empty;
		else
			GetComponent<UISprite>().spriteName = string.Empty;
		
	}
	
	void OnPress(bool pressed)
	{
		
		
		// Only the press-down half of the event toggles the flag; releases leave it unchanged.
		if (pressed) {
			
			
			
			
			if (!buttonPressed) {
				
				buttonPressed = true;
				
			} else {		
				
				buttonPressed = false;
				
				
			}			
		}				
	}
}
