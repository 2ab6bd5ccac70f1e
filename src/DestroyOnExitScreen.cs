using UnityEngine;

public class DestroyOnExitScreen : MonoBehaviour {
	public float LeftLimit;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 screenPosPoint = Camera.main.WorldToScreenPoint (transform.position);

		// LeftLimit is in screen pixels, not world units, so it does not change with the camera's
		// world position.
		if (screenPosPoint.x < LeftLimit) 
		{
			Destroy (this.gameObject);
		}
	}
}
