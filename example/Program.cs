// The host's part: opens the menu and turns typed lines into frames, touches and keys
// (see README for the commands).
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Registers every scene, loads StartScene and runs one frame so the menu exists before the
    /// first command. It then reads commands until the app quits or input ends. A failing command
    /// prints "? " and its message, and the loop goes on with the next line.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("StartScene");
        Engine.Frame();
        string line;
        while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            try { Command(words); }
            catch (Exception e) { Console.WriteLine("? " + e.Message); }
        }
    }

    public static void Command(string[] words)
    {
        // This is everything after the command word, joined by single spaces, so a target can be a
        // label text such as "Pro version".
        string arg = string.Join(" ", words.Skip(1));
        GameObject target;
        switch (words[0])
        {
            // The target is found before the frame runs, so an unknown name throws here and no
            // frame is spent.
            case "tap": target = Touch.Target(arg); Engine.Frame(() => Touch.Tap(target)); return;
            case "hold": target = Touch.Target(arg); Engine.Frame(() => Touch.Press(target, true)); return;
            case "release": target = Touch.Target(arg); Engine.Frame(() => Touch.Press(target, false)); return;
            case "doubletap": Touch.DoubleTap(Touch.Target(arg)); return;
            case "drag":
                // The last two words are the drag's x and y, and the words between them form the
                // name, so "drag Fader 30 0" drags Fader by (30, 0).
                target = Touch.Target(string.Join(" ", words.Skip(1).Take(words.Length - 3)));
                Vector2 delta = new Vector2(float.Parse(words[words.Length - 2]), float.Parse(words[words.Length - 1]));
                Engine.Frame(() => Touch.Drag(target, delta));
                return;
            case "key":
                if (arg != "escape") throw new ArgumentException("only the escape key is known");
                Engine.PressKey(KeyCode.Escape);
                break;
            case "wait": Engine.Run(float.Parse(arg)); return;
            case "load": Engine.LoadScene(arg); break;
            case "mic": Microphone.hostFile = arg; return;
            case "speaker": AudioSettings.speakerFile = arg; return;
            case "show": Touch.Show(Touch.Target(arg).transform, ""); return;
            default: throw new ArgumentException("unknown command " + words[0]);
        }
        // Only key and load reach this line, and each gets one frame for its effect to run; every
        // other case returns or throws first.
        Engine.Frame();
    }
}
