/*
 * Runs the Deck scene through taps, keys and drags, and checks its folder browser, escape
 * handling, playlist loading, faders, pads and presets. Each test gets its own empty folder under
 * the system temp path, which Browse reaches by tapping through the path's parts from the top of
 * the folder list. Entries reads the labels the browser shows, and Player gives the component
 * whose playlist gets the loaded files. Two tests call private path helpers of Core_Folders by
 * reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DeckTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a fresh folder, deleted with its
    /// contents in Dispose.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "deck-" + Guid.NewGuid().ToString("N"));

    public DeckTests() { Directory.CreateDirectory(dir); }

    public void Dispose() { Directory.Delete(dir, true); }

    static string[] Entries()
    {
        // Reads the label text of each Grid child in the order the children are held.
        return GameObject.Find("Grid").transform.Cast<Transform>().Select(t => t.FindChild("Label").GetComponent<UILabel>().text).ToArray();
    }

    void Browse()
    {
        Host.Load("Deck");
        Host.Do("tap Folders");
        // Splits only on '/', so a path such as /tmp/deck-abc is browsed by tapping "tmp" and then
        // "deck-abc".
        foreach (string s in dir.Split('/', StringSplitOptions.RemoveEmptyEntries))
            Host.Do("tap " + s);
    }

    static Core_myplayer Player() { return Host.Get<Core_myplayer>("Core_MyPlayer"); }

    [Fact]
    public void EscapeQuitsWhenNoMessageIsSet()
    {
        Host.Load("Deck");
        Host.Do("key escape");
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void EscapeHandsTheOpenerBackThenQuits()
    {
        Host.Load("Deck");
        // The first escape after opening a folder does not quit, and the list stays as it was with
        // "<<". After the list is reopened at the top, two escapes 0.6 s apart quit.
        Host.Do("tap Folders", "tap tmp", "key escape", "wait 0.6");
        Assert.False(Engine.QuitCalled);
        Assert.Contains("<<", Entries());
        Host.Do("tap Folders");
        Assert.Contains("tmp", Entries());
        Assert.DoesNotContain("<<", Entries());
        Host.Do("key escape", "wait 0.6", "key escape");
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void EscapeReleasedAfterTheLockoutActsOnce()
    {
        Host.Load("Deck");
        Host.Do("tap Folders", "tap tmp");
        // A 0.6 s frame spans the wait in one step, and escape still acts only once.
        Engine.frameTime = 0.6f;
        Host.Do("key escape", "wait 0.6");
        Assert.False(Engine.QuitCalled);
    }

    [Fact]
    public void TappedFileLoadsIntoThePlaylistUnderItsName()
    {
        File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "tone.mp3"), Path.Combine(dir, "a.mp3"));
        Browse();
        Host.Do("tap a.mp3", "wait 0.5");
        Assert.Equal("a", Player().playlist.Single().name);
        // The copied tone plays for about one second.
        Assert.InRange(Player().playlist[0].length, 0.95f, 1.1f);
    }

    [Fact]
    public void OnlyMp3AndWavUpTo38MillionBytesAreListed()
    {
        Directory.CreateDirectory(Path.Combine(dir, "sub"));
        // SetLength gives each file its size without writing content. The sizes sit on both sides
        // of the 38,000,000-byte limit.
        foreach (var (name, size) in new[] { ("edge.wav", 38000000L), ("big.mp3", 38000001L), ("x.mp3", 1L), ("UP.MP3", 1L), ("notes.txt", 1L) })
            using (FileStream f = File.Create(Path.Combine(dir, name)))
                f.SetLength(size);
        Browse();
        // The result shows the "<<" entry, a folder and files up to the limit. The 38,000,001-byte
        // file, the .txt file and "UP.MP3" are left out, so the extension check is case-sensitive.
        // Ordinal sorting makes the check independent of listing order.
        Assert.Equal(new[] { "<<", "edge.wav", "sub", "x.mp3" }, Entries().OrderBy(s => s, StringComparer.Ordinal));
    }

    [Fact]
    public void BackEntryClimbsToTheRootWhereThereIsNone()
    {
        Browse();
        Host.Do("tap <<");
        Assert.Contains(Path.GetFileName(dir), Entries());
        Host.Do("tap <<");
        Assert.Contains("tmp", Entries());
        Assert.DoesNotContain("<<", Entries());
    }

    [Fact]
    public void FileThatFailsToLoadStaysDisabled()
    {
        // An empty gone.wav is listed and then deleted before it is tapped, so loading it fails.
        File.WriteAllText(Path.Combine(dir, "gone.wav"), "");
        File.Move(Host.Tone("deck-good", 0.5f), Path.Combine(dir, "good.wav"));
        Browse();
        File.Delete(Path.Combine(dir, "gone.wav"));
        Host.Do("tap gone.wav", "tap good.wav", "wait 0.5");
        // The failed entry's button is disabled, while the good file beside it still loads and
        // appears in the playlist.
        Assert.False(Touch.Target("gone.wav").GetComponent<UIButton>().isEnabled);
        Assert.True(Touch.Target("good.wav").GetComponent<UIButton>().isEnabled);
        Assert.Equal("good", Player().playlist.Single().name);
        Assert.Equal(0.5f, Player().playlist[0].length, 3);
    }

    [Theory]
    [InlineData("UpFolder", "C:\\a\\b\\", "C:\\a\\")]
    [InlineData("UpFolder", "C:/", "C:/")]
    [InlineData("FolderName", "C:\\m\\song", "song")]
    [InlineData("FolderName", "/m/dir/", "")]
    public void PathHelpers(string method, string path, string expected)
    {
        Host.Load("Deck");
        MethodInfo m = typeof(Core_Folders).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance);
        // UpFolder takes only the path. FolderName also takes true, and a path that ends in a
        // separator gives "".
        object[] args = method == "UpFolder" ? new object[] { path } : new object[] { path, true };
        Assert.Equal(expected, m.Invoke(Host.Get<Core_Folders>("Folders core"), args));
    }

    [Fact]
    public void FaderDragSetsVolumeAndDoubleClickResetsIt()
    {
        Host.Load("Deck");
        // Dragging -87.5 on the default fader gives a volume of 0.5, and a double tap restores 1.
        Host.Do("drag Fader -87.5 0");
        Assert.Equal(0.5f, Host.Get<AudioSource>("Core_MyPlayer").volume, 4);
        Host.Do("doubletap Fader");
        Assert.Equal(1f, Host.Get<AudioSource>("Core_MyPlayer").volume);
    }

    [Fact]
    public void VolumeFaderIsLinear()
    {
        Host.Load("Deck");
        Host.Get<Core_Fader>("Fader").func = "volume";
        // With func set to "volume", the same drag gives 0.125 instead of 0.5.
        Host.Do("drag Fader -87.5 0");
        Assert.Equal(0.125f, Host.Get<AudioSource>("Core_MyPlayer").volume, 4);
    }

    [Fact]
    public void FxPadPlaysItsClipOverWhatPlays()
    {
        Host.Load("Deck");
        AudioSource fx = Host.Get<AudioSource>("FX");
        fx.clip = Host.Level("scratch", 0.25f);
        fx.Play();
        Host.Get<AudioSource>("Pad 1").clip = Host.Level("pad", 0.125f);
        string wav = Path.Combine(dir, "out.wav");
        // The range 16000 to 16800 holds 16383 (0.5 × 32767): the FX clip's 0.25 plus 0.125 from
        // each of the two holds.
        Host.Do("speaker " + wav, "hold Pad 1", "hold Pad 1", "wait 0.1");
        byte[] b = File.ReadAllBytes(wav);
        // Reads the 16-bit sample 4 bytes from the end of the file.
        Assert.InRange(BitConverter.ToInt16(b, b.Length - 4), 16000, 16800);
    }

    [Fact]
    public void PresetCyclesScratchFxSetAndDisplay()
    {
        Host.Load("Deck");
        AudioSource fx = Host.Get<AudioSource>("FX");
        string[] seen = Enumerable.Range(0, 4).Select(i =>
        {
            Host.Do("tap Preset");
            // Each tap records the display text, the FX clip name, the set name from Pad 2's clip
            // and whether FX plays.
            return Host.Get<UILabel>("Display").text + " " + fx.clip.name + " " + Host.Get<AudioSource>("Pad 2").clip.name + " " + fx.isPlaying;
        }).ToArray();
        // The display and scratch clip alternate between 2 and 1, and FX is stopped after every
        // preset change.
        Assert.Equal(new[] { "2 Scratch 2 Dubstep 2 False", "1 Scratch 1 Hiphop 2 False", "2 Scratch 2 Downtempo 2 False", "1 Scratch 1 Downtempo 2 False" }, seen);
    }
}
