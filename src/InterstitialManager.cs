/*
 * Drives the startup status popup and the exit popup. If the start popup is enabled, it creates
 * the update dialog, subscribes to the status events and starts the status sequence with the
 * filled-in statuses. If the exit popup is enabled, it pushes a back action that opens the exit
 * dialog. OnDestroy removes the status handlers.
 */
using UnityEngine;
using AMEvents;

public class InterstitialManager : MonoBehaviour {

	public string[] statuses = new string[4];
	public static bool uShown = false;
	public static bool uShowRightNow;
	public float windowWidthKoef = 0.4f;

	public GameObject updateDialogPrefab;
	public GameObject exitDialogPrefab;
	public GameObject dialogRoot;

	UIUpdatePopup uDialog;
	UIExitPopup eDialog;

	// Use this for initialization
	void Start () {
		if (statuses.Length > 4) {
			Debug.LogWarning("MAD TEMPLATE WARNING: not recommended to use more than 3 statuses");
		}
		// Empty entries are filled in: the last one becomes "Complete" and the others "Loading",
		// so four empty slots give Loading, Loading, Loading, Complete.
		for(int i = 0; i < statuses.Length; i++) {
			if (string.IsNullOrEmpty(statuses[i])) {
				if ( i != statuses.Length - 1) {
					statuses[i] = "Loading";
				} else {
					statuses[i] = "Complete";
				}
			}
		}
		if (AMEvents.AMEvents.isShowStartPopup () && updateDialogPrefab) {
			// A width factor outside the open range 0 to 1 falls back to 0.4.
			if (windowWidthKoef <= 0 || windowWidthKoef >= 1) {
				windowWidthKoef = 0.4f;
			}
			uDialog = NGUITools.AddChild(dialogRoot, updateDialogPrefab).GetComponent<UIUpdatePopup>();
			uDialog.koef = windowWidthKoef;
			AMEvents.AMEvents.ChangeStatus += ChangeUpdateStatus;
			AMEvents.AMEvents.EndShowStatus += EndStatus;
			AMEvents.AMEvents.SetStatus (statuses, true);
			// The first status is shown at once with rate 0.5, which the popup turns into a
			// two-second spin (1 / 0.5).
			ChangeUpdateStatus(statuses[0],0.5f);
		}

		if (AMEvents.AMEvents.isShowExitPopup() && exitDialogPrefab) {
			BackButton.AddAction(delegate() {
				ShowExitDialog();
			});
		}
	}

	void ChangeUpdateStatus (string name, float velosity) {
		uDialog.SetMessage (name);
		uDialog.SetProgressSpinTime (velosity);
	}

	void EndStatus () {
		// The last status is shown as the closing message.
		uDialog.Close (statuses [statuses.Length - 1]);
	}

	void OnDestroy () {
		AMEvents.AMEvents.ChangeStatus -= ChangeUpdateStatus;
		AMEvents.AMEvents.EndShowStatus -= EndStatus;
	}

	public void ShowExitDialog ()
	{
		if (exitDialogPrefab) {
			// Each call creates a new popup, and its buttons act on that popup.
			eDialog = NGUITools.AddChild (dialogRoot, exitDialogPrefab).GetComponent<UIExitPopup> ();
			UIExitPopup dialog = eDialog;
			EventDelegate.Add (dialog.mNo.onClick, delegate() {
				// With the offer toggle on, No calls ShowExitInterstitials with false and Yes
				// calls it with true. With the toggle off, No only closes the dialog and Yes
				// quits.
				if (dialog.mShowOffer.value) {
					AMEvents.AMEvents.ShowExitInterstitials (false);
					dialog.Close ();
				} else {
					dialog.Close ();
				}
			});	
			EventDelegate.Add (dialog.mYes.onClick, delegate() {
				if (dialog.mShowOffer.value) {
					AMEvents.AMEvents.ShowExitInterstitials (true);
				} else {
					Application.Quit ();
				}
			});
		}
	}
}
