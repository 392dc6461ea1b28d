using UnityEngine;

/// <summary>
/// Holds the mute button's two textures; GlobalVolumeMuteScript on a child reads them.
/// </summary>
public class GlobalVolumeScript : MonoBehaviour {

	public Texture MuteOnTexture;
	public Texture MuteOffTexture;
}
