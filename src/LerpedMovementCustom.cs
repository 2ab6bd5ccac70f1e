using UnityEngine;

public class LerpedMovementCustom : MonoBehaviour
{
    // Rate of movement
    public float Rate = 0.5f;
    
    // Rate of rotation
    public float LerpRotationRate = 0.5f;
    
    // If we are lerping the rotation
    public bool LerpRotation;

	//the transform that we follow
    public Transform DesiredTransform;
    
    // the vector the object will try to lerp to
	//if desired transform is null
    public Vector3 DesiredPosition;
    
    // the final end result
    private Vector3 LerpedPosition;

	//my z position
	public float customZPos;
    
    // These offsetX and offsetY only incite the X and Y values of where the object tries to lerp towards
    public float offsetX;
    public float offsetY;
    
    // How lerped the object is on Velocity relative to rigid body
    public float VelocitySensitivty;
    private Vector3 velocityOffset;
    
    private Rigidbody activeRigidbody;
    // Use this for initialization
    private void Start()
    {
        // The velocity lead follows the Rigidbody of the followed transform, if it has one.
        if (this.DesiredTransform != null)
        {
            this.activeRigidbody = this.DesiredTransform.GetComponent<Rigidbody>();
        }
    }
    
    // Update is called once per frame
    private void Update()
    {
        if (this.DesiredTransform)
        {
            // Calculate where we want to be lerping to
            this.LerpedPosition = new Vector3(this.DesiredTransform.position.x + this.offsetX + this.velocityOffset.x, this.DesiredTransform.position.y + this.offsetY + this.velocityOffset.y, this.customZPos);
            
            if (this.activeRigidbody != null)
            {
                // Leads the target by its velocity, for example a velocity of (10, 0, 0) with a
                // sensitivity of 0.1 moves the goal 1 unit ahead.
                this.LerpedPosition += this.activeRigidbody.velocity * this.VelocitySensitivty;
            }
            // Set our position to be lerping towards that place using our Rate
            this.transform.position = Vector3.Lerp(this.transform.position, this.LerpedPosition, this.Rate);
            if (this.LerpRotation)
            {
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, this.DesiredTransform.transform.rotation, this.LerpRotationRate);
            }
        }
        else
        {
            // With no transform to follow, it eases toward the fixed DesiredPosition and ignores
            // the offsets.
            this.transform.position = Vector3.Lerp(this.transform.position, this.DesiredPosition, this.Rate);
        }
    }
}
