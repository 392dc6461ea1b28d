/*
 * Drives the audio screens through scripted input and checks what they record, export, play and
 * fade. Host loads a scene and runs taps, holds and waits on it, while Engine builds objects
 * directly and steps frames or seconds. The helpers below turn clips and written WAV files into
 * float samples so takes can be compared value by value. Tests run one at a time, as the assembly
 * turns parallel runs off, because they share static Engine, Microphone and AudioSettings state.
 * Tests that spawn their own objects call Engine.Reset first, and each deletes the WAV files it
 * makes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class AudioTests
{
    /// <summary>
    /// The same name always gives the same path, so a later run overwrites the earlier file.
    /// </summary>
    static string Temp(string name)
    {
        return Path.Combine(Path.GetTempPath(), "audiotests-" + name + ".wav");
    }

    static float[] Samples(AudioClip clip)
    {
        // GetData fills interleaved frames, so the buffer needs samples × channels floats; a
        // stereo take of 27 × 882 frames gives 47628 values.
        float[] data = new float[clip.samples * clip.channels];
        clip.GetData(data, 0);
        return data;
    }

    // The 16-bit values after a WAV's 44-byte header, scaled as the engine reads them.
    static float[] Wav(string path)
    {
        byte[] b = File.ReadAllBytes(path);
        // The header is assumed to be exactly 44 bytes with 16-bit samples, and an odd trailing
        // byte is dropped by the integer division. Dividing by 32768 means a stored 8191 reads
        // back as about 0.25.
        return Enumerable.Range(0, (b.Length - 44) / 2).Select(i => BitConverter.ToInt16(b, 44 + 2 * i) / 32768f).ToArray();
    }

    /// <summary>
    /// Checks a mono take against the tone fed in as microphone input. Its length may be off by 882
    /// samples (0.02 s at 44100 Hz), so 1.02 s allows 44100 to 45864. Only the first got.Length
    /// samples of the file are compared.
    /// </summary>
    static void AssertMicTake(AudioClip take, string mic, float seconds)
    {
        float[] heard = Wav(mic), got = Samples(take);
        Assert.Equal(1, take.channels);
        Assert.InRange(take.samples, seconds * 44100 - 882, seconds * 44100 + 882);
        Assert.Equal(heard.Take(got.Length), got);
    }

    static Core_myplayer Player()
    {
        // The AudioSource goes on the same object, and the tests read the player's clip from it.
        GameObject go = new GameObject("Core_MyPlayer");
        go.AddComponent<AudioSource>();
        Core_myplayer player = go.AddComponent<Core_myplayer>();
        // Both lists start empty, so the player has no buttons or functions to map.
        player.buttons = new List<GameObject>();
        player.functions = new List<string>();
        return player;
    }

    // A take of what the app plays, made on the piano screen: Record, key C at that level, Record.
    static AudioClip PianoTake(float level, string name = "Record")
    {
        Host.Load("PianoListner");
        // The key's clip holds one constant level, so every recorded sample of the key can be
        // checked against that value.
        Host.Get<AudioSource>("C").clip = Host.Level("C", level, 2f);
        Host.Do("tap Record", "tap C", "wait 0.5", "tap Record");
        // The tests treat index 0 as the take just made.
        AudioClip take = Host.Get<Core_myplayer>("Core_MyPlayer").storage[0];
        take.name = name;
        return take;
    }

    static string Export()
    {
        Host.Do("tap Export", "tap Save", "wait 0.5");
        // Last picks the popup opened by this export when earlier ones are still present.
        string path = Engine.Behaviours<UITextPopup>().Last().mMessage.text;
        Host.Do("tap OK", "wait 0.3");
        return path;
    }

    [Fact]
    public void ExportWritesTheNewestTakeAsStereoWav()
    {
        AudioClip take = PianoTake(0.25f, "AudioTests-export");
        Host.Do("tap Export");
        // The estimate matches the take size: 23814 stereo frames × 4 bytes = 95256 bytes, which
        // shows as 0.09 MB.
        Assert.Equal("Estimated size: 0.09 MB of 200 MB", Engine.Behaviours<UISaveFileDialog>()[0].mLabel.text);
        Host.Do("tap Save");
        // The progress view is present while the file is written and is gone once the 0.5 s wait
        // has run.
        Assert.Single(Engine.Behaviours<UILoadingProgress>());
        Host.Do("wait 0.5");
        Assert.Empty(Engine.Behaviours<UILoadingProgress>());
        string path = Engine.Behaviours<UITextPopup>()[0].mMessage.text;
        try
        {
            // The file is named after the take, with "_maximized.wav" added, inside the music
            // folder.
            Assert.Equal(Scenes.MusicFolder + "AudioTests-export_maximized.wav", path);
            Assert.True(Host.Logged("Export to wav completed!"));
            byte[] b = File.ReadAllBytes(path);
            Func<int, int> i32 = at => BitConverter.ToInt32(b, at);
            Func<int, int> i16 = at => BitConverter.ToInt16(b, at);
            Assert.Equal("RIFF", Encoding.ASCII.GetString(b, 0, 4));
            // The RIFF size counts everything after the "RIFF" tag and this size field, so it is
            // the length minus 8.
            Assert.Equal(b.Length - 8, i32(4));
            Assert.Equal("WAVEfmt ", Encoding.ASCII.GetString(b, 8, 8));
            // The fmt chunk holds size 16, PCM format 1, 2 channels, 44100 Hz, byte rate 44100 × 4
            // = 176400, block align 4 (2 channels × 2 bytes) and 16 bits.
            Assert.Equal(new[] { 16, 1, 2, 44100, 176400, 4, 16 }, new[] { i32(16), i16(20), i16(22), i32(24), i32(28), i16(32), i16(34) });
            Assert.Equal("data", Encoding.ASCII.GetString(b, 36, 4));
            Assert.Equal(b.Length - 44, i32(40));
            // Samples are scaled by 32767 and truncated toward zero by the cast, so 0.25 becomes
            // 8191.75 and then 8191.
            short[] want = Samples(take).Select(v => (short)(v * 32767)).ToArray();
            Assert.Equal(want, Enumerable.Range(0, (b.Length - 44) / 2).Select(i => BitConverter.ToInt16(b, 44 + 2 * i)));
        }
        finally
        {
            // In finally, so the export is removed even when an assertion fails.
            File.Delete(path);
        }
    }

    [Fact]
    public void ExportNeverOverwritesAnEarlierFile()
    {
        PianoTake(0.1f, "AudioTests-unique");
        string[] paths = { Export(), Export(), Export() };
        // Files are deleted before the assertion so a failing run leaves none behind.
        foreach (string p in paths)
            File.Delete(p);
        // Each export of the same take adds the next number, _1 and then _2, instead of replacing
        // the first file.
        Assert.Equal(new[] { "AudioTests-unique_maximized.wav", "AudioTests-unique_maximized_1.wav", "AudioTests-unique_maximized_2.wav" }, paths.Select(Path.GetFileName));
    }

    [Fact]
    public void ExportWritesAMonoTakeAsMonoAndStopsWhereItCannotWrite()
    {
        Host.Load("PianoListner");
        // A mono clip is saved straight to the player without recording anything.
        Host.Get<Core_myplayer>("Core_MyPlayer").SaveTrack(Host.Level("AudioTests-mono", 0.25f));
        string path = Export();
        byte[] b = File.ReadAllBytes(path);
        File.Delete(path);
        // At offsets 22, 28 and 32 the header holds 1 channel, a byte rate of 44100 × 2 = 88200
        // and a block align of 2.
        Assert.Equal(new[] { 1, 88200, 2 }, new[] { BitConverter.ToInt16(b, 22), BitConverter.ToInt32(b, 28), BitConverter.ToInt16(b, 32) });
        // The slash in the take name points the export at a folder that does not exist, so the
        // write fails. The failure must be logged as DirectoryNotFoundException and not lead on to
        // a null reference.
        PianoTake(0.1f, "missing/take");
        Host.Do("tap Export", "tap Save", "wait 0.5");
        Assert.True(Host.Logged("DirectoryNotFoundException"));
        Assert.False(Host.Logged("NullReferenceException"));
    }

    [Fact]
    public void VoiceRecorderRecordsMicrophoneAndPlaysTakeFromSlot3()
    {
        Host.Load("GeneralScene");
        string mic = Host.Tone("voice", 2f);
        Host.Do("mic " + mic, "tap ButtonRec");
        Assert.Equal("Light_on", Host.Get<UISprite>("Light").spriteName);
        Host.Do("tap ButtonRec");
        Assert.Equal("Light_off", Host.Get<UISprite>("Light").spriteName);
        // A third tap starts a new recording, and tapping Play after one second ends it and plays
        // the take.
        Host.Do("tap ButtonRec", "wait 1", "tap ButtonPlay");
        AudioSource source = Host.Get<AudioSource>("SoundControl");
        AssertMicTake(source.clip, mic, 1.02f);
        Assert.True(source.isPlaying);
        Assert.Equal("ButtonRec_off", Host.Get<UISprite>("ButtonRec").spriteName);
        Assert.Equal("Play_on", Host.Get<UISprite>("ButtonPlay").spriteName);
        File.Delete(mic);
    }

    [Fact]
    public void MicrophoneRecord2SavesTakeToPlayer()
    {
        // The objects here are spawned directly and not loaded from a scene, so earlier engine
        // state is cleared first.
        Engine.Reset();
        string mic = Host.Tone("mic2", 1f);
        Core_myplayer player = null;
        MicrophoneRecord2 rec = null;
        Engine.Spawn(() =>
        {
            player = Player();
            rec = new GameObject("Mic").AddComponent<MicrophoneRecord2>();
        });
        // Microphone input is read from the tone file.
        Microphone.hostFile = mic;
        rec.Init();
        // One frame runs between Init and StartRecording.
        Engine.Frame();
        rec.StartRecording();
        Engine.Run(0.5f);
        rec.StopRecording();
        AssertMicTake(player.storage[0], mic, 0.5f);
        Assert.Same(player.storage[0], player.GetComponent<AudioSource>().clip);
        // Caps the next recording: running 1.5 s still yields exactly 44100 samples, one second at
        // 44.1 kHz.
        rec.MAX_REC_TIME = 1;
        rec.StartRecording();
        Engine.Run(1.5f);
        rec.StopRecording();
        Assert.Equal(44100, player.storage[0].samples);
        File.Delete(mic);
    }

    [Fact]
    public void PianoKeySoundsAndShowsPressedSprite()
    {
        Host.Load("PianoListner");
        string speaker = Temp("keys");
        Host.Get<AudioSource>("D").clip = Host.Level("D", 0.25f);
        Host.Do("speaker " + speaker, "hold D");
        Assert.Equal("Key_pressed", Host.Get<UISprite>("D").spriteName);
        Host.Do("release D", "wait 0.1");
        Assert.Equal("Key", Host.Get<UISprite>("D").spriteName);
        float[] heard = Wav(speaker);
        File.Delete(speaker);
        // A level of 0.25 is written as 8191 and reads back as 8191/32768. The last sample is
        // still at that level after the release and the 0.1 s wait.
        Assert.Equal(8191 / 32768f, heard[0]);
        Assert.Equal(8191 / 32768f, heard.Last());
    }

    [Fact]
    public void NoteIsPlayedFadedThenDestroyed()
    {
        Engine.Reset();
        PlayAndDestroyNote note = null;
        Engine.Spawn(() =>
        {
            GameObject go = new GameObject("Note");
            go.AddComponent<AudioSource>();
            note = go.AddComponent<PlayAndDestroyNote>();
        });
        string speaker = Temp("note");
        AudioSettings.speakerFile = speaker;
        AudioSource source = note.GetComponent<AudioSource>();
        // The 0.1 argument is checked only through the volumes: still 1 after 0.3 s, about 0.5 at
        // 0.5 s and 0 by 0.8 s.
        note.PlayAndDestroy(Host.Level("n", 0.5f, 2f), 0.1f);
        Engine.Run(0.3f);
        Assert.Equal(1f, source.volume);
        Engine.Run(0.2f);
        Assert.InRange(source.volume, 0.4f, 0.6f);
        Engine.Run(0.3f);
        Assert.Equal(0f, source.volume);
        Engine.Run(0.3f);
        // Uses == instead of "is null" because a destroyed Unity object compares equal to null
        // while the reference still exists.
        Assert.True(note == null);
        float[] heard = Wav(speaker);
        File.Delete(speaker);
        // A level of 0.5 is written as 16383, and silence follows the fade.
        Assert.Equal(16383 / 32768f, heard[0]);
        Assert.Equal(0f, heard.Last());
    }

    [Fact]
    public void RecordToggleSavesWhatAppPlaysToPlayer()
    {
        AudioClip take = PianoTake(0.25f);
        float[] data = Samples(take);
        Assert.Equal(2, take.channels);
        // 27 blocks of 882 frames. The first value is silent, and from 882 stereo frames (2 × 882
        // floats) onward every value is the key's 0.25.
        Assert.Equal(27 * 882, take.samples);
        Assert.Equal(0f, data[0]);
        Assert.All(data.Skip(2 * 882), v => Assert.Equal(0.25f, v));
        Assert.Same(take, Host.Get<AudioSource>("Core_MyPlayer").clip);
    }

    [Fact]
    public void AudioListenerRecorder2SavesToSlot1()
    {
        Engine.Reset();
        AudioListenerRecorder2 rec = null;
        Engine.Spawn(() =>
        {
            // No Core_myplayer is spawned here, and the take is looked for in slot 0 of the
            // SoundController.
            new GameObject("SoundControl").AddComponent<SoundController>();
            rec = new GameObject("Camera").AddComponent<AudioListenerRecorder2>();
            AudioSource note = new GameObject("Note").AddComponent<AudioSource>();
            note.clip = Host.Level("n", 0.5f, 2f);
            note.Play();
        });
        rec.StartRecording();
        Engine.Run(0.2f);
        rec.StopRecording();
        SoundController slots = Host.Get<SoundController>("SoundControl");
        slots.Play(0);
        AudioClip take = slots.GetComponent<AudioSource>().clip;
        // 0.2 s of recording gives 10 × 882 frames, all at the note's level.
        Assert.Equal(10 * 882, take.samples);
        Assert.All(Samples(take), v => Assert.Equal(0.5f, v));
    }

    [Theory]
    [InlineData(typeof(RecordPiano), "StartRecording", "StopRecording")]
    [InlineData(typeof(RecLisVoice), "StartRecordingPiano", "StopRecordingPiano")]
    [InlineData(typeof(RecLisVoice2), "StartRecording", "StopRecording")]
    [InlineData(typeof(AudioListenerRecorder), "StartRecordingPiano", "StopRecordingPiano")]
    public void RecordsWhatAppPlaysMixedWithMicrophone(Type recorder, string start, string stop)
    {
        Engine.Reset();
        string mic = Host.Tone("mix", 1f);
        Core_myplayer player = null;
        Component rec = null;
        Engine.Spawn(() =>
        {
            player = Player();
            new GameObject("SoundControl").AddComponent<SoundController>();
            rec = new GameObject("Camera").AddComponent(recorder);
            AudioSource note = new GameObject("Note").AddComponent<AudioSource>();
            note.clip = Host.Level("n", 0.25f, 2f);
            note.Play();
        });
        Microphone.hostFile = mic;
        // Each recorder type names its own start and stop methods, so all calls go by name through
        // Engine.Send.
        Engine.Send(rec, "Init");
        Engine.Frame();
        Engine.Send(rec, start);
        Engine.Run(0.5f);
        Engine.Send(rec, stop);
        SoundController slots = Host.Get<SoundController>("SoundControl");
        slots.Play(0);
        // Some recorders store the take in the player and others in slot 0. Playing slot 0 puts
        // that clip on the SoundControl source.
        AudioClip take = player.storage.Count > 0 ? player.storage[0] : slots.GetComponent<AudioSource>().clip;
        float[] voice = Wav(mic), got = Samples(take);
        Assert.Equal(2, take.channels);
        Assert.Equal(0.5f, take.length, 2);
        // The first 44000 interleaved values are 22000 stereo frames. Both channels of frame i/2
        // hold the note's 0.25 plus the mono voice sample, checked to 6 decimals.
        for (int i = 0; i < 2 * 22000; i++)
            Assert.Equal(0.25f + voice[i / 2], got[i], 6);
        File.Delete(mic);
    }

    [Fact]
    public void PianoTogglesSwitchEachOtherOffAndPlayPlaysSlot0()
    {
        Host.Load("PianoListner");
        AudioClip saved = Host.Level("s", 0.1f);
        // Track "1" is the slot that Play(0) plays.
        Host.Get<SoundController>("SoundControl").SaveTrack(saved, "1");
        AudioSource source = Host.Get<AudioSource>("SoundControl");
        Func<string, string> sprite = name => Host.Get<UISprite>(name).spriteName;
        Host.Do("tap Play");
        Assert.True(source.isPlaying);
        Host.Do("tap RecordVoice");
        Assert.False(source.isPlaying);
        Assert.Equal(new[] { "Play_off", "RecordVoice_on" }, new[] { sprite("Play"), sprite("RecordVoice") });
        Host.Do("tap Record");
        Assert.Equal(new[] { "Record_on", "RecordVoice_off" }, new[] { sprite("Record"), sprite("RecordVoice") });
        Host.Do("wait 0.2", "tap Play");
        // Tapping Play ends the running recording and switches both record toggles off.
        Assert.Equal(new[] { "Play_on", "Record_off", "RecordVoice_off" }, new[] { sprite("Play"), sprite("Record"), sprite("RecordVoice") });
        // The Record tap adds exactly one take, while Play still plays slot 0 and not that take.
        Assert.Single(Host.Get<Core_myplayer>("Core_MyPlayer").storage);
        Assert.Same(saved, source.clip);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void EmptySlotPlaysNothing()
    {
        Engine.Reset();
        SoundController slots = null;
        Engine.Spawn(() => slots = new GameObject("SoundControl").AddComponent<SoundController>());
        slots.SaveTrack(null, "1");
        slots.Play(0);
        // Both slots are empty, and slot index n is reported as track n + 1.
        slots.Play(1);
        Assert.False(slots.GetComponent<AudioSource>().isPlaying);
        Assert.True(Host.Logged("Nothing is saved in track 1"));
        Assert.True(Host.Logged("Nothing is saved in track 2"));
    }
}
