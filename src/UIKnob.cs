/*
 * Rotary knob. Its value in [0,1] is stored as an angle between min_angle and max_angle. Setting
 * value clamps it, turns the foreground transform by the change in angle and fires OnValueChange.
 * A vertical drag moves the value, and a double-click restores default_value. Start ensures a
 * SphereCollider sized to the foreground sprite, so NGUI can deliver these events.
 */
using System.Collections.Generic;
using UnityEngine;
public class UIKnob : MonoBehaviour
{
    public Transform foreground;

    [Range(0f, 1f)]
    public float default_value;

    /// <summary>
    /// pos is not read or written in this class.
    /// </summary>
    Vector3 pos;

    float _angle;
    public float min_angle = -135;
    public float max_angle = 135;

    public float drag_amount = 0.005f;

    [Range(0f, 1f)]
    public float collider_scale = 1;

    public List<EventDelegate> OnValueChange = new List<EventDelegate>();

    void Start()
    {
        SphereCollider collider = gameObject.GetComponent<SphereCollider>();

        if (collider == null)
        {
            collider = gameObject.AddComponent<SphereCollider>();
       
        }
        // The radius is half the sprite width times collider_scale. A 200-wide sprite at scale 0.5
        // gives 50.
        collider.radius = foreground.GetComponent<UISprite>().width / 2f * collider_scale;

        // Going through the setter turns the foreground to the default and fires OnValueChange
        // once at startup.
        value = default_value;
    }

    public float value
    {
        get
        {
            // With -135 and 135, an _angle of 0 gives 0.5 and 135 gives 1.
            return (_angle - min_angle) / (max_angle - min_angle);
        }
        set
        {
            float valueForWork;
            if (value < 0) { valueForWork = 0;}
            else if (value > 1) {valueForWork = 1;}
            else
            { 
               valueForWork = value;
            }
            // With -135 and 135, a value of 0.25 gives an angle of -67.5.
            angle = min_angle + (max_angle - min_angle) * valueForWork;
            // The setter notifies on every set, even when clamping leaves the value unchanged,
            // such as when dragging past an end.
            Notify();
        }
    }


    float angle
    {
        get
        {
            return _angle;
        }
        set
        {
            // Rotates by old minus new angle, so the foreground moves only by the change. _angle
            // starts at 0, so the authored orientation counts as angle 0.
            foreground.RotateAround(foreground.position, new Vector3(0, 0, 1), _angle - value);
            _angle = value;
        }
    }

    void OnDrag(Vector2 delta)
    {
        // Only vertical movement counts. A drag of 100 units up at 0.005 adds 0.5.
        float delta_value = delta.y * drag_amount;

        value += delta_value;
    }

    void OnDoubleClick()
    {
        value = default_value;
    }

    void Notify()
    {
        if (EventDelegate.IsValid(OnValueChange)) { EventDelegate.Execute(OnValueChange); }
    }

}
