using UnityEngine;

public class KeysPressed : MonoBehaviour {


	public bool trigger;

	public Sprite Active;
	public Sprite DeActive;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void OnPress(bool pressed) {
		
		if (pressed) {			
			
			GetComponent<UISprite>().spriteName = Active.name;
			// Restarts the key's clip on each press. Release only swaps the sprite, so the note
			// keeps sounding.
			GetComponent<AudioSource>().Play();   
			Debug.Log("Sound");

		} else {
			GetComponent<UISprite>().spriteName = DeActive.name;

		}		
	}
}
