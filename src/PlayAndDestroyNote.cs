/*
 * Plays a clip once on this object's AudioSource, fades it out in Update and destroys the object
 * when a timer runs out.
 */
using UnityEngine;
using System.Collections;

public class PlayAndDestroyNote : MonoBehaviour {
	public void PlayAndDestroy(AudioClip _clip, float _duration){
		
		this.GetComponent<AudioSource>().volume = 1.0f;
		this.GetComponent<AudioSource>().PlayOneShot(_clip);
		isFade = true;
		_time = 0;
		duration = _duration*10;
		StartCoroutine("TimerOfDestroy");
	}
	IEnumerator TimerOfDestroy(){
		yield return new WaitForSeconds(duration);
		Destroy(this.gameObject);
	}
	
	//Fade Code
	private float _time;
	private float duration;
	private bool isFade; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(isFade){
			
			_time += Time.deltaTime;
			
			// Passing 0.5 gives a duration of 5 s: full volume until 1.67 s, a linear fade to
			// silence by 3.33 s, and destruction at 5 s.
			if(_time > duration/3 && _time <duration){
				this.GetComponent<AudioSource>().volume = Mathf.Lerp(1.0f, 0.0f, (_time-duration/3)/(duration/3));
			}
			
			
		}
	}
}
