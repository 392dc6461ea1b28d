using UnityEngine;

 
 
public class MicrophoneRecord2 : MonoBehaviour
{
	public int MAX_REC_TIME = 120; //максимальное время записи sec
	AudioClip clip;
	public bool recording;
	bool micIn;
	string deviceName; // Название подключенного устройства 


	float recordingTime;

	/// <summary>
	/// Uses the first device and returns false when there is none.
	/// </summary>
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

	void Start()
	{
		recording = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (recording) {
			recordingTime += Time.deltaTime;
		} 

		
	}


	/// <summary>
	/// samples divided by length is the rate. For example, 44100*120 samples over 120 s, times 3.5
	/// s recorded, keeps 154350 samples.
	/// </summary>
	void TrimClip()
	{
		// Get the number of samples we actually recorded
		int recordedSamples = Mathf.Min(clip.samples, (int)(clip.samples /clip.length* recordingTime));
		
		// Create a new buffer for our recorded audio
		float[] newClipSamples = new float [recordedSamples];
		
		// Grab the recorded samples from the original clip
		clip.GetData (newClipSamples, 0);
		
		// Create a new clip that has the right number of samples
		clip = 	AudioClip.Create ("RecordedSound", newClipSamples.Length, 1, 44100, false, false);
		
		// Copy the new samples into the new clip
		clip.SetData (newClipSamples, 0);

		//Save our track
		SaveClip(clip);
	}

	void SaveClip(AudioClip clip)
	{
		// Needs a scene object named Core_MyPlayer that carries Core_myplayer.
		GameObject.Find("Core_MyPlayer").GetComponent<Core_myplayer>().SaveTrack(clip);
	
	}
	public void StartRecording()
	{ 
		recording = true;


		// Non-looping clip of MAX_REC_TIME seconds at 44100 Hz. recordingTime, counted in Update,
		// sets where TrimClip cuts it.
		clip = Microphone.Start(deviceName, false, MAX_REC_TIME, 44100);
		iPhoneSpeaker.ForceToSpeaker();
		recordingTime = 0;
	}
	
	public void StopRecording()
	{
		// Stopping twice is harmless, because only an active recording is ended and saved.
		if (recording) {
			recording = false;
			Microphone.End (deviceName);
			TrimClip ();
		}
	}
}
