using UnityEngine;
using System.Collections.Generic;

public class UILoadingProgress : MonoBehaviour {

	public List<EventDelegate> onShow = new List<EventDelegate> ();
	public List<EventDelegate> onCancel = new List<EventDelegate> ();

	// Use this for initialization
	void Start () {
		// The empty action makes Back do nothing while the popup is open. Close pops it.
		BackButton.AddAction (delegate() {});
		// The popup is shown now: the work it waits for starts. That work may call Close at once.
		EventDelegate.Execute (onShow);
	}

	public void Close () {
		EventDelegate.Execute (onCancel);
		TweenScale ts = GetComponent<TweenScale> ();
		GameObject goToDestroy = gameObject;
		EventDelegate.Add (ts.onFinished, delegate() {
			Destroy(goToDestroy);
		});
		BackButton.RemoveLastAction ();
		ts.PlayReverse ();
	}
}
