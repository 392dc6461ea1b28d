// The host's part: touches sent to objects as NGUI's camera sends them, and the screen as text.
using System;
using System.Linq;
using UnityEngine;

public static class Touch
{
    /// <summary>An active object of that name, else the touchable object under a label showing that text.</summary>
    public static GameObject Target(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go != null) return go;
        UILabel label = Engine.Behaviours<UILabel>().FirstOrDefault(l => l.text == name);
        for (Transform t = label != null ? label.transform : null; t != null; t = t.parent)
            if (t.GetComponent<Collider>() != null) return t.gameObject;
        throw new ArgumentException("nothing named " + name);
    }

    /// <summary>A target whose collider is off, or that has none, gets nothing.</summary>
    static bool Touchable(GameObject go)
    {
        Collider c = go.GetComponent<Collider>();
        return c != null && c.enabled;
    }

    public static void Press(GameObject go, bool pressed)
    {
        if (Touchable(go)) go.SendMessage("OnPress", pressed);
    }

    public static void Tap(GameObject go)
    {
        if (!Touchable(go)) return;
        go.SendMessage("OnPress", true);
        go.SendMessage("OnPress", false);
        go.SendMessage("OnClick");
    }

    /// <summary>Two taps in two frames, the second followed by a double-click.</summary>
    public static void DoubleTap(GameObject go)
    {
        Engine.Frame(() => Tap(go));
        Engine.Frame(() =>
        {
            Tap(go);
            if (Touchable(go)) go.SendMessage("OnDoubleClick");
        });
    }

    public static void Drag(GameObject go, Vector2 delta)
    {
        if (!Touchable(go)) return;
        go.SendMessage("OnPress", true);
        go.SendMessage("OnDrag", delta);
        go.SendMessage("OnPress", false);
    }

    /// <summary>Names, active state, label texts, sprite names, clip names and lengths.</summary>
    public static void Show(Transform t, string indent)
    {
        GameObject go = t.gameObject;
        string line = indent + go.name + (go.activeSelf ? "" : " (inactive)");
        UILabel label = go.GetComponent<UILabel>();
        if (label != null) line += " \"" + label.text + "\"";
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) line += " [" + sprite.spriteName + "]";
        AudioSource source = go.GetComponent<AudioSource>();
        if (source != null && source.clip != null) line += " clip " + source.clip.name + " " + source.clip.length.ToString("0.00") + " s";
        Core_myplayer player = go.GetComponent<Core_myplayer>();
        if (player != null)
            foreach (AudioClip clip in player.playlist.Concat(player.storage))
                line += "\n" + indent + "  - " + clip.name + " " + clip.length.ToString("0.00") + " s";
        Console.WriteLine(line);
        foreach (Transform child in t) Show(child, indent + "  ");
    }
}
