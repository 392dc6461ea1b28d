/*
 * Stretches and centres this widget over a fractional sub-rectangle of a reference widget each
 * frame. Start converts the four inspector percentages to fractions, so it must run before Update.
 * The reference is Obj's sprite or texture, or the "Grif" panel when Obj is null.
 */
using UnityEngine;

public class AnchorPercents : MonoBehaviour
{
	public GameObject Obj;
	public float V_x0;
	public float V_x1;
	public float V_y0;
	public float V_y1;
	public bool isSprite = true;
	public bool isSelfSprite = true;
	// Use this for initialization
	void Start ()
	{
		// For example, V_x0 = 10 and V_x1 = 30 become 0.1 and 0.3.
		V_x0 = V_x0 / 100;
		V_x1 = V_x1 / 100;
		V_y0 = V_y0 / 100;
		V_y1 = V_y1 / 100;
	}
	
	// Update is called once per frame
	void Update ()
	{
		float width = 0;
		float height = 0;
		if (Obj == null) {
			width = GameObject.Find("Grif").GetComponent<UIPanel>().width;
			height = GameObject.Find("Grif").GetComponent<UIPanel>().height;
		} else if (isSprite) {
			width = Obj.GetComponent<UISprite>().width;		
			height = Obj.GetComponent<UISprite>().height;		
		} else {
			width = Obj.GetComponent<UITexture>().width;		
			height = Obj.GetComponent<UITexture>().height;		
		}
		Transform parent = Obj == null ? GameObject.Find("Grif").transform : Obj.transform;
		// The midpoint of each range minus 0.5 gives an offset from the reference centre: (0.1 +
		// 0.1 - 0.5) * 1000 = -300 plus the parent x.
		transform.localPosition = new Vector3(((V_x0 + (V_x1 - V_x0) / 2) - 0.5f) * width + parent.localPosition.x, ((V_y0 + (V_y1 - V_y0) / 2) - 0.5f) * height + parent.localPosition.y, 0);
		if (isSelfSprite) {
			// The width is the fraction span times the reference size, truncated to int: 0.2 *
			// 1000 = 200.
			GetComponent<UISprite>().width = (int)((V_x1 - V_x0) * width);
			GetComponent<UISprite>().height = (int)((V_y1 - V_y0) * height);
		} else {
			GetComponent<UITexture>().width = (int)((V_x1 - V_x0) * width);
			GetComponent<UITexture>().height = (int)((V_y1 - V_y0) * height);
		}
	}
}
