/*
 * Template for a new core: each event override switches on the button's string for this core, with
 * only a default case, and the message handler switches on the received string. New behaviour goes
 * into added cases, one per function string that the inspector's functions list assigns to a
 * button.
 */
using UnityEngine;
using System.Collections.Generic;

public class _EXAMPLE : Core
{
    //sets
    static Dictionary<string, int> df;
    static Dictionary<string, int> dg;
    static Dictionary<string, int> dh;
    static Dictionary<string, int> di;
    static Dictionary<string, int> dj;
    static Dictionary<string, int> dk;
    static Dictionary<string, int> dl;
    static Dictionary<string, int> dm;
    static Dictionary<string, int> dn;
    static Dictionary<string, int> dp;

    public override void _Start(GameObject obj)
    {
        // GetFunc returns an empty string for a button with no entry for this core, and that falls
        // to the default case.
        switch (GetFunc(obj))
        {            
            default:
                break;
        }
    }
    public override void _OnClick(GameObject obj)
    {
        switch (GetFunc(obj))
        {            
            default:
                break;
        }
    }
    public override void _OnDoubleClick(GameObject obj)
    {
        switch (GetFunc(obj))
        {            
            default:
                break;
        }
    }
    public override void _OnPress(GameObject obj, bool ispressed)
    {
        switch (GetFunc(obj))
        {            
            default:
                break;
        }
    }
    public override void _OnHover(GameObject obj, bool isOver)
    {
        switch (GetFunc(obj))
        {            
            default:
                break;
        }
    }
    /// <summary>
    /// drag is the delta passed with the drag event.
    /// </summary>
    public override void _OnDrag(GameObject obj, Vector2 drag)
    {
        switch (GetFunc(obj))
        {            
            default:
                break;
        }
    }
    public override void _OnDragOver(GameObject obj)
    {
        switch (GetFunc(obj))
        {            
            default:
                break;
        }
    }
    public override void _OnDragOut(GameObject obj)
    {
        switch (GetFunc(obj))
        {            
            default:
                break;
        }
    }
    public override void _OnFixedUpdate(GameObject obj)
    {
        switch (GetFunc(obj))
        {            
            default:
                break;
        }
    }
    /// <summary>
    /// Only messages whose to matched this core's number arrive here; from is the sender's number.
    /// </summary>
    public override void _ReciveMessage(string func, int from)
    {
        switch (func)
        {           
            default:
                break;
        }
    }
    private void Awake()
    {
        // Runs _init, which pairs the inspector lists, maps the buttons and subscribes to the
        // events.
        base.Awake();
    }
}
