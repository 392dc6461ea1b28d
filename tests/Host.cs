using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the example's scenes as the program does: the same scenes, the same typed commands.
/// </summary>
public static class Host
{
    static Host() { Scenes.Register(); }

    /// <summary>An empty world, then the scene and its first frame.</summary>
    public static void Load(string scene)
    {
        Engine.Reset();
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>Lines as typed to the program: tap, hold, release, doubletap, drag, key, wait, load, mic, speaker.</summary>
    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
            Program.Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
    }

    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    public static bool Logged(string text) { return Engine.Logs.Any(l => l.Contains(text)); }

    /// <summary>A 16-bit WAV of a sine tone, made for the test.</summary>
    public static string Tone(string name, float seconds, int rate = 44100, int channels = 1, float amplitude = 0.5f)
    {
        string path = Path.Combine(Path.GetTempPath(), "tests-" + name + ".wav");
        int frames = (int)(seconds * rate);
        using (var w = new BinaryWriter(File.Create(path)))
        {
            w.Write("RIFF".ToCharArray()); w.Write(36 + frames * channels * 2); w.Write("WAVEfmt ".ToCharArray());
            w.Write(16); w.Write((short)1); w.Write((short)channels); w.Write(rate); w.Write(rate * channels * 2);
            w.Write((short)(channels * 2)); w.Write((short)16); w.Write("data".ToCharArray()); w.Write(frames * channels * 2);
            for (int i = 0; i < frames * channels; i++)
                w.Write((short)(amplitude * 32767 * Math.Sin(2 * Math.PI * 440 * (i / channels) / rate)));
        }
        return path;
    }

    /// <summary>A clip of a steady value, so what is heard can be told apart by level.</summary>
    public static AudioClip Level(string name, float value, float seconds = 1f, int channels = 1)
    {
        AudioClip clip = AudioClip.Create(name, (int)(seconds * 44100), channels, 44100, false, false);
        clip.SetData(Enumerable.Repeat(value, clip.samples * channels).ToArray(), 0);
        return clip;
    }
}
