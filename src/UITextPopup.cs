using UnityEngine;

public class UITextPopup : MonoBehaviour {

	public UILabel mMessage;
	public UIButton mOk;

	// Use this for initialization
	void Start () {
		// The empty action makes Back do nothing while the popup is open. Close pops it.
		BackButton.AddAction (delegate() {});
		EventDelegate.Add (mOk.onClick, Close);
	}

	public void SetMessage (string text) {
		mMessage.text = text;
	}

	public void Close () {
		TweenScale ts = GetComponent<TweenScale> ();
		GameObject goToDestroy = gameObject;
		EventDelegate.Add (ts.onFinished, delegate() {
			Destroy(goToDestroy);
		});
		BackButton.RemoveLastAction ();
		ts.PlayReverse ();
	}
}
