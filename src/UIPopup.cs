using UnityEngine;

/// <summary>
/// A popup made like UIExitPopup: Back does nothing while it is open, and closing plays its
/// TweenScale back, then destroys it.
/// </summary>
public class UIPopup : MonoBehaviour {

	void Start () {
		// The empty action makes Back do nothing while the popup is open. Close pops it.
		BackButton.AddAction (delegate() {});
		OnShow ();
	}

	protected virtual void OnShow () {
	}

	public virtual void Close () {
		TweenScale ts = GetComponent<TweenScale> ();
		GameObject goToDestroy = gameObject;
		EventDelegate.Add (ts.onFinished, delegate() {
			Destroy(goToDestroy);
		});
		BackButton.RemoveLastAction ();
		ts.PlayReverse ();
	}
}
