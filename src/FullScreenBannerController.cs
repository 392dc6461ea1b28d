/*
 * Shows an interstitial when one of the listed buttons is clicked and, if showBannerEach60Sec is
 * set, on a timer. The first timed try comes after 300 seconds, and further tries then repeat
 * every ten seconds. Each impression cancels that cycle and starts the 300-second wait again. A
 * show happens through OnApplicationInactive, and only when an interstitial is loaded.
 */
using UnityEngine;
using AMEvents.Ad;

public class FullScreenBannerController : MonoBehaviour {

	public UIButton[] buttonsToShowFSBanner;
	public bool showBannerEach60Sec = true;

	private float timer;
	private bool wasCalled = false;

	// Use this for initialization
	void Start () {
		SetBtnsDelegate ();
		if (showBannerEach60Sec) {
			Invoke ("CallFsBannerEach60Sec",5*60.0f);
		}
		Interstitial.Impression += InterstitialImpression;
	}

	void SetBtnsDelegate () {
		if (buttonsToShowFSBanner.Length > 0) {
			foreach (UIButton b in buttonsToShowFSBanner) {
				EventDelegate.Add (b.onClick, delegate() {
					ShowFullScreenBanner();
				});
			}
		}
	}

	public void ShowFullScreenBanner() {
		if (Interstitial.IsInterstitialLoaded ()) {
			AMEvents.AMEvents.OnApplicationInactive();
		}
	}

	void InterstitialImpression () {
		if (showBannerEach60Sec) {
			CancelInvoke("CallFsBannerEach60Sec");
			CancelInvoke("ShowFullScreenBanner");
			wasCalled = false;
			Invoke("CallFsBannerEach60Sec",5*60.0f);
		}
	}

	void CallFsBannerEach60Sec () {
		wasCalled = true;
		ShowFullScreenBanner ();
	}

	void Update () {
		if (wasCalled) {
				// CallFsBannerEach60Sec only sets the flag, and the ten-second repeat is started
				// here on the next frame.
				InvokeRepeating("ShowFullScreenBanner",10.0f,10.0f);
				wasCalled = false;
		}
	}

	void OnDestroy () {
		Interstitial.Impression -= InterstitialImpression;
	}
}
