/*
 * Shows or hides the "Banner" texture at scene load and sets its top anchor offset to a fixed
 * fraction of the UI root's manual height.
 */
using UnityEngine;

public class Banner : MonoBehaviour
{

	private const float factor = 0.15625f;
	//80/512=0.15625
	//320/2048=0.15625
	public static bool hasBanner = false;
	// Use this for initialization
	void Awake ()
	{
		if (hasBanner) {
			EnableBanner();
		} else {
			GameObject.Find("Banner").GetComponent<UITexture>().enabled = false;
		}
	}
	
	public static void EnableBanner()
	{
		GameObject.Find("Banner").GetComponent<UITexture>().enabled = true;
		float height = GameObject.Find("UI Root").GetComponent<UIRoot>().manualHeight;
		float height2;
		if (Screen.width > Screen.height) {
			height2 = height;		
		} else {
			// In portrait, the height is scaled by width/height before the factor is applied.
			height2 = height * Screen.width / Screen.height;		
		}
		// For example, in landscape a manual height of 640 gives 100.
		GameObject.Find("Banner").GetComponent<UIWidget>().topAnchor.absolute = (int)(height2 * factor);	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
