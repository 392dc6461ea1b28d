/*
 * Plays one-shot effect clips from 'FX' buttons and cycles presets with a 'changepreset' button.
 * Each step picks the next scratch clip for this object's AudioSource and the next effect bank for
 * the FX buttons. It also shows the 1-based preset number on the 'display' label.
 */
using UnityEngine;
using System.Collections.Generic;

public static class swop
{
    public static bool isAutoNext=false;
    public static float volumeLeft = 1;
    public static float volumeRight = 1;
    public static float multiLeft = 1;
    public static float multiRight = 1;
}

public class Core_FX_Scratch : Core
{
    public AudioClip[] FX_downtempo;
    public AudioClip[] FX_dubstep;
    public AudioClip[] FX_hiphop;
    public AudioClip[] Sratchs;

    private int currentpreset;
    private int currentFX;
    public override void _OnPress(GameObject obj, bool ispressed)
    {
        switch (GetFunc(obj))
        {
            case "FX":
                // FX sounds on press down; 'changepreset' acts on release.
                if (ispressed)
                {
                    obj.GetComponent<AudioSource>().PlayOneShot(obj.GetComponent<AudioSource>().clip);
                }
                break;
            case "changepreset":
                if(!ispressed)
                nextpreset();
                break;
            default:
                break;
        }     
    }
    void nextpreset()
    {
        bool wasPlaying = false;
        if (GetComponent<AudioSource>().isPlaying) wasPlaying = true;
        // Wraps to 0 after the last clip: with three clips the sequence is 0, 1, 2, 0.
        if(currentpreset+1>=Sratchs.Length)
        {
            currentpreset = 0;
        }else currentpreset++;        

        // Cycles 0 to 3, and SetPresetFX maps 3 to its default, so the banks run downtempo,
        // dubstep, hiphop, downtempo.
        if(currentFX>=3)
        {
            currentFX = 0;
        }
        else currentFX++;
        SetPresetFX(currentFX);
        GetComponent<AudioSource>().clip = Sratchs[currentpreset];
        GetObjByFunc("display")[0].GO.GetComponent<UILabel>().text = (currentpreset + 1).ToString();
        // Restarts playback only if the previous clip was playing, which was checked before the
        // clip was swapped.
        if (wasPlaying) GetComponent<AudioSource>().Play();
    }
    void SetPresetFX(int index)
    {
        AudioClip[] clips;
        switch(index)
        {
            case 0:
                clips = FX_downtempo;
                break;
            case 1:
                clips = FX_dubstep;
                break;
            case 2:
                clips = FX_hiphop;
                break;
            default:
                clips = FX_downtempo;
                break;
        }
        List<ListGO> knobs = GetObjByFunc("FX");
        for(int i=0;i<knobs.Count;i++)
        {
            // The i-th 'FX' button in button order gets clips[i], so each bank needs at least as
            // many clips as there are FX buttons.
            knobs[i].GO.GetComponent<AudioSource>().clip = clips[i];
        }
    }
    private void Awake()
    {
        // This class has its own Awake, so _init is called here; Sratchs must not be empty.
        _init(buttons, functions);
        currentpreset = 0;
        currentFX = 0;
        SetPresetFX(currentFX);
        GetComponent<AudioSource>().clip = Sratchs[currentpreset];
    }
    private void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
