/*
 * Records the game's audio output and the microphone together, then mixes them into one stereo
 * clip handed to Core_myplayer.SaveTrack. OnAudioFilterRead appends each output block to buffer on
 * the audio thread while recOutput is set. StopRecording first trims the mic clip to the timed
 * length, then reads buffer under the same lock and adds the mic samples to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecordPiano : MonoBehaviour {
	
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
		// The microphone records at outputRate too, so one mic sample lines up with each stereo
		// output frame in the mixing loop.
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
		
		// buffer is replaced before recOutput is set, so the audio thread never appends to a stale
		// or null list.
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
			recOutput=false;
			
			
			// The audio thread may still be adding a block, so buffer is read under its lock.
			lock (buffer) {
				// Length is counted in frames: 22,050 buffered floats from stereo output make a
				// 0.25 s clip at 44100 Hz.
				record=AudioClip.Create("Record",buffer.Count/2,2,outputRate,false,false);
			
				float[] bufferData=new float[buffer.Count];
				float[] clipData=new float[clip.samples];
			
				clip.GetData(clipData,0);
			
				for(int i=0;i<buffer.Count;i++){
				
					bufferData[i]=buffer[i];
					// Both floats of stereo frame n get mic sample n added, for example i = 6 and
					// 7 both take sample 3. Frames past the end of the trimmed mic take stay
					// output-only.
					if(i/2<clipData.Length){
						bufferData[i]+=clipData[i/2];
					}
				
				
				}
			
			
				record.SetData(bufferData,0);
			}
			Debug.Log (record);
			GameObject.Find("Core_MyPlayer").GetComponent<Core_myplayer>().SaveTrack(record);
		}
	}
	
	
	/// <summary>
	/// Called on the audio thread for each output block; the samples are copied into buffer and
	/// leave data unchanged.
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
