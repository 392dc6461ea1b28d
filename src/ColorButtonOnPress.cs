/*
 * Tints this object's UISprite on NGUI press events. In LongPress mode each press-down alternates
 * between Default and Pressed and releases are ignored. Otherwise Pressed shows only while held.
 */
using UnityEngine;

public class ColorButtonOnPress : MonoBehaviour {
    public Color Default;
    public Color Pressed;
    public bool LongPress;
    bool active;

    void Start () {
        active = false;
        GetComponent<UISprite>().color = Default;
    }
	
	
	void Update () {
	
	}

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            if (LongPress)
            {
                if (active) { GetComponent<UISprite>().color = Default; }
                else { GetComponent<UISprite>().color = Pressed; }

                // active records which colour is showing, so the next press picks the other one.
                active = !active;
            }

            else { GetComponent<UISprite>().color = Pressed; }
        }

        else
        {
            if (!LongPress)
            { GetComponent<UISprite>().color = Default; }
        }
    }

}
