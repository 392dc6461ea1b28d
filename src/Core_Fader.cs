/*
 * Sets an AudioSource's volume from an NGUI slider. The serialized func field, not a button
 * mapping, chooses the volume curve.
 */
using UnityEngine;

public class Core_Fader : Core
{
    public AudioSource _audio;
    public string func;
    void Awake()
    {
        _init(buttons, functions);
        EventDelegate.Add(GetComponent<UISlider>().onChange, OnValueChange);
    }

    void Start()
    {

    }
    public override void _OnDoubleClick(GameObject obj)
    {
        switch (GetFunc(obj))
        {
            case "fader":
                // Double-clicking the 'fader' button resets the slider to full.
                GetComponent<UISlider>().value = 1;
                GetComponent<UISlider>().ForceUpdate();
                break;
            default:
                break;
        }
    }
    void OnValueChange()
    {
        switch (func)
        {
            case "fader":
                // The cube root raises the low end: a slider value of 0.125 gives a volume of 0.5.
                _audio.volume = Mathf.Pow(GetComponent<UISlider>().value,1.0f/3.0f);
                break;
            case "volume":
                _audio.volume = GetComponent<UISlider>().value;
                break;
            default:
                break;
        }
    }
    void OnDoubleClick()
    { 
        
    }
    void Update()
    {

    }
}
