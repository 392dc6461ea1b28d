/*
 * Exit dialog. Start stretches the background over the UI root and pushes an empty back action, so
 * back does nothing while the dialog is open. Close pops that action and plays the scale tween
 * backwards, then destroys the object when the tween finishes.
 */
using UnityEngine;

public class UIExitPopup : MonoBehaviour {

	public UIButton mYes;
	public UIButton mNo;
	public UIToggle mShowOffer;
	public UIButton mBackgroud;

	// Use this for initialization
	void Start () {
		mBackgroud.GetComponent<UIWidget> ().SetAnchor(UIRoot.list [0].transform);
		BackButton.AddAction (delegate() {});
	}
	
	public void Close () {
		OnCancel ();
	}

	void OnCancel () {
		TweenScale ts = GetComponent<TweenScale> ();
		// gameObject is captured in a local so that the finish callback destroys this popup.
		GameObject goToDestroy = gameObject;
		EventDelegate.Add (ts.onFinished, delegate() {
			Destroy(goToDestroy);
		});
		BackButton.RemoveLastAction ();
		ts.PlayReverse ();
	}
}
