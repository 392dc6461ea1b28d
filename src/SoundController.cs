using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps recorded takes in numbered slots and plays them through the AudioSource. SaveTrack's key
/// counts slots from 1 and Play's index from 0, so key "1" is Play(0) and key "3" is Play(2).
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundController : MonoBehaviour {

	Dictionary<int, AudioClip> tracks = new Dictionary<int, AudioClip> ();

	public void SaveTrack (AudioClip clip, string key) {
		tracks [int.Parse (key)] = clip;
	}

	public void Play (int index) {
		AudioClip clip;
		if (!tracks.TryGetValue (index + 1, out clip) || clip == null) {
			Debug.LogWarning ("MAD TEMPLATE WARNING: Nothing is saved in track " + (index + 1) + " to play");
			return;
		}
		AudioSource source = GetComponent<AudioSource> ();
		source.clip = clip;
		source.Play ();
	}

	public void Stop () {
		GetComponent<AudioSource> ().Stop ();
	}
}
