using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Added to a button by Core.Associate. funcs maps a core's number to the function name that core
/// gave the button. Each message the button gets is raised as a static event that every enabled
/// core listens to; a core keeps only the events whose numbers include its own.
/// </summary>
public class Core_button : MonoBehaviour
{
    public Dictionary<int, string> funcs = new Dictionary<int, string>();

    public static event Core.delegate_default WasStar;
    public static event Core.delegate_default WasClick;
    public static event Core.delegate_default WasDoubleClick;
    public static event Core.delegate_onpress WasPress;
    public static event Core.delegate_onpress WasHover;
    public static event Core.delegate_drag WasDrag;
    public static event Core.delegate_default WasDragOver;
    public static event Core.delegate_default WasDragOut;
    public static event Core.delegate_default WasFixedUpdate;

    /// <summary>
    /// A copy of the core numbers, since a handler may DeAssociate this button while the event
    /// runs.
    /// </summary>
    List<int> Froms()
    {
        return new List<int>(funcs.Keys);
    }

    void Start()
    {
        if (WasStar != null) WasStar(gameObject, Froms());
    }

    void FixedUpdate()
    {
        if (WasFixedUpdate != null) WasFixedUpdate(gameObject, Froms());
    }

    void OnClick()
    {
        if (WasClick != null) WasClick(gameObject, Froms());
    }

    void OnDoubleClick()
    {
        if (WasDoubleClick != null) WasDoubleClick(gameObject, Froms());
    }

    void OnPress(bool isPressed)
    {
        if (WasPress != null) WasPress(gameObject, isPressed, Froms());
    }

    void OnHover(bool isOver)
    {
        if (WasHover != null) WasHover(gameObject, isOver, Froms());
    }

    void OnDrag(Vector2 delta)
    {
        if (WasDrag != null) WasDrag(gameObject, delta, Froms());
    }

    void OnDragOver()
    {
        if (WasDragOver != null) WasDragOver(gameObject, Froms());
    }

    void OnDragOut()
    {
        if (WasDragOut != null) WasDragOut(gameObject, Froms());
    }
}
