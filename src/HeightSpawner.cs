/*
 * Spawns prefabToSpawn at a random offset from the player while the player's y stays between
 * playerMinHeight and playerMaxHeight. Spawns are spaced by a random delay between minInterval and
 * maxInterval.
 */
using UnityEngine;

public class HeightSpawner : MonoBehaviour {

	public GameObject prefabToSpawn;
	public float playerMinHeight, playerMaxHeight;
	public float minInterval, maxInterval;
	/// <summary>
	/// Starting at zero means the first spawn happens on the first frame the player is in the band.
	/// </summary>
	float delayBeforeSpawn = 0f;
	
	public float minOffsetX, maxOffsetX;
	public float minOffsetY, maxOffsetY;
	
	// Use this for initialization
	void Start () {
		delayBeforeSpawn = 0f;
	}
	
	// Update is called once per frame
	void Update () {

		if(Player._instance.transform.position.y <= playerMaxHeight)
		{
			if(Player._instance.transform.position.y >= playerMinHeight)
			{
				// The countdown pauses whenever the player leaves the band.
				delayBeforeSpawn -= Time.deltaTime;
				if(delayBeforeSpawn<= 0f)
				{

					SpawnOne();
					delayBeforeSpawn = Random.Range(minInterval, maxInterval);
				}
			}
		}
	}

	public void SpawnOne()
	{
		// The x and y offsets are drawn independently, and z copies the player's.
		Instantiate(prefabToSpawn, new Vector3(Player._instance.transform.position.x + 
		                                       Random.Range(minOffsetX,maxOffsetX),
		                                       
		                                       Player._instance.transform.position.y +
		                                       Random.Range(minOffsetY,maxOffsetY),
		                                       
		                                       Player._instance.transform.position.z),
								Quaternion.identity);
	}

}
