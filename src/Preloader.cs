/*
 * Loads MainGame in the background without activating it and eases FillBar toward the load
 * progress. Once loading is done and two seconds have passed, it flashes the bar and activates the
 * scene half a second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class Preloader : MonoBehaviour {
	AsyncOperation aop;
	public Image FillBar;
	float startTime;
	
	// Use this for initialization
	void Start () {

		aop = SceneManager.LoadSceneAsync("MainGame");
		aop.allowSceneActivation = false;
		startTime = Time.timeSinceLevelLoad;
	}

	// Update is called once per frame

	void Update () {
	
		// Progress stops near 0.9 while allowSceneActivation is false, so 0.89 marks a finished
		// load.
		if (aop.progress < 0.89f) {

			FillBar.fillAmount = Mathf.Lerp (FillBar.fillAmount, aop.progress - 0.1f + Random.Range (-0.1f, 0.1f), 0.05f);

		} else {
			FillBar.fillAmount = Mathf.Lerp (FillBar.fillAmount, 1f,  0.05f);
			if(Time.timeSinceLevelLoad - startTime > 2)
			{
			StartCoroutine(IReady());
			}
		}
	}
	
	IEnumerator IReady()
	{
		// A copy is flashed so the shared material asset stays unchanged.
		Material mat = (Material)Instantiate(FillBar.material);
		mat.SetFloat("_FlashAmount",1);

		yield return new WaitForSeconds(0.5f);
		aop.allowSceneActivation = true;
		FillBar.material = mat;
		yield return new WaitForSeconds(.1f);
	}
	
}
