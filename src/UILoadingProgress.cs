using UnityEngine;
using System.Collections.Generic;

public class UILoadingProgress : UIPopup {

	public List<EventDelegate> onShow = new List<EventDelegate> ();
	public List<EventDelegate> onCancel = new List<EventDelegate> ();

	protected override void OnShow () {
		// The popup is shown now: the work it waits for starts. That work may call Close at once.
		EventDelegate.Execute (onShow);
	}

	public override void Close () {
		EventDelegate.Execute (onCancel);
		base.Close ();
	}
}
