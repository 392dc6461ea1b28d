/*
 * Flips ElementIsActive on each press-down and ignores release, so other code can read a toggle
 * state.
 */
using UnityEngine;

public class StateOfTheElement : MonoBehaviour {
    public bool ElementIsActive;
	void Start () {
	
	}
	

	void Update () {
	
	}

    void OnPress(bool pressed)
    { if (pressed)
        {
            if(!ElementIsActive)
            { ElementIsActive = true; }
            else
            {ElementIsActive = false; }
        }
    }

}
