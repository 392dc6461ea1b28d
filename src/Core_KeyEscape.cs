using UnityEngine;

public class Core_KeyEscape : Core
{
    void Awake()
    {
        base.Awake();
        // An empty message means Escape quits the application.
        ForKeyEscape.CurrentMessege = string.Empty;
    }
    private float ToNextTime;
    private bool isToNext = true;
    private bool isNeedDelay = false;

    void Start()
    {

    }
    void OnGUI()
    {
        Event evt = Event.current;

        // 0.5 s lockout after each Escape, timed by the clock, as OnGUI runs several times a frame.
        // OnGUI sees both key down and key up events, and only key down acts.
        if (isNeedDelay)
        {
            if (Time.time - ToNextTime > 0.5f)
            {
                isNeedDelay = false;
                isToNext = true;
            }
        }

        if (evt.type == EventType.KeyDown && evt.keyCode == KeyCode.Escape && isToNext)
        {            
            switch (ForKeyEscape.CurrentMessege)
            {
                case "":
                    Application.Quit();
                    break;
                default:
                    // Delivered to the core chosen by SetEscapeMessege.
                    _SendMessege(ForKeyEscape.CurrentMessege, number, ForKeyEscape.toCore);
                    break;
            }
            isNeedDelay = true;
            ToNextTime = Time.time;
            isToNext = false;
        }
    }
}
