/*
 * Destroys its object 0.03 seconds before the assigned particle system's duration ends.
 */
using UnityEngine;

public class DestroyPSOptimized : MonoBehaviour
{
    public ParticleSystem ps;

	void Start ()
    {
        Destroy(gameObject, ps.duration - 0.03f);
	}

	void Update ()
    {
	
	}
}
