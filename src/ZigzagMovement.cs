/*
 * Moves the object along x at speed units per second while its y oscillates as a sine wave about
 * its starting height.
 */
using UnityEngine;

public class ZigzagMovement : MonoBehaviour {
	private Vector3 originalPos;
	public Vector3 desiredPos;
	public float zigzagspeed;
	public float zigzagdistance;

	private float origypos;

	public float speed;

	void Start () {
		originalPos = transform.position;
		origypos = originalPos.y;
	}

	void Update () {

		desiredPos = transform.position;
		desiredPos.x += speed * Time.deltaTime;

		// Y comes from the start height each frame, so it cannot drift.
		desiredPos = new Vector3(desiredPos.x, originalPos.y + (zigzagdistance * Mathf.Sin(Time.time * zigzagspeed)), desiredPos.z);
		transform.position = desiredPos;
	}
}
