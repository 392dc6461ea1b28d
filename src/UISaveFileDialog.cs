using UnityEngine;

public class UISaveFileDialog : MonoBehaviour {

	public UIButton mSave;
	public UILabel mLabel;

	// Use this for initialization
	void Start () {
		// The empty action makes Back do nothing while the dialog is open. Close pops it.
		BackButton.AddAction (delegate() {});
		// Added in Start, after the listener the opener adds right after creating the dialog, so
		// Save runs that listener first and then closes the dialog.
		EventDelegate.Add (mSave.onClick, Close);
	}

	public void SetLabelValue (float sizeMB, float limitMB) {
		// For example, 1.234 and 200 give "Estimated size: 1.23 MB of 200 MB".
		mLabel.text = "Estimated size: " + sizeMB.ToString ("0.00") + " MB of " + limitMB + " MB";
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
