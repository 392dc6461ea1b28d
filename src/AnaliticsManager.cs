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
            // Each entry has its own try, so a null entry doesn't stop registration of the rest.
            foreach (AnaliticalObject obj in buttons) {
                try {
                    Tools.AMAnaliticsListenOnClickEvent(obj.button,obj.name);
                } catch (NullReferenceException) {
                    Debug.LogWarning("MAD TEMPLATE WARNING: Analitics Manager couldn't find buttons obj");
                }
            }
        }
	}
}
