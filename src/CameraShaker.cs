/*
 * Shakes its object, registered as the static instance in Awake, by tweening its local position
 * toward a random point within shakeMag of the local origin and back with LeanTween's punch ease.
 */
using UnityEngine;

public class CameraShaker : MonoBehaviour
{
    public static CameraShaker instance;
    Vector3 originalPos;

    void Awake()
    {
        instance = this;
        originalPos = transform.position;
    }

    public void Shake(float shakeMag, float shakeDuration)
    {

        LeanTween.moveLocal(gameObject, Random.insideUnitSphere * shakeMag, shakeDuration).setEase(LeanTweenType.punch);
    }

    public void Shake(float shakeMag, float shakeDuration, int loops)
    {

        // Snaps back to the world position saved in Awake so each looped shake starts from the
        // same place.
        transform.position = originalPos;
        LeanTween.moveLocal(gameObject, Random.insideUnitSphere * shakeMag, shakeDuration).setEase(LeanTweenType.punch).setLoopCount(loops).setLoopClamp();
    }


    void Start ()
    {
	
	}

    void Update ()
    {

	
	}
}
