using System;
using UnityEngine;

[Serializable]
public class AnaliticalObject {
    //This pair was made only to show predefined keys. It must be the same names as on tools class event tipe
    //Check the Tools file

    //The name of the object event in google analitys
    public string name;

    //The object assosiated with the event
    public UIButton button;
}
/// <summary>
/// Registers a click listener for each configured button at start.
/// </summary>
public class AnaliticsManager : MonoBehaviour
{
    public AnaliticalObject[] buttons;

	// Use this for initialization
	void Start () {

        if (buttons.Length > 0) {
            // One try covers the whole loop, so a null entry stops registration of every entry
            // after it.
            try {
                
                foreach (AnaliticalObject obj in buttons) {
                    Tools.AMAnaliticsListenOnClickEvent(obj.button,obj.name);
                }
            } catch (NullReferenceException) {
                Debug.LogWarning("MAD TEMPLATE WARNING: Analitics Manager couldn't find buttons obj");
            }
        }
	}
}
