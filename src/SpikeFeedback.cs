/*
 * Plays a one-shot fade-and-drift effect when the object starts. It fades in while moving to
 * Displacement, holds, then fades out so it is clear by Duration. Example: Duration 1 and
 * FadeOutDuration 0.3 start the fade-out at 0.7 s.
 */
using UnityEngine;
using System.Collections;

public class SpikeFeedback : MonoBehaviour {
    public float Duration;
    public float FadeInDuration;
    public float FadeOutDuration;
    public Vector3 Displacement;
    public bool DestroyOnComplete;
    // Use this for initialization
    void Start () {
        LeanTween.alpha(this.gameObject, 1, FadeInDuration);
        LeanTween.moveLocal(this.gameObject, Displacement, FadeInDuration).setEase(LeanTweenType.easeOutQuad);
        LeanTween.alpha(this.gameObject, 0, FadeOutDuration).setDelay(Duration - FadeOutDuration);
        if (DestroyOnComplete)
        {
            StartCoroutine(KillSelf());
        }
    }
	
    /// <summary>
    /// After Duration seconds of scaled time, cancels the object's tweens, then destroys it.
    /// </summary>
    IEnumerator KillSelf()
    {
        yield return new WaitForSeconds(Duration);
        LeanTween.cancel(gameObject);
        Destroy(gameObject);
    }
}
