/*
 * Mirrors the presses of the ButtonPressScript on ButtonReaction onto this object's sprite and its
 * ElementIsActive flag. Each frame it polls BUTTON_EVENT. It follows buttonPressed for long-press
 * buttons and keeps its own toggle for other buttons, then clears the flag so each press is
 * handled once.
 */
using UnityEngine;

public class ChangeSpriteWhenButtonPressing : MonoBehaviour {
	public GameObject ButtonReaction;
	public Sprite ActiveSprite;
	public Sprite DiactiveSprite;
    public bool ElementIsActive;
    bool EnebeledSprite; 

    void Start () {
	
	}
	

	void Update () {

		if (ButtonReaction.GetComponent<ButtonPressScript> ().BUTTON_EVENT) {

			if (ButtonReaction.GetComponent<ButtonPressScript> ().LongPress) {
				if (ButtonReaction.GetComponent<ButtonPressScript> ().buttonPressed) {
					GetComponent<UISprite> ().spriteName = ActiveSprite.name;
                    ElementIsActive = true;

                }
				else {
					GetComponent<UISprite> ().spriteName = DiactiveSprite.name;
                    ElementIsActive = false;

                }
			}
			else {

                // EnebeledSprite starts false, so the first press shows ActiveSprite, the second
                // shows DiactiveSprite, and so on. This counts presses and does not look at the
                // button's own state.
                if (!EnebeledSprite)
                    {GetComponent<UISprite>().spriteName = ActiveSprite.name; ElementIsActive = true; }
                else
                {GetComponent<UISprite>().spriteName = DiactiveSprite.name; ElementIsActive = false; }




                EnebeledSprite = !EnebeledSprite;
			}


            // Clearing the shared flag consumes the event, so only one listener per button can see
            // each press.
            ButtonReaction.GetComponent<ButtonPressScript> ().BUTTON_EVENT = false;
		}
	}
}
