// Replacement for the NGUI interface library (not available here): only the members this app calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs onClick when clicked while enabled, and shows its state sprites on the tween target's
/// UISprite and its state colours on the tween target's widget.
/// </summary>
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>
    /// The object whose sprite shows the state; its own object unless set (null shows nothing).
    /// </summary>
    public GameObject tweenTarget;

    public string hoverSprite;
    public string pressedSprite;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    [SerializeField] string mNormalSprite;
    [SerializeField] bool mIsEnabled = true;
    [SerializeField] Color mDefaultColor = Color.white;

    /// <summary>
    /// The target widget's colour when the button wakes; a new one shows at once while enabled.
    /// </summary>
    public Color defaultColor
    {
        get { return mDefaultColor; }
        set
        {
            mDefaultColor = value;
            if (isEnabled)
                SetColor(value);
        }
    }

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            SetSprite(value);
        }
    }

    /// <summary>
    /// Off also turns the collider off, so touches pass it by; with a collider, its state is the
    /// answer.
    /// </summary>
    public bool isEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return enabled && (col != null ? col.enabled : mIsEnabled);
        }
        set
        {
            mIsEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null)
                col.enabled = value;
            SetColor(value ? defaultColor : disabledColor);
        }
    }

    void Awake()
    {
        if (tweenTarget == null)
            tweenTarget = gameObject;
        if (string.IsNullOrEmpty(mNormalSprite))
        {
            UISprite sprite = tweenTarget.GetComponent<UISprite>();
            if (sprite != null)
                mNormalSprite = sprite.spriteName;
        }
        UIWidget widget = tweenTarget.GetComponent<UIWidget>();
        if (widget != null)
            mDefaultColor = widget.color;
    }

    void OnPress(bool isPressed)
    {
        if (!isEnabled)
            return;
        SetSprite(isPressed ? pressedSprite : mNormalSprite);
        SetColor(isPressed ? pressed : defaultColor);
    }

    void OnHover(bool isOver)
    {
        if (isEnabled)
            SetColor(isOver ? hover : defaultColor);
    }

    void OnClick()
    {
        if (isEnabled)
            EventDelegate.Execute(onClick);
    }

    void SetSprite(string name)
    {
        if (tweenTarget == null || string.IsNullOrEmpty(name))
            return;
        UISprite sprite = tweenTarget.GetComponent<UISprite>();
        if (sprite != null)
            sprite.spriteName = name;
    }

    void SetColor(Color color)
    {
        UIWidget widget = tweenTarget != null ? tweenTarget.GetComponent<UIWidget>() : null;
        if (widget != null)
            widget.color = color;
    }
}

public class UIProgressBar : MonoBehaviour
{
    public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public UIWidget foregroundWidget;
    public Transform thumb;
    public FillDirection fillDirection = FillDirection.LeftToRight;

    [SerializeField] protected float mValue = 1f;

    /// <summary>
    /// Clamped to 0..1; a change moves the thumb and runs onChange.
    /// </summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float v = value < 0f ? 0f : (value > 1f ? 1f : value);
            if (v == mValue)
                return;
            mValue = v;
            ForceUpdate();
        }
    }

    /// <summary>
    /// The first update places the thumb for the starting value.
    /// </summary>
    protected virtual void Start()
    {
        PlaceThumb();
    }

    /// <summary>
    /// Puts the thumb at the value's point along the foreground and runs onChange.
    /// </summary>
    public void ForceUpdate()
    {
        PlaceThumb();
        EventDelegate.Execute(onChange);
    }

    void PlaceThumb()
    {
        if (thumb != null && foregroundWidget != null)
        {
            Vector3 centre = foregroundWidget.transform.localPosition;
            Vector3 p = thumb.localPosition;
            float f = mValue - 0.5f;
            switch (fillDirection)
            {
                case FillDirection.LeftToRight: p.x = centre.x + f * foregroundWidget.width; break;
                case FillDirection.RightToLeft: p.x = centre.x - f * foregroundWidget.width; break;
                case FillDirection.BottomToTop: p.y = centre.y + f * foregroundWidget.height; break;
                case FillDirection.TopToBottom: p.y = centre.y - f * foregroundWidget.height; break;
            }
            thumb.localPosition = p;
        }
    }
}

public class UISlider : UIProgressBar
{
    /// <summary>
    /// A thumb with its own collider passes its drags on to the slider.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        if (thumb != null && thumb.gameObject != gameObject && thumb.GetComponent<Collider>() != null)
            thumb.gameObject.AddComponent<ThumbDrag>().slider = this;
    }

    class ThumbDrag : MonoBehaviour
    {
        public UISlider slider;

        void OnDrag(Vector2 delta)
        {
            slider.OnDrag(delta);
        }
    }

    /// <summary>
    /// A drag along the fill direction moves the value by the dragged share of the bar's length
    /// (the foreground's, or else this widget's).
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        UIWidget w = foregroundWidget != null ? foregroundWidget : GetComponent<UIWidget>();
        if (w == null)
            return;
        switch (fillDirection)
        {
            case FillDirection.LeftToRight: value += delta.x / w.width; break;
            case FillDirection.RightToLeft: value -= delta.x / w.width; break;
            case FillDirection.BottomToTop: value += delta.y / w.height; break;
            case FillDirection.TopToBottom: value -= delta.y / w.height; break;
        }
    }
}

/// <summary>
/// A check box: a click flips value.
/// </summary>
public class UIToggle : MonoBehaviour
{
    public bool value;

    void OnClick()
    {
        if (enabled)
            value = !value;
    }
}

public class UIPopupList : MonoBehaviour
{
    public UIAtlas atlas;
    public Font trueTypeFont;
    public List<string> items = new List<string>();
}
