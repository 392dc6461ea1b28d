/*
 * Opens the url field when either assigned button, the icon or the text button, is clicked. Any
 * exception from OpenURL is logged instead of thrown.
 */
using UnityEngine;

public class GoToProVersion : MonoBehaviour {

	public string url;
	public UIButton ui_icon;
	public UIButton ui_button;

	// Use this for initialization
	void Start () {
		if (ui_icon) {
			EventDelegate.Add(ui_icon.onClick, delegate() {
				OpenUrl();
			});
		}
		if (ui_button) {
			EventDelegate.Add(ui_button.onClick, delegate() {
				OpenUrl();
			});
		}
	}

	void OpenUrl() {
		try {
			Application.OpenURL(url);
		} catch (System.Exception e) {
			Debug.Log("Bad Url");
		}
	}
}
