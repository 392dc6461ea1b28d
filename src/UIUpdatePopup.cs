/*
 * Startup status popup showing a message and a spinning progress indicator. It pushes an empty
 * back action, so back is ignored while it is up. Close shows the final message and hides the bar,
 * then after 1.2 seconds pops that action and shrinks and destroys the popup.
 */
using UnityEngine;

public class UIUpdatePopup : MonoBehaviour {

	public UILabel mMessage;
	public TweenRotation progress;
	public GameObject mFade;

	public GameObject progressBar;
	public GameObject back;
	public float koef;
	
	// Use this for initialization
	void Start () {
		mFade.GetComponent<UIWidget> ().SetAnchor (UIRoot.list[0].transform);
		Debug.Log (koef);
		// A factor under 0.1 becomes 0.65.
		if (koef < 0.1f)
				koef = 0.65f;
		back.GetComponent<UIWidget> ().SetAnchor (mFade);
		// The box spans the middle koef share of the fade width, so koef 0.4 puts the anchors at
		// 0.3 and 0.7.
		back.GetComponent<UIWidget> ().leftAnchor.relative = (1 - koef) / 2;
		back.GetComponent<UIWidget> ().rightAnchor.relative = 1-(1 - koef) / 2;
		Debug.Log ((int) (koef * mFade.GetComponent<UIWidget> ().width));
		try {
			BackButton.AddAction(delegate() {
			});
		} catch (System.NullReferenceException nullExc) {
			Debug.LogWarning ("MAD TEMPLATE WARNING: Check back button object. Exception has occurred when trying to access it");
		}
	}
	
	public void SetMessage (string text) {
		mMessage.text = text;
	}

	public void SetProgressSpinTime (float time) {
		// time is spins per second, so 0.5 gives a two-second duration.
		progress.duration = 1.0f / time;
	}

	public void HideBar () {
		progressBar.SetActive (false);
	}

	public void Close (string endMsg) {
		SetMessage (endMsg);
		HideBar ();
		// The final message stays visible for 1.2 seconds before the close tween starts.
		Invoke ("OnCancel", 1.2f);
	}

	void OnCancel () {
		TweenScale ts = GetComponent<TweenScale> ();
		GameObject goToDestroy = gameObject;
		EventDelegate.Add (ts.onFinished, delegate() {
			Destroy(goToDestroy);
		});
		ts.PlayReverse ();
		try {
			BackButton.RemoveLastAction();
		} catch (System.NullReferenceException nullExc) {
			Debug.LogWarning ("MAD TEMPLATE WARNING: Check back button object. Exception has occurred when trying to access it");
		}
	}
}
