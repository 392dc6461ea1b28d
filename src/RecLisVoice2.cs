/*
 * Captures the game's own audio output and the microphone at the same time, then mixes them into
 * one stereo clip saved to SoundController under key "1". OnAudioFilterRead copies each output
 * block into buffer on the audio thread while recOutput is set. Update times the mic take, and
 * StopRecording trims the mic clip and sums it into the output. The main thread and the audio
 * thread share buffer and guard it with a lock.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecLisVoice2 : MonoBehaviour {
	
	public int MAX_REC_TIME = 120;
	
	private AudioClip clip;
	private AudioClip record;
	
	private int outputRate = 44100;//44.1k frequncy
	
	public bool recording;
	
	private bool micIn;
	private string deviceName;
	
	private float recordingTime;
	
	bool recOutput;
	
	
	int bufferSize,numBuffers;//buffer options
	
	List<float> buffer;
	
	public bool Init() {
		micIn = false;
		recording = false; 
		
		if (Microphone.devices.Length > 0) {
			micIn = true;
			deviceName = Microphone.devices[0];
			Debug.Log(deviceName);
		} else {
			micIn = false;
			Debug.Log("Microphone not Connected");
		}
		return micIn;
	}
	
	// Use this for initialization
	void Awake () 
	{
		// Setting the output rate to the microphone rate gives one mic sample per stereo output
		// frame, which the i/2 mixing in StopRecording relies on.
		AudioSettings.outputSampleRate = outputRate;
	}
	
	void Start () 
	{		
		recording = false;
		AudioSettings.GetDSPBufferSize(out bufferSize,out numBuffers);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (recording) {
			recordingTime += Time.deltaTime;
		}
	}
	
	void TrimClip() {
		int position = Mathf.Min(clip.samples, (int)(clip.samples / clip.length * recordingTime));
		float[] samples = new float[position];
		
		clip.GetData(samples, 0);
		
		clip = AudioClip.Create("RecordedSound", samples.Length, 1, outputRate, false, false);
		
		clip.SetData(samples, 0);
	}
	
	public void StartRecording () {
		Debug.Log("RecStart");
		// The new buffer must exist before recOutput turns true, or the audio thread would lock
		// and append on an old or null list.
		buffer = new List<float>();
		recOutput = true;
		
		recording = true;
		clip = Microphone.Start(deviceName, false, MAX_REC_TIME, outputRate);
		
		recordingTime = 0; 
	}
	
	public void StopRecording () {
		
		
		if (recording) {
			recording = false;
			Microphone.End(deviceName);
			
			TrimClip();
		}
		
		if(recOutput){
			Debug.Log("Rec");
			recOutput=false;
			
			
			// The audio thread may still be adding a block, so buffer is read under its lock.
			lock (buffer) {
				record=AudioClip.Create("Record",buffer.Count/2,2,outputRate,false,false);
			
				float[] bufferData=new float[buffer.Count];
				float[] clipData=new float[clip.samples];
			
				clip.GetData(clipData,0);
			
				for(int i=0;i<buffer.Count;i++){
				
					bufferData[i]=buffer[i];
					// buffer interleaves left and right, so floats 4 and 5 both take mic sample 2.
					// Mixing stops once the trimmed mic take runs out, and later frames keep only
					// the output audio.
					if(i/2<clipData.Length){
						bufferData[i]+=clipData[i/2];
					}
				
				
				}
			
			
				record.SetData(bufferData,0);
			}
			GameObject.Find ("SoundControl").GetComponent<SoundController>().SaveTrack(record,"1");
		}
	}
	
	
	/// <summary>
	/// Runs on the audio thread for each output block. data holds the interleaved samples of all
	/// channels and is passed through unchanged.
	/// </summary>
	void OnAudioFilterRead(float[] data,int channels){
		
		if(recOutput){
			
			lock (buffer) {
				foreach(float f in data){
					buffer.Add(f);
				}
			}
		}		
	}
}
