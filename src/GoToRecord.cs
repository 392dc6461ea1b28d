/*
 * A pressable button that loads the GeneralScene scene and swaps its UISprite between two sprite
 * names to show its state. Start sets the inactive look and clears buttonPressed; OnPress then
 * handles press and release, where LongPress makes it a toggle and OncePressable keeps it lit
 * after release.
 */
using UnityEngine;

public class GoToRecord : MonoBehaviour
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

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPress(bool pressed)
    {
        if (pressed)
        {
            if (LongPress)
            {
                // A toggling button loads GeneralScene only when it goes from off to on; the next
                // press just restores the inactive sprite.
                if (!buttonPressed)
                {
                    Application.LoadLevel("GeneralScene");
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
                Application.LoadLevel("GeneralScene");
                GetComponent<UISprite>().spriteName = ActiveSprite.name;
                buttonPressed = true;
            }
            // Becomes true after any press and stays true, since nothing in this class sets it
            // back to false.
            BUTTON_EVENT = true;
        }
        else
        {
            // Only a momentary button without OncePressable falls back to the inactive sprite when
            // released.
            if (!LongPress && !OncePressable)
            {
                GetComponent<UISprite>().spriteName = DiactiveSprite.name;
                buttonPressed = false;
            }

        }
    }
}
