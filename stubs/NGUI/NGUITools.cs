// Replacement for the NGUI interface library (not available here): only the members this app calls.
using UnityEngine;

public static class NGUITools
{
    /// <summary>
    /// An empty child object under the parent, at the parent's origin.
    /// </summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(go, parent);
        return go;
    }

    /// <summary>
    /// A copy of the prefab (with its children and components) under the parent.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        Attach(go, parent);
        return go;
    }

    static void Attach(GameObject go, GameObject parent)
    {
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(0f, 0f, 0f);
        go.transform.localScale = new Vector3(1f, 1f, 1f);
    }
}

/// <summary>
/// The chosen language; no dictionary is loaded here.
/// </summary>
public static class Localization
{
    public static string language { get; set; } = "English";
}
