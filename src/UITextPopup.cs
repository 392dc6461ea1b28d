/*
 * A popup showing one message; OK, wired once shown, closes it.
 */
using UnityEngine;

public class UITextPopup : UIPopup {

	public UILabel mMessage;
	public UIButton mOk;

	protected override void OnShow () {
		EventDelegate.Add (mOk.onClick, Close);
	}

	public void SetMessage (string text) {
		mMessage.text = text;
	}
}
