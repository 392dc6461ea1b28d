using UnityEngine;

public class UISaveFileDialog : UIPopup {

	public UIButton mSave;
	public UILabel mLabel;

	protected override void OnShow () {
		// Added in Start, after the listener the opener adds right after creating the dialog, so
		// Save runs that listener first and then closes the dialog.
		EventDelegate.Add (mSave.onClick, Close);
	}

	public void SetLabelValue (float sizeMB, float limitMB) {
		// For example, 1.234 and 200 give "Estimated size: 1.23 MB of 200 MB".
		mLabel.text = "Estimated size: " + sizeMB.ToString ("0.00") + " MB of " + limitMB + " MB";
	}
}
