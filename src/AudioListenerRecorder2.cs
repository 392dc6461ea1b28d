using UnityEngine;
using System.Collections.Generic;

public class AudioListenerRecorder2 : MonoBehaviour
{
	private bool recOutput;
	private int outputRate = 44100;
	private int bufferSize;
	private int numBuffers;
	private List<float> buffer;
	
	void Awake()
	{
		// Set before Start so recorded samples match the 44100 rate used to build the clip.
		AudioSettings.outputSampleRate = outputRate;
	}
	void Start()
	{
		AudioSettings.GetDSPBufferSize(out bufferSize, out numBuffers);
	
	}
	
	public void StartRecording()
	{
		Debug.Log("RecStart");
		buffer = new List<float>();
		recOutput = true;
	}
	
	public void StopRecording()
	{
		// Calling stop without an active recording does nothing.
		if (recOutput) {
			Debug.Log("Rec");
			recOutput = false;
			// Samples arrive interleaved, so two channels are assumed and the frame count is half
			// the sample count.
			// The audio thread may still be adding a block, so buffer is read under its lock.
			lock (buffer) {
				AudioClip microphoneRecord = AudioClip.Create("Record", buffer.Count/2, 2, outputRate, false, false);
				float[] smp = new float[buffer.Count];
				for (int i = 0; i < buffer.Count; i++) {
					smp[i] = buffer[i];
				}
				microphoneRecord.SetData(smp, 0);
				GameObject.Find("SoundControl").GetComponent<SoundController>().SaveTrack(microphoneRecord, "1");
			}
		}
	}
	
	private void OnAudioFilterRead(float[] data, int channels)
	{
		// Samples are collected only between StartRecording and StopRecording.
		if (recOutput) {
			lock (buffer) {
				foreach (float f in data)
				{
					buffer.Add(f);
				}
			}
		}
	}
}
