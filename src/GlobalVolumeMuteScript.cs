/*
 * Flips a mute flag on each press and swaps this widget's UITexture between the on and off
 * textures taken from the parent's GlobalVolumeScript.
 */
using UnityEngine;

public class GlobalVolumeMuteScript : MonoBehaviour
{
	GameObject Obj_volume;
	public bool V_mute = true;
	Texture btnOn;
	Texture btnOff;
	
	void Start ()
	{
		Obj_volume = transform.parent.gameObject;
		btnOn = Obj_volume.GetComponent<GlobalVolumeScript>().MuteOnTexture;
		btnOff = Obj_volume.GetComponent<GlobalVolumeScript>().MuteOffTexture;
		GetComponent<UITexture>().mainTexture = btnOn;
	}

	void Update(){
		
	}
	
	void OnPress(bool pressed)
	{
		if(pressed)
			OnPressDown();
	}
	void OnPressDown()
	{
		// V_mute starts true, which matches the btnOn texture that Start shows.
		if(V_mute){
			V_mute = false;
			GetComponent<UITexture>().mainTexture = btnOff;
		}
		else{
			V_mute = true;
			GetComponent<UITexture>().mainTexture = btnOn;
		}
	}
}
