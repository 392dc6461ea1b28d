// Stand-in for Unity's audio (clips, sources, mixer, microphone, WWW file loading): UnityEngine is not available here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // Loads local files only, at once: done as soon as it is made.
    public class WWW : CustomYieldInstruction
    {
        byte[] bytes;
        string path;

        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public override bool keepWaiting { get { return false; } }

        // "file://" + path; "file:///" + an absolute path names the same path.
        public WWW(string url)
        {
            if (!url.StartsWith("file://")) {
                error = "Not a valid file URL: " + url;
                return;
            }
            path = url.Substring(7);
            while (path.StartsWith("//"))
                path = path.Substring(1);
            if (!File.Exists(path)) {
                error = "Couldn't open file " + path;
                return;
            }
            bytes = File.ReadAllBytes(path);
        }

        /// <summary>
        /// stream is ignored: the whole file is decoded into one clip before this returns, where
        /// Unity can stream it; only WAV and MPEG are read, others log an error and give null.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            if (bytes == null)
                return null;
            string name = Path.GetFileNameWithoutExtension(path);
            if (audioType == AudioType.WAV)
                return AudioClip.FromWav(bytes, name);
            if (audioType != AudioType.MPEG) {
                Debug.LogError("Audio type not read: " + audioType);
                return null;
            }
            using (NLayer.MpegFile mp3 = new NLayer.MpegFile(new MemoryStream(bytes))) {
                List<float> values = new List<float>();
                float[] buf = new float[4096];
                int got;
                while ((got = mp3.ReadSamples(buf, 0, buf.Length)) > 0)
                    for (int i = 0; i < got; i++)
                        values.Add(buf[i]);
                AudioClip clip = AudioClip.Create(name, values.Count / mp3.Channels, mp3.Channels, mp3.SampleRate, false, false);
                clip.SetData(values.ToArray(), 0);
                return clip;
            }
        }
    }
}
