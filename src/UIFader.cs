using UnityEngine;

[RequireComponent(typeof(Collider))]
public class UIFader : MonoBehaviour
{

	const float DRAG_SCALE = 0.005f;
	public float value;

	public float angleAt0;
	public float angleAt1;
	
	/// <summary>
	/// Calling Update here sets the rotation before the first frame is drawn.
	/// </summary>
	void Start()
	{
		Update();
	}
	void Update()
	{
		// Maps value linearly to a Z angle. With angleAt0 -90, angleAt1 90 and value 0.25, the
		// angle is -45.
		Quaternion rot = Quaternion.Euler(0,0,angleAt0 +  value*(angleAt1  - angleAt0)) ;
		transform.localRotation = rot;
	}

	void OnDrag(Vector2 delta)
	{
		// The step size comes from the drag length and its sign from the vertical part. A delta of
		// (30, 40) has magnitude 50, so value rises by 0.25, then is clamped to [0,1].
		value += delta.magnitude*DRAG_SCALE*Mathf.Sign(delta.y);
		if (value > 1)
			value = 1;
		if (value < 0)
			value = 0;
	}
}
