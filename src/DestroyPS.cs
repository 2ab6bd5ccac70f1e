/*
 * Destroys its object 0.03 seconds before the attached particle system's duration ends.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class DestroyPS : MonoBehaviour
{
	void Start ()
    {
        Destroy(gameObject, GetComponent<ParticleSystem>().duration - 0.03f);
	}

	void Update ()
    {

	}
}
