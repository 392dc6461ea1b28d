using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player core on the object named Core_MyPlayer, next to its AudioSource. playlist holds the
/// clips the folder browser loads; storage holds the saved takes, the newest at index 0.
/// </summary>
public class Core_myplayer : Core
{
    public List<AudioClip> playlist = new List<AudioClip>();
    public List<AudioClip> storage = new List<AudioClip>();

    // The core that opened the folder browser; "Back" hands its opener back to it.
    private int foldersCore;

    public void SaveTrack(AudioClip clip)
    {
        storage.Insert(0, clip);
        GetComponent<AudioSource>().clip = clip;
    }

    public override void _ReciveMessage(string func, int from)
    {
        switch (func)
        {
            case "EnableFillPlaylist":
                foldersCore = from;
                break;
            case "Back":
                _SendMessege("EnableFillFolders", number, foldersCore);
                // An empty message makes Escape quit again.
                SetEscapeMessege(string.Empty);
                break;
            default:
                break;
        }
    }
}
