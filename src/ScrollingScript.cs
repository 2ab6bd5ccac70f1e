using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ScrollingScript : MonoBehaviour
{
	public Vector2 speed = new Vector2(10, 10);
	public Vector2 direction = new Vector2(-1, 0);
    public bool isLinkedToCamera = false;
    public bool isLooping = false;

    private List<Transform> backgroundPart;

    // Use this for initialization
    void Start()
    {
        // Get all of the children (for looping an array of background images)
        if (isLooping)
        {
            backgroundPart = new List<Transform>();

            // For each child
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);

                // Add only the visible children
                if (child.GetComponent<Renderer>() != null)
                {
                    backgroundPart.Add(child);
                }
            }

            // Sort by position.
            // Note: Get the children from left to right.
            // We would need to add a few conditions to handle
            // all the possible scrolling directions.
            backgroundPart = backgroundPart.OrderBy(
              t => t.position.x
            ).ToList();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Move relative to the player's velocity
        Vector3 movement = new Vector3(
          speed.x * direction.x * Player._instance.RigidbodyComp.velocity.x,
          speed.y * direction.y * Player._instance.RigidbodyComp.velocity.y,
          0);

        movement *= Time.deltaTime;
        transform.Translate(movement);

        // Move the camera
        if (isLinkedToCamera)
        {
            // The camera moves by the same offset, so it stays in step with a linked layer.
            Camera.main.transform.Translate(movement);
        }

        // Loop the background
        if (isLooping)
        {
            // Get the first object.
            // The list is ordered from left (x position) to right.
            Transform firstChild = backgroundPart.FirstOrDefault();

            if (firstChild != null)
            {
                // Check if the child is already (partly) before the camera.
                // We test the position first because the IsVisibleFrom
                // method is a bit heavier to execute.
                if (firstChild.position.x < Camera.main.transform.position.x)
                {
                    // If the child is already on the left of the camera,
                    // we test if it's completely outside and needs to be
                    // recycled.
                    if (!firstChild.GetComponent<Renderer>().IsVisibleFrom(Camera.main))
                    {
                        // Get the last child position.
                        Transform lastChild = backgroundPart.LastOrDefault();

                        Vector3 lastPosition = lastChild.transform.position;
                        // Uses world bounds width, so a scaled sprite is placed flush: last at
                        // x=10 with width 4 puts the recycled part at 14.
                        Vector3 lastSize = (lastChild.GetComponent<Renderer>().bounds.max - lastChild.GetComponent<Renderer>().bounds.min);

                        // Set the position of the recyled one to be AFTER
                        // the last child.
						firstChild.position = new Vector3(lastPosition.x + lastSize.x, firstChild.position.y, firstChild.position.z);

                        // Set the recycled child to the last position
                        // of the backgroundPart list.
                        backgroundPart.Remove(firstChild);
                        // Moving it to the end keeps the list in left-to-right order for the next
                        // check.
                        backgroundPart.Add(firstChild);
                    }
                }
            }
        }
    }
}
