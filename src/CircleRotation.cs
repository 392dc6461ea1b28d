/*
 * Spins the object about Z by RotationSpeed degrees each physics step while Enable is set.
 * StartRotation and StopRotation toggle it, and it starts stopped.
 */
using UnityEngine;

public class CircleRotation : MonoBehaviour {
    public float RotationSpeed;
    public bool Clockwise;
    public bool Enable;

	void Start () {
        Enable = false;

        // The sign is flipped once at Start, because positive Z rotation is counterclockwise.
        if (Clockwise) { RotationSpeed *= -1; }
    }
	

	void FixedUpdate () {
        if (Enable)
        {
            transform.Rotate(new Vector3(0,0,RotationSpeed));
        }

	}

    public void StopRotation()
    { Enable = false; }

    public void StartRotation()
    { Enable = true; }
}
