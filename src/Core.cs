/*
 * Base component for screens that react to button events through a per-button function string.
 * Each Core has a number, and _init stores a string under that number in the funcs map of every
 * button's Core_button, adding the component when it is absent, and then subscribes to
 * Core_button's static events. When a button raises an event with its list of core numbers, each
 * subscribed Core looks for its own number in that list. If it is there, the Core reads the string
 * with GetFunc and handles it in an overridden virtual method. Cores also pass strings to each
 * other through the static WasSend event, filtered by target number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class Core : MonoBehaviour
{
    /// <summary>
    /// Identifies this core: it is the key this core uses in each button's funcs map, and a
    /// message's to value must equal it to reach this core.
    /// </summary>
    public int number;
    public List<GameObject> buttons;
    /// <summary>
    /// Parallel to buttons: functions[i] is the string _init gives to buttons[i]. If this list is
    /// shorter, the remaining buttons get an empty string; extra entries are ignored.
    /// </summary>
    public List<string> functions;
    public List<UIButton> uibutatst;

    public Core(List<GameObject> _buttons, List<string> _functions) { _init(_buttons, _functions); }
    //default initialization
    public Core() { }

    /// <summary>
    /// Signatures of Core_button's events. froms is a list of core numbers, and each handler below
    /// acts only on entries equal to number.
    /// </summary>
    public delegate void delegate_drag(GameObject obj, Vector2 delta, IList<int> froms);
    public delegate void delegate_default(GameObject obj, IList<int> froms);
    public delegate void delegate_onpress(GameObject obj, bool ispressed, IList<int> froms);
    /// <summary>
    /// A message between cores: func is the text, from is the sender's number and to is the
    /// receiver's number.
    /// </summary>
    public delegate void delegate_exchange(string func, int from, int to);

    //EventHandlers exchemessages
    public static event delegate_exchange WasSend;

    public void _init(List<GameObject> _buttons, List<string> _functions)
    {
        buttons = _buttons;
        for (int i = 0; i < buttons.Count; i++)
        {
            if (i < _functions.Count)
            {
                Associate(buttons[i], _functions[i]);
            }
            else
                Associate(buttons[i],string.Empty);     
        }              
        // Subscription happens here, so every call to _init, including the one in Awake, adds this
        // core's handlers.
        enable();
    }

    //AssosioteByFunction
    public void Associate(GameObject obj, string func)
    {
        // The recursion runs once: after AddComponent the component exists and the first branch
        // stores the string. An existing entry for this core is overwritten, so associating again
        // replaces the string rather than adding a second one.
        if (obj.GetComponent<Core_button>() != null)
        {
            if (!obj.GetComponent<Core_button>().funcs.ContainsKey(number))
                obj.GetComponent<Core_button>().funcs.Add(number, func);
            else
                obj.GetComponent<Core_button>().funcs[number] = func;
        }
        else
        {
            obj.AddComponent<Core_button>();
            Associate(obj,func);
        }
    }

    //DeAssosioteByFunction
    public void DeAssociate(GameObject obj)
    {
        // Only this core's entry is removed; strings that other cores stored on the same button
        // stay. The object must carry a Core_button.
        if (obj.GetComponent<Core_button>().funcs != null)
            if (obj.GetComponent<Core_button>().funcs.ContainsKey(number))
                obj.GetComponent<Core_button>().funcs.Remove(number);
    }

    //delete button
    public void DelButton(int index)
    {
        if (index < buttons.Count)
        {
            // Moves the last button into the freed slot and drops the tail, so order changes:
            // [A,B,C] with index 0 becomes [C,B]. The button's funcs entry is left in place.
            buttons[index] = buttons[buttons.Count - 1];
            buttons.RemoveAt(buttons.Count - 1);
        }
    }
    /// <summary>
    /// Removes the first occurrence by reference and keeps the order of the rest; the funcs entry
    /// is left in place.
    /// </summary>
    public void DelButton(GameObject obj)
    {
        buttons.Remove(obj);
    }

//get func by button
    public string GetFunc(GameObject obj)
    {
        // Returns an empty string when the button has no entry for this core, so a switch on the
        // result falls to its default case.
        if (obj.GetComponent<Core_button>().funcs.ContainsKey(number))
            return obj.GetComponent<Core_button>().funcs[number];
        else
        {
            Debug.Log("This Button isnt Assosiated");
            return string.Empty;
        }
    }

    //set func to button
    public void SetFunc(GameObject obj, string func)
    {
        // Unlike Associate, this never adds an entry; for an unassociated button it only logs.
        if (obj.GetComponent<Core_button>().funcs.ContainsKey(number))
            obj.GetComponent<Core_button>().funcs[number] = func;
        else Debug.Log("This Button isnt Assosiated");
    }

//escape
    public void SetEscapeMessege(string messege)
    {
        // Static state read when Escape is pressed: Core_KeyEscape sends CurrentMessege to core
        // toCore, and an empty message quits the application. This overload targets this core
        // itself.
        ForKeyEscape.CurrentMessege = messege;
        ForKeyEscape.toCore = number;
    }
    public void SetEscapeMessege(string messege, int fromCore)
    {
        ForKeyEscape.CurrentMessege = messege;
        ForKeyEscape.toCore = fromCore;
    }

    //get game object by function
    public List<ListGO> GetObjByFunc(string func)
    {
        // Collects (index, object) pairs in button order for every button whose string for this
        // core equals func. It returns an empty list when nothing matches, while callers that take
        // [0] need at least one match. Every button must carry a Core_button.
        List<ListGO> resu = new List<ListGO>();
        int i;
        for (i = 0; i < buttons.Count; i++)
            if (buttons[i].GetComponent<Core_button>().funcs.ContainsKey(number))
                if (buttons[i].GetComponent<Core_button>().funcs[number] == func)
                    resu.Add(new ListGO(i, buttons[i]));        
        return resu;
    }
    #region Exchenge mishans
    public void _SendMessege(string func, int from, int to)//from button. leave "to" when reciving
    {
        // Every subscribed core receives this, and _ReciveMessage_event drops it unless to equals
        // that core's number, so one core can address another by number.
        WasSend(func, from, to);
    }
    #endregion
    //*************************MY_GREATE_SWITCH_v0.666*******************************
#region init switches
    public void enable()
    {
        // The static events keep a reference to this instance until disable removes the handlers.
        Core_button.WasStar += new delegate_default(_Start_event);
        Core_button.WasClick += new delegate_default(_OnClick_event);
        Core_button.WasDoubleClick += new delegate_default(_OnDoubleClick_event);
        Core_button.WasPress += new delegate_onpress(_OnPress_event);
        Core_button.WasDrag += new delegate_drag(_OnDrag_event);
        Core_button.WasDragOver += new delegate_default(_OnDragOver_event);
        Core_button.WasDragOut += new delegate_default(_OnDragOut_event);
        Core_button.WasFixedUpdate += new delegate_default(_OnFixedUpdate_event);
        Core_button.WasHover += new delegate_onpress(_OnHover_event);
        WasSend += new delegate_exchange(_ReciveMessage_event);
    }

    public void disable()
    {
        // Removing with new delegate instances works because delegates compare equal by target and
        // method.
        Core_button.WasStar -= new delegate_default(_Start_event);
        Core_button.WasClick -= new delegate_default(_OnClick_event);
        Core_button.WasDoubleClick -= new delegate_default(_OnDoubleClick_event);
        Core_button.WasPress -= new delegate_onpress(_OnPress_event);
        Core_button.WasDrag -= new delegate_drag(_OnDrag_event);
        Core_button.WasDragOver -= new delegate_default(_OnDragOver_event);
        Core_button.WasDragOut -= new delegate_default(_OnDragOut_event);
        Core_button.WasFixedUpdate -= new delegate_default(_OnFixedUpdate_event);
        Core_button.WasHover -= new delegate_onpress(_OnHover_event);
        WasSend -= new delegate_exchange(_ReciveMessage_event);
    }

    public void OnDisable()
    {
        disable();
    }

    public void OnEnable()
    {
        // Awake has subscribed already on the first enable, so the handlers are removed first and
        // each is added once.
        disable();
        enable();
    }
#endregion

#region Switches__unlocked
    private void _ReciveMessage_event(string func, int from, int to)
    {
        // Passes the sender's number on; the receiver never sees to.
        if (to == number) _ReciveMessage(func, from);
    }
    private void _Start_event(GameObject obj, IList<int> froms)
    {
        // The loop does not stop at a match, so a number listed twice in froms calls the override
        // twice.
        for (int i = froms.Count - 1; i >= 0; --i)
            if (froms[i] == number) //if each button related with core
                _Start(obj);
    }
    private void _OnClick_event(GameObject obj, IList<int> froms)
    {
        for (int i = froms.Count - 1; i >= 0; --i)
            if (froms[i] == number) //if each button related with core
                _OnClick(obj);
    }
    private void _OnDoubleClick_event(GameObject obj, IList<int> froms)
    {
        for (int i = froms.Count - 1; i >= 0; --i)
            if (froms[i] == number) //if each button related with core
                _OnDoubleClick(obj);
    }
    private void _OnPress_event(GameObject obj, bool ispressed, IList<int> froms)
    {
        for (int i = froms.Count - 1; i >= 0; --i)
            if (froms[i] == number) //if each button related with core
                _OnPress(obj, ispressed);
    }
    private void _OnHover_event(GameObject obj, bool isOver, IList<int> froms)
    {
        for (int i = froms.Count - 1; i >= 0; --i)
            if (froms[i] == number) //if each button related with core
                _OnHover(obj, isOver);
    }
    private void _OnDrag_event(GameObject obj, Vector2 delta, IList<int> froms)
    {
        for (int i = froms.Count - 1; i >= 0; --i)
            if (froms[i] == number) //if each button related with core
                _OnDrag(obj,delta);
    }
    private void _OnDragOver_event(GameObject obj, IList<int> froms)
    {
        for (int i = froms.Count - 1; i >= 0; --i)
            if (froms[i] == number) //if each button related with core
                _OnDragOver(obj);
    }
    private void _OnDragOut_event(GameObject obj, IList<int> froms)
    {
        for (int i = froms.Count - 1; i >= 0; --i)
            if (froms[i] == number) //if each button related with core
                _OnDragOut(obj);
    }
    private void _OnFixedUpdate_event(GameObject obj, IList<int> froms)
    {
        for (int i = froms.Count - 1; i >= 0; --i)
            if (froms[i] == number) //if each button related with core
                _OnFixedUpdate(obj);
    }
    #endregion

#region Virtual_method
    /// <summary>
    /// Empty defaults: subclasses override only the events they need, usually by switching on
    /// GetFunc(obj).
    /// </summary>
    public virtual void _ReciveMessage(string func,int froms)
    {
    }
    public virtual void _Start(GameObject obj)
    {
    }
    public virtual void _OnClick(GameObject obj)
    {
    }
    public virtual void _OnDoubleClick(GameObject obj)
    {
    }
    public virtual void _OnPress(GameObject obj, bool ispressed)
    {
    }
    public virtual void _OnHover(GameObject obj, bool isOver)
    {
    }
    public virtual void _OnDrag(GameObject obj, Vector2 delta)
    {
    }
    public virtual void _OnDragOver(GameObject obj)
    {
    }
    public virtual void _OnDragOut(GameObject obj)
    {
    }
    public virtual void _OnFixedUpdate(GameObject obj)
    {
    }
    #endregion
    public void Awake() 
    {
        // Pairs the inspector lists and subscribes; OnEnable later repeats the subscription
        // without creating duplicates.
        _init(buttons, functions);
    }
}
