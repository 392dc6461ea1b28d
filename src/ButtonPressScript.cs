/*
 * Switches this object's UISprite between ActiveSprite and DiactiveSprite when NGUI reports a
 * press. BUTTON_EVENT is raised on every press-down so that a ChangeSpriteWhenButtonPressing can
 * read it in its Update and clear it. In LongPress mode each press-down toggles buttonPressed.
 * Turning the button on also resets the object named "ButtonPlay" to its inactive sprite, clears
 * its trigger and stops the "SoundControl" SoundController. In the other mode the button is active
 * only while held, unless OncePressable keeps it active after release.
 */
using UnityEngine;

public class ButtonPressScript : MonoBehaviour {
    public Sprite ActiveSprite;
    public Sprite DiactiveSprite;
    public bool LongPress;
    public bool OncePressable;
    public bool buttonPressed;
    [HideInInspector]public bool BUTTON_EVENT;
    public static int trackKey = 3;

    void Start () {

        buttonPressed = false;


        // Start clears buttonPressed and shows the inactive sprite, so every button begins off
        // whatever the inspector held.
        GetComponent<UISprite>().spriteName = DiactiveSprite.name;
    }
	
	// Update is called once per frame
	void Update () {


	}

    public void OnPress(bool pressed)
    {

        if (pressed)
        {  
            if (LongPress)
            {
                if (!buttonPressed)
                {
                    // GameObject.Find returns null when no active object has that name, so this
                    // branch needs both "ButtonPlay" and "SoundControl" in the scene.
                    GameObject.Find("ButtonPlay").GetComponent<UISprite>().spriteName = GameObject.Find("ButtonPlay").GetComponent<ButtonPlay>().DiactiveSprite.name;
                    GetComponent<UISprite>().spriteName = ActiveSprite.name;
                    buttonPressed = true;
                    GameObject.Find("ButtonPlay").GetComponent<ButtonPlay>().trigger = false;
                    GameObject.Find("SoundControl").GetComponent<SoundController>().Stop();
                }
                else
                {
                    // A second long-press turns the button off again, but it does not restore
                    // ButtonPlay or restart sound.
                    GetComponent<UISprite>().spriteName = DiactiveSprite.name;
                    buttonPressed = false;
                }
            }
            else
            {
                GetComponent<UISprite>().spriteName = ActiveSprite.name;
                buttonPressed = true;
            }

            // This flag is only consumed, not reset, here. A reader must clear it, or the same
            // press would be seen on every frame.
            BUTTON_EVENT = true;

        }
        else
        {
            // Release is ignored in LongPress mode, because there the state changes only on
            // press-down.
            if(!LongPress)
            {
                if (!OncePressable)
                {

                    GetComponent<UISprite>().spriteName = DiactiveSprite.name;
                    buttonPressed = false;
                }
            }


        }
    }

}
