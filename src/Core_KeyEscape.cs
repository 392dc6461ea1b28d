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

        // 0.5 s lockout after each Escape. OnGUI sees both key down and key up events, so without
        // it one press would act twice.
        if (isNeedDelay)
        {
            ToNextTime += Time.deltaTime;
            if (ToNextTime > 0.5f)
            {
                isNeedDelay = false;
                isToNext = true;
            }
        }

        if (evt.isKey && evt.keyCode == KeyCode.Escape && isToNext)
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
            ToNextTime = 0f;
            isToNext = false;
        }
    }
}
