/*
 * Keeps footsteps going by playing a random one of FootSteps_1 to FootSteps_3 whenever the
 * previous source stops playing.
 */
using UnityEngine;

public class TestAudio : MonoBehaviour
{
    AudioSource audSrcForSteps;

	void Start ()
    {
        audSrcForSteps = gameObject.AddComponent<AudioSource>();
    }
	
	void Update ()
    {
	    if(!audSrcForSteps.isPlaying)
        {
            audSrcForSteps = SoundManager.PlaySFX(SoundManager.Load("FootSteps_" + Random.Range(1, 4).ToString()),
            false, 0.15f, 0.25f);
        }
	}
}
