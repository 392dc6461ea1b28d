/*
 * A pressable button that loads the StartScene scene and shows its on or off state by swapping its
 * UISprite between two sprite names. OnPress reacts to both press and release, and LongPress and
 * OncePressable decide whether the lit look toggles, stays or reverts.
 */
using UnityEngine;

public class GoToPiano2 : MonoBehaviour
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
                // Under LongPress, buttonPressed flips on each press, and only the press that
                // turns it on loads the scene.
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
            // Raised on every press, whether or not a scene was loaded, and not reset anywhere in
            // this class.
            BUTTON_EVENT = true;
        }
        else
        {
            // Release turns the button off only when neither LongPress nor OncePressable is set.
            if (!LongPress && !OncePressable)
            {
                GetComponent<UISprite>().spriteName = DiactiveSprite.name;
                buttonPressed = false;
            }
        }
    }
}
