/*
 * Eases its object each frame toward DesiredTransform, optionally matching its rotation, or toward
 * DesiredPosition when no transform is assigned.
 */
using UnityEngine;

public class LerpMovement : MonoBehaviour
{

    public Transform DesiredTransform;
    public Vector3 DesiredPosition;
    public bool LerpRotation;
    public float Rate = 0.5f;
    public float LerpRotationRate = 0.5f;
    void Start()
    {

    }

    void Update()
    {
        if (DesiredTransform)
        {
            // Covers a fixed fraction of the remaining gap per frame, so speed depends on frame
            // rate: with Rate 0.5 a gap of 8 becomes 4, then 2.
            transform.position = Vector3.Lerp(transform.position, DesiredTransform.position, Rate);

            if (LerpRotation)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, DesiredTransform.rotation, LerpRotationRate);
            }
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, DesiredPosition, Rate);
        }
    }
}
