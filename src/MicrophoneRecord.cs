/*
 * Records mono microphone audio at 44100 Hz from the device Init picks and times the take in
 * Update. On stop it trims the clip to the elapsed time and saves it to SoundController under the
 * current track key.
 */
using UnityEngine;

public class MicrophoneRecord : MonoBehaviour {
	
	public int MAX_REC_TIME = 300;
	private AudioClip clip;
	public bool recording;
	private bool micIn;
	private string deviceName;
	private float recordingTime;

	private string trackKey;
	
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

	void Start () {
		recording = false;
	}
	
	void Update () {

		// Copied every frame so TrimClip saves under the current ButtonPressScript.trackKey value.
		trackKey =  ButtonPressScript.trackKey.ToString();

		if (recording) {
			recordingTime += Time.deltaTime;
		}
	}
	
	void TrimClip() {
		// clip.samples / clip.length is samples per second. A 300 s clip holds 13,230,000 samples,
		// so a 2.5 s take keeps 110,250 of them. Min caps the count if the timer runs past the
		// clip's end.
		int position = Mathf.Min(clip.samples, (int)(clip.samples / clip.length * recordingTime));
		float[] samples = new float[position];
		
		clip.GetData(samples, 0);
		
		clip = AudioClip.Create("RecordedSound", samples.Length, 1, 44100, false, false);
		
		clip.SetData(samples, 0);

		GameObject.Find ("SoundControl").GetComponent<SoundController>().SaveTrack(clip,trackKey);
	}
	
	public void StartRecording () {
		recording = true;
		clip = Microphone.Start(deviceName, false, MAX_REC_TIME, 44100);
		iPhoneSpeaker.ForceToSpeaker();
		recordingTime = 0; 
	}
	
	public void StopRecording () {
		if (recording) {
			recording = false;
			Microphone.End(deviceName);
			
			TrimClip();
		}
	}
}
