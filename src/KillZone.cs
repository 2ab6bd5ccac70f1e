/*
 * When something on physics layer 10 collides, increments an achievement for a signed-in user and
 * ends the game through HUDScript.
 */
using UnityEngine;

public class KillZone : MonoBehaviour
{
	void Start()
	{
		
	}

	void Update()
	{
		
	}

    public void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.collider.gameObject.layer == 10)
        {
            if (Social.localUser.authenticated)
                GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("YOUR_DIE_ACHIEVEMENT_ID", 1, (bool success) =>
                {
                });

            HUDScript._instance.GameOver();
        }
    }
}
