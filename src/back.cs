using UnityEngine;

public class back : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
	
	}
	/// <summary>
	/// On press, enables both tweens so the position and scale animations start.
	/// </summary>
	public void OnPress(bool pressed){
		if (pressed) {
			GetComponent<TweenPosition>().enabled = true;
			GetComponent<TweenScale>().enabled = true;
		}
	}
}
