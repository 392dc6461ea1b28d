// Replacement for the NGUI interface library (not available here): only the members this app calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The root of a UI; list holds the enabled roots.
/// </summary>
public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    public int manualHeight = 720;

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}

/// <summary>
/// Its size is set by whoever builds the panel.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public float width;
    public float height;
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// Nothing to do: no scroll bars are drawn here.
    /// </summary>
    public void UpdatePosition() { }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

/// <summary>
/// Lays its active children out in one column, cellHeight apart, from the top down.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;

    public void Reposition()
    {
        int row = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
                continue;
            child.localPosition = new Vector3(0f, -row * cellHeight, child.localPosition.z);
            row++;
        }
    }
}

/// <summary>
/// Offsets from its container, kept as values.
/// </summary>
public class UIAnchor : MonoBehaviour
{
    public bool runOnlyOnce = true;
    public GameObject container;
    public Vector2 pixelOffset;
    public Vector2 relativeOffset;
}
