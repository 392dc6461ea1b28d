// Replacement for the NGUI interface library (not available here): only the members this app calls.
using System.Collections.Generic;

/// <summary>
/// One callback in a list such as UIButton.onClick or UITweener.onFinished.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;

    public EventDelegate() { }

    public EventDelegate(Callback callback)
    {
        mCallback = callback;
    }

    public bool isValid
    {
        get { return mCallback != null; }
    }

    public bool Execute()
    {
        if (mCallback == null)
            return false;
        mCallback();
        return true;
    }

    /// <summary>
    /// Appends the callback; the list runs its callbacks in the order they were added.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    /// <summary>
    /// Replaces whatever the list held with this one callback.
    /// </summary>
    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        return Add(list, callback);
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list == null)
            return false;
        foreach (EventDelegate del in list)
        {
            if (del != null && del.isValid)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Runs a copy of the list, so a callback may add to or clear the list while it runs.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        foreach (EventDelegate del in new List<EventDelegate>(list))
        {
            if (del != null)
                del.Execute();
        }
    }
}
