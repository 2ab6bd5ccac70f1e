/*
 * Handles a pickup that reacts once when the Player-tagged object enters its 2D trigger: it
 * registers a difficulty influencer, plays its trigger animation, optionally attaches an effect to
 * the player, then plays Bull or Bear feedback. Bull pickups also add one step to a Google Play
 * Games achievement when the local user is signed in. A coroutine then destroys the pickup after
 * DestroyDelay and spawns an optional death effect at its last position.
 */
using System.Collections;
using UnityEngine;
using GooglePlayGames;

public class GenericPickupScript : MonoBehaviour
{
    public enum GraphTypes
    {
        Bull,
        Bear
    }

    [Header("Influencer Stuff")]
    public float DifficultyMod = 0f;
    public float GradientMod = 0f;
    public float InfluencerKickInDelay = 0f;
    public GraphTypes GraphType;

    public GameObject CreateOnTrigger;
    public float DestroyDelay = 0f;
    public GameObject CreateOnDeath;
    /// <summary>
    /// Set on the first qualifying trigger so later overlaps do nothing.
    /// </summary>
    bool once = false;

    static System.Action<bool> tg;

    public float Duration = 1f;

    void OnTriggerEnter2D(Collider2D colInfo)
    {
        if (colInfo.gameObject.tag == "Player" && !once)
        {
            once = true;

            DifficultyController._instance.AddNewInfluencer(Duration,
                DifficultyMod, GradientMod, 0f, InfluencerKickInDelay);

            GetComponent<Animator>().SetBool("isTriggered", true);

            if (CreateOnTrigger != null)
            {
                // Spawned at the origin, then parented with worldPositionStays false, so it sits
                // at the player's local origin and follows the player.
                var par = Instantiate(CreateOnTrigger,
                    Vector3.zero,
                    CreateOnTrigger.transform.rotation);
                par.transform.SetParent(colInfo.transform, false);
            }

            if (GraphType == GraphTypes.Bull)
            {
                StartCoroutine(Camera.main.transform.LinearShake(0.15f, 0.15f));

                SoundManager.PlaySFX(SoundManager.Load("PowerUp"));
                SoundManager.PlaySFX(SoundManager.Load("BarRaise_A"));

                // If we are authenticated, increment the achievement for collecting a bull
                if (Social.localUser.authenticated)
                {
                    PlayGamesPlatform.Instance.IncrementAchievement(
                        "ACHIEVEMENT_ID_PLACEHOLDER", 1, success => { });
                }
            }
            else if (GraphType == GraphTypes.Bear)
            {
                // The flash coroutine is hosted on the player so it keeps running after this
                // pickup is destroyed.
                Player._instance.StartCoroutine(Player._instance.Flash());
                StartCoroutine(Camera.main.transform.LinearShake(0.15f, 0.15f));

                SoundManager.PlaySFX(SoundManager.Load("PowerDown"));
                SoundManager.PlaySFX(SoundManager.Load("BarDrop_Lo"));
            }

            StartCoroutine(KillTimer());
        }
    }

    IEnumerator KillTimer()
    {
        yield return new WaitForSeconds(DestroyDelay);
        Destroy(gameObject);

        // Destroy only takes effect at the end of the frame, so transform.position here still
        // reads the pickup's last position.
        if (CreateOnDeath != null)
        {
            Instantiate(CreateOnDeath,
                transform.position,
                CreateOnDeath.transform.rotation);
        }
    }
}
