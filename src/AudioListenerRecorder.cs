using UnityEngine;
using System.Collections.Generic;

public class AudioListenerRecorder : MonoBehaviour {
	
	public int MAX_REC_TIME = 120;
	
	private AudioClip clip;
	private AudioClip record;
	
	private int outputRate = 44100;//44.1k frequncy
	
	private bool micIn;
	private string deviceName;
	
	private float recordingTime;
	
	bool recOutput;
	
	public bool recording;
	
	int bufferSize,numBuffers;//buffer options
	
	public GameObject Play;
	
	
	List<float> buffer;
	
	
	// Use this for initialization
	void Awake () {
		// Reads rather than sets the mixer rate, so the output clip and the microphone capture
		// both use it.
		outputRate = AudioSettings.outputSampleRate;
	}
	
	void Start () 
	{		
		AudioSettings.GetDSPBufferSize(out bufferSize,out numBuffers);
	}
	
	// Update is called once per frame
	void Update () {
		if (recording) {
			recordingTime += Time.deltaTime;
		}
	}
	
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
	
	
	public void StartRecording () {
		// Play must be assigned in the inspector, or this throws before capture starts.
		Play.GetComponent<AudioSource>().Stop ();
		buffer = new List<float>();
		recOutput = true;
		
		
	}
	
	public void StopRecording () {
		
		
		if(recOutput){
			
			recOutput=false;
			
			
			// Length is per channel. Stereo output fills two floats per frame, so 88200 buffered
			// floats make a 1 s clip at 44100 Hz.
			// The audio thread may still be adding a block, so buffer is read under its lock.
			lock (buffer) {
				AudioClip record=AudioClip.Create("Record",buffer.Count/2,2,outputRate,false,false);
			
				float[] bufferData=new float[buffer.Count];
			
			
			
				for(int i=0;i<buffer.Count;i++){
				
					bufferData[i]=buffer[i];
				
				}
			
			
				record.SetData(bufferData,0);
			
				GameObject.Find("Core_MyPlayer").GetComponent<Core_myplayer>().SaveTrack(record);
			}
		}
	}
	
	void SaveRecord(){
	}
	
	
	/// <summary>
	/// Audio-thread callback. It appends interleaved output while recOutput is true, so buffer
	/// grows for the whole take.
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
	
	
	
	
	/// <summary>
	/// Captures output and microphone together. Init must have set deviceName first.
	/// </summary>
	public void StartRecordingPiano () {
		
		
		buffer = new List<float>();
		recOutput = true;
		
		recording = true;
		
		
		clip = Microphone.Start(deviceName, false, MAX_REC_TIME, outputRate);
		iPhoneSpeaker.ForceToSpeaker();
		
		recordingTime = 0; 
	}
	
	void TrimClip() {
		// Elapsed seconds times samples per second. For example, a 120 s clip at 44100 Hz gives
		// 44100/s, so 1.5 s keeps 66150 samples.
		int position = Mathf.Min(clip.samples, (int)(clip.samples / clip.length * recordingTime));
		float[] samples = new float[position];
		
		clip.GetData(samples, 0);
		
		// Mono at outputRate to match the capture, so one mic sample lines up with one stereo
		// output frame below.
		clip = AudioClip.Create("RecordedSound", samples.Length, 1, outputRate, false, false);
		
		clip.SetData(samples, 0);
	}
	
	public void StopRecordingPiano () {
		
		
		if (recording) {
			recording = false;
			Microphone.End(deviceName);
			
			TrimClip();
		}
		
		if(recOutput){
			recOutput=false;
			
			
			// The audio thread may still be adding a block, so buffer is read under its lock.
			lock (buffer) {
				record=AudioClip.Create("Record",buffer.Count/2,2,outputRate,false,false);
			
				float[] bufferData=new float[buffer.Count];
				float[] clipData=new float[clip.samples];
			
				clip.GetData(clipData,0);
			
				// Adds mic sample i/2 to both channels of output frame i/2. Past the mic take's end,
				// output is copied unchanged.
				for(int i=0;i<buffer.Count;i++){
				
					bufferData[i]=buffer[i];
					if(i/2<clipData.Length){
						bufferData[i]+=clipData[i/2];
					}
				
				
				}
			
			
				record.SetData(bufferData,0);
			}
			GameObject.Find("Core_MyPlayer").GetComponent<Core_myplayer>().SaveTrack(record);
		}
	}
	
	
	
}
