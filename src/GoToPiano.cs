/*
 * A pressable button that loads the StartScene scene and swaps its UISprite between two sprite
 * names to show whether it is on. Start shows the inactive look; OnPress handles both press and
 * release, with LongPress and OncePressable deciding whether the lit look toggles, sticks or
 * reverts on release.
 */
using UnityEngine;

public class GoToPiano : MonoBehaviour
{
    public Sprite ActiveSprite;
    public Sprite DiactiveSprite;
    public bool LongPress;
    public bool OncePressable;
    public bool buttonPressed;
    [HideInInspector]
    public bool BUTTON_EVENT;

    void Start()
    {
        buttonPressed = false;
        GetComponent<UISprite>().spriteName = DiactiveSprite.name;
    }

    void Update()
    {

    }

    public void OnPress(bool pressed)
    {
        if (pressed)
        {
            if (LongPress)
            {
                // With LongPress the button toggles: the first press loads the scene and lights
                // it, the second only turns it off again.
                if (!buttonPressed)
                {
                    Application.LoadLevel("StartScene");
                    GetComponent<UISprite>().spriteName = ActiveSprite.name;
                    buttonPressed = true;
                }
                else
                {
                    GetComponent<UISprite>().spriteName = DiactiveSprite.name;
                    buttonPressed = false;
                }
            }
            else
            {
                Application.LoadLevel("StartScene");
                GetComponent<UISprite>().spriteName = ActiveSprite.name;
                buttonPressed = true;
            }
            // Set on every press, including a toggle-off; this class never clears it.
            BUTTON_EVENT = true;
        }
        else
        {
            // Only a plain momentary button reverts on release, since OncePressable keeps it lit
            // and LongPress waits for the next press.
            if (!LongPress && !OncePressable)
            {
                GetComponent<UISprite>().spriteName = DiactiveSprite.name;
                buttonPressed = false;
            }
        }
    }
}
