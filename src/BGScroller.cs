/*
 * Moves this background object opposite the player's rigidbody velocity each frame until GameOver
 * stops it. It sums the x travel in movementCount. Once that sum reaches movementLimit, it jumps
 * one of three background pieces, in turn, to the x of the last segment on the right plus
 * offset.x.
 */
using UnityEngine;

public class BGScroller : MonoBehaviour
{
	public Vector2 speed = new Vector2(10, 10);
	public Vector2 direction = new Vector2(-1, 0);
	public Vector2 offset = new Vector2(4, 0);
	
	public Transform leftSideBG, rightSideBG, lastSideBG;
	float movementCount = 0.0f;
	public float movementLimit;

	int alternator = 0;
	
	bool gameOver;

	public void GameOver(){
		gameOver = true;
	}
	// Update is called once per frame
	void Update ()
	{
		if(!gameOver)
		{
		// The default direction.x of -1 makes movementCount fall while the player moves right. For
		// example, speed 10, velocity 5 and deltaTime 0.02 give -1 per frame.
		if(movementCount <= movementLimit)
		{
			movementCount = 0;
			Segment tempSeg = SegmentController._instance.GetLastSegmentOnRight();

			if(alternator == 0)
			{
			leftSideBG.position = new Vector3(tempSeg.transform.position.x + offset.x,leftSideBG.position.y, leftSideBG.position.z);
			}
			else if(alternator == 1)
			{
			rightSideBG.position = new Vector3(tempSeg.transform.position.x + offset.x,rightSideBG.position.y, rightSideBG.position.z);
			}
			else if(alternator == 2)
			{
			lastSideBG.position = new Vector3(tempSeg.transform.position.x + offset.x,lastSideBG.position.y, lastSideBG.position.z);
			}

			// The counter cycles 0, 1, 2 so that each piece is moved every third reset.
			alternator++;
			if(alternator == 3)
				alternator = 0;
		}
		
		Vector3 movement = new Vector3 (speed.x * direction.x * Player._instance.RigidbodyComp.velocity.x, (speed.y * direction.y *Player._instance.RigidbodyComp.velocity.y), 0);
		
		movement *= Time.deltaTime;
		movementCount += movement.x;
		transform.Translate (movement);
		}
	}
}
