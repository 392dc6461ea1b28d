// Stand-in for Unity's audio (clips, sources, mixer, microphone, WWW file loading): UnityEngine is not available here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum AudioType { UNKNOWN, WAV, MPEG, OGGVORBIS }

    public class AudioClip : Object
    {
        // lengthSamples frames of channels interleaved values.
        internal float[] data;
        int mSamples, mChannels, mFrequency;

        public int samples { get { return mSamples; } }
        public int channels { get { return mChannels; } }
        public int frequency { get { return mFrequency; } }
        public float length { get { return (float)mSamples / mFrequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.mSamples = lengthSamples;
            clip.mChannels = channels;
            clip.mFrequency = frequency;
            clip.data = new float[lengthSamples * channels];
            return clip;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * mChannels;
            int n = Math.Min(data.Length, this.data.Length - start);
            if (n > 0)
                Array.Copy(this.data, start, data, 0, n);
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * mChannels;
            int n = Math.Min(data.Length, this.data.Length - start);
            if (n > 0)
                Array.Copy(data, 0, this.data, start, n);
            return true;
        }

        // Value of channel ch (the first channel for a mono clip) at the frame heard after `played`
        // frames at `rate`, by nearest sample; false past the clip's end.
        internal bool Read(long played, int rate, int ch, out float value)
        {
            long frame = played * mFrequency / rate;
            value = 0;
            if (frame >= mSamples)
                return false;
            value = data[frame * mChannels + Math.Min(ch, mChannels - 1)];
            return true;
        }

        // A clip from a PCM 16-bit RIFF WAVE file; null with an error logged when it is not one.
        internal static AudioClip FromWav(byte[] bytes, string name)
        {
            int channels = 0, rate = 0, bits = 0, dataAt = -1, dataLen = 0;
            if (bytes.Length < 12 || ReadTag(bytes, 0) != "RIFF" || ReadTag(bytes, 8) != "WAVE") {
                Debug.LogError("Not a RIFF WAVE file: " + name);
                return null;
            }
            for (int at = 12; at + 8 <= bytes.Length; ) {
                string id = ReadTag(bytes, at);
                int size = BitConverter.ToInt32(bytes, at + 4);
                int body = at + 8;
                if (size < 0 || size > bytes.Length - body)
                    size = bytes.Length - body;
                if (id == "fmt " && size >= 16) {
                    channels = BitConverter.ToInt16(bytes, body + 2);
                    rate = BitConverter.ToInt32(bytes, body + 4);
                    bits = BitConverter.ToInt16(bytes, body + 14);
                } else if (id == "data") {
                    dataAt = body;
                    dataLen = size;
                }
                at = body + size + (size & 1);
            }
            if (bits != 16 || channels <= 0 || rate <= 0 || dataAt < 0) {
                Debug.LogError("Only PCM 16-bit WAV is read: " + name);
                return null;
            }
            int frames = dataLen / 2 / channels;
            AudioClip clip = Create(name, frames, channels, rate, false, false);
            for (int i = 0; i < frames * channels; i++)
                clip.data[i] = BitConverter.ToInt16(bytes, dataAt + 2 * i) / 32768f;
            return clip;
        }

        static string ReadTag(byte[] b, int at)
        {
            return System.Text.Encoding.ASCII.GetString(b, at, 4);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        // Output frames played since Play, or -1 when stopped.
        long played = -1;
        // One-shots: each clip with the output frames played of it.
        List<AudioClip> shots = new List<AudioClip>();
        List<long> shotPlayed = new List<long>();

        public bool isPlaying { get { return played >= 0; } }

        public void Play()
        {
            played = clip != null ? 0 : -1;
        }

        // Stops the clip and the one-shots, as Unity does.
        public void Stop()
        {
            played = -1;
            shots.Clear();
            shotPlayed.Clear();
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
                return;
            shots.Add(clip);
            shotPlayed.Add(0);
        }

        void OnDisable()
        {
            Stop();
        }

        // Adds n stereo frames of what this source plays to buf, and moves on.
        internal void Mix(float[] buf, int n, int rate)
        {
            if (played >= 0)
                played = clip != null && MixClip(clip, played, buf, n, rate) ? played + n : -1;
            for (int i = shots.Count - 1; i >= 0; i--) {
                if (MixClip(shots[i], shotPlayed[i], buf, n, rate)) {
                    shotPlayed[i] += n;
                } else {
                    shots.RemoveAt(i);
                    shotPlayed.RemoveAt(i);
                }
            }
        }

        // False once the clip has ended within these frames.
        bool MixClip(AudioClip c, long from, float[] buf, int n, int rate)
        {
            float l, r;
            for (int i = 0; i < n; i++) {
                if (!c.Read(from + i, rate, 0, out l))
                    return false;
                c.Read(from + i, rate, 1, out r);
                buf[2 * i] += l * volume;
                buf[2 * i + 1] += r * volume;
            }
            return c.Read(from + n, rate, 0, out l);
        }
    }

    public static class AudioSettings
    {
        public static int outputSampleRate = 44100;

        static string mSpeakerFile;

        // Host call, not Unity's.
        // Path of a WAV file that receives what the app plays (16-bit stereo), or null. A new value
        // starts a new file.
        public static string speakerFile
        {
            get { return mSpeakerFile; }
            set {
                mSpeakerFile = value;
                if (value != null)
                    File.WriteAllBytes(value, WavHeader(0, 2, outputSampleRate));
            }
        }

        public static void GetDSPBufferSize(out int bufferLength, out int numBuffers)
        {
            bufferLength = 1024;
            numBuffers = 4;
        }

        // Called by the engine once a frame: mixes the playing sources, hands the mix to
        // OnAudioFilterRead, writes it to the speaker file, and moves the microphone on.
        internal static void Step(float dt)
        {
            Microphone.Step(dt);
            int n = (int)Math.Round(dt * outputSampleRate);
            if (n <= 0)
                return;
            float[] buf = new float[2 * n];
            foreach (AudioSource s in Engine.Behaviours<AudioSource>())
                s.Mix(buf, n, outputSampleRate);
            foreach (MonoBehaviour b in Engine.Behaviours<MonoBehaviour>())
                Engine.Send(b, "OnAudioFilterRead", buf, 2);
            if (mSpeakerFile != null)
                AppendToSpeaker(buf);
        }

        static void AppendToSpeaker(float[] buf)
        {
            byte[] pcm = new byte[buf.Length * 2];
            for (int i = 0; i < buf.Length; i++) {
                short v = (short)(Math.Max(-1f, Math.Min(1f, buf[i])) * 32767);
                pcm[2 * i] = (byte)v;
                pcm[2 * i + 1] = (byte)(v >> 8);
            }
            using (FileStream f = new FileStream(mSpeakerFile, FileMode.Open, FileAccess.ReadWrite)) {
                f.Seek(0, SeekOrigin.End);
                f.Write(pcm, 0, pcm.Length);
                int dataLen = (int)f.Length - 44;
                f.Seek(4, SeekOrigin.Begin);
                f.Write(BitConverter.GetBytes(36 + dataLen), 0, 4);
                f.Seek(40, SeekOrigin.Begin);
                f.Write(BitConverter.GetBytes(dataLen), 0, 4);
            }
        }

        // The 44-byte header of a PCM 16-bit WAV holding dataLen bytes.
        static byte[] WavHeader(int dataLen, int channels, int rate)
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write(System.Text.Encoding.ASCII.GetBytes("RIFF"));
            w.Write(36 + dataLen);
            w.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt "));
            w.Write(16);
            w.Write((short)1);
            w.Write((short)channels);
            w.Write(rate);
            w.Write(rate * channels * 2);
            w.Write((short)(channels * 2));
            w.Write((short)16);
            w.Write(System.Text.Encoding.ASCII.GetBytes("data"));
            w.Write(dataLen);
            w.Flush();
            return m.ToArray();
        }

        // Host reset, called by Engine.Reset(): no microphone file or recording, no speaker file,
        // the output rate back to 44100.
        internal static void ResetAudio()
        {
            mSpeakerFile = null;
            outputSampleRate = 44100;
            Microphone.hostFile = null;
            Microphone.End(null);
        }
    }

    public static class Microphone
    {
        public static string[] devices = { "Host microphone" };

        static string mHostFile;
        static AudioClip heard;     // the host's file, read
        static AudioClip recording; // the clip being filled, or null
        static int filled;          // its samples filled so far
        static double seconds;      // time recorded so far
        static long fromFile;       // samples recorded since the file began to be heard

        // Host call, not Unity's.
        // Path of a WAV file the device hears from now on (from its start, and again from its start
        // when a recording starts), or null for silence.
        public static string hostFile
        {
            get { return mHostFile; }
            set {
                mHostFile = value;
                heard = value != null ? AudioClip.FromWav(File.ReadAllBytes(value), value) : null;
                fromFile = 0;
            }
        }

        // A mono clip of lengthSec * frequency samples that fills with what the device hears as
        // frames pass, up to its end (loop is not followed).
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
            filled = 0;
            seconds = 0;
            fromFile = 0;
            return recording;
        }

        public static void End(string deviceName)
        {
            recording = null;
        }

        internal static void Step(float dt)
        {
            if (recording == null)
                return;
            seconds += dt;
            int upTo = (int)Math.Min(recording.samples, Math.Round(seconds * recording.frequency));
            for (; filled < upTo; filled++, fromFile++) {
                float v = 0;
                if (heard != null)
                    heard.Read(fromFile, recording.frequency, 0, out v);
                recording.data[filled] = v;
            }
        }
    }
}
