/*
 * Starts the run: EnableGame sets the player running, disables this component and sends OnPreStart
 * to every root object in the scene; with InstantStart set, Start does this at once.
 */
using UnityEngine;

public class PreGameController : MonoBehaviour 
{
	public bool enabledGame;
	public static PreGameController _instance;
	public float timerCountdown = 1f;
	public bool InstantStart;
	// Use this for initialization
	void Start () 
	{
		_instance = this;
		enabledGame = false;

		if (InstantStart)
			_instance.EnableGame ();
	}

	public void EnableGame()
	{
		Player._instance.EnableRun ();
		Player._instance.PlayerStarted = true;

		this.enabled = false;

		foreach (Transform t in FindObjectsOfType (typeof(Transform)))
		{
			if (t.parent == null)
				t.SendMessage ("OnPreStart", SendMessageOptions.DontRequireReceiver);
		}
	}
}
