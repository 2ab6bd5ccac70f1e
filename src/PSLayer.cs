/*
 * Moves the particle system's renderer into the named sorting layer with the given order when it
 * starts.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class PSLayer : MonoBehaviour
{
    public int Order;
    public string LayerName = "UI Particles";
    void Start ()
    {
        GetComponent<Renderer>().sortingLayerName = LayerName;
        GetComponent<Renderer>().sortingOrder = Order;
	}

	void Update ()
    {
	
	}
}
