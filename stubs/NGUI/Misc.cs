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
/// Places its object at the container's centre, plus pixelOffset, plus relativeOffset times the
/// container's size: each frame, or once when runOnlyOnce is set.
/// </summary>
public class UIAnchor : MonoBehaviour
{
    public bool runOnlyOnce = true;
    public GameObject container;
    public Vector2 pixelOffset;
    public Vector2 relativeOffset;

    void Update()
    {
        if (container == null)
            return;
        Vector2 size = UIRect.SizeOf(container.transform);
        Vector3 centre = UIRect.CentreOf(container.transform, transform);
        transform.localPosition = new Vector3(centre.x + pixelOffset.x + relativeOffset.x * size.x,
            centre.y + pixelOffset.y + relativeOffset.y * size.y, transform.localPosition.z);
        if (runOnlyOnce)
            enabled = false;
    }
}
