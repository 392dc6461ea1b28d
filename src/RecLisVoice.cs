using UnityEngine;
using System.Collections.Generic;


public class RecLisVoice : MonoBehaviour
{
	public int MAX_REC_TIME = 120;
	private AudioClip clip;
	private AudioClip record;

	public bool recording;
	bool micIn;
	string deviceName;
	private int outputRate = 44100;

	private float recordingTime;

	private bool recOutput =false;
	private int bufferSize, numBuffers; 
	private List<float> buffer;

	public bool Init()
	{   
		micIn = false;
		recording = false;
		
		if (Microphone.devices.Length != 0){
			micIn = true;
			deviceName = Microphone.devices[0];
			Debug.Log(deviceName);
		}else{					
			micIn = false;
			Debug.Log("Microphone not Connected");
		}		
		return micIn;
	}

	// Use this for initialization
	void Awake ()
	{
		// Fixes the mixer rate at outputRate so the captured output matches the Record clip's
		// rate.
		AudioSettings.outputSampleRate = outputRate;
	
	}
	
	void Start()
	{
		recording = false;
		AudioSettings.GetDSPBufferSize(out bufferSize, out numBuffers);

	}

	void Update ()
	{
		if (recording) {
			recordingTime += Time.deltaTime;
		} 
	}


	void TrimClip()
	{
		// Get the number of samples we actually recorded
		int recordedSamples = Mathf.Min(clip.samples, (int)(clip.samples/ clip.length* recordingTime));
		
		// Create a new buffer for our recorded audio
		float[] newClipSamples = new float [recordedSamples];
		
		// Grab the recorded samples from the original clip
		clip.GetData (newClipSamples, 0);
		
		// Create a new clip that has the right number of samples
		clip = 	AudioClip.Create ("RecordedSound", newClipSamples.Length, 1, outputRate, false, false);
		
		// Copy the new samples into the new clip
		clip.SetData (newClipSamples, 0);		
	}

	public void StartRecordingPiano()
	{ 
		// Each take gets a fresh buffer, created before recOutput turns on.
		buffer = new List<float>();
	recOutput = true;
		recording = true;
		clip = Microphone.Start(deviceName, false, MAX_REC_TIME, outputRate); 
		recordingTime = 0;
	}

	public void StopRecordingPiano()
	{
		if (recording) {
			recording = false;
			Microphone.End (deviceName);
			// The mic is stopped and trimmed first so clipData holds only the recorded part.
			TrimClip ();
		}
		if (recOutput) {
			recOutput = false;
			// The audio thread may still be adding a block, so buffer is read under its lock.
			lock (buffer) {
				record = AudioClip.Create ("Record", buffer.Count/2, 2, outputRate, false, false);
				float[] recData = new float[buffer.Count];
							
				float[] clipData = new float[clip.samples];
				clip.GetData (clipData, 0);

				// buffer is interleaved stereo, so mono mic sample k is added to both output samples
				// 2k and 2k+1. Past the voice's end only the output remains.
				for (int i = 0; i < buffer.Count; i++) {
				 recData[i] = buffer[i];
					if (i / 2 < clipData.Length)
								recData[i]+=clipData[i/2];
				}
				record.SetData (recData, 0);
			}
			
			GameObject.Find ("Core_MyPlayer").GetComponent<Core_myplayer> ().SaveTrack (record);			
		}
		
	}

	/// <summary>
	/// Runs on the audio thread for every mixed block and appends all interleaved samples while
	/// recOutput is set.
	/// </summary>
	void OnAudioFilterRead(float[] data, int channels)
	{
		if (recOutput) {
			lock (buffer) {
				foreach (float f in data) {
					buffer.Add(f);
				}
			}
		}
	}
}
