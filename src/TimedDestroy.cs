/*
 * Destroys its object DeathTime seconds after it starts.
 */
using UnityEngine;

public class TimedDestroy : MonoBehaviour
{
    public float DeathTime;
	void Start ()
    {
        Destroy(gameObject, DeathTime);
	}

	void Update ()
    {
	    
	}
}
