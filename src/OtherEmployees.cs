/*
 * Fetches a leaderboard's scores after sign-in and places each player's name in the world as a
 * text object once the level reaches that score's distance. OnSignIn starts the load, and
 * OnLoadScoresComplete stores the sorted scores and makes the first one upcoming.
 * SpawnCheckOnSegment tests each segment against that entry, and SpawnEmployee advances to the
 * next one. Until a load succeeds, upcomingEmployee stays null and nothing spawns.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using System.Linq;

public class OtherEmployees : MonoBehaviour 
{
	public static OtherEmployees _instance;

	private ILeaderboard longestEmployees;
	private IScore upcomingEmployee;
	public IScore UpcomingEmployee { get {return upcomingEmployee;} }

	public TextMesh EmployeeNamePrefab;
	private List<IScore> participantsList = new List<IScore>();

	private void Awake() 
	{
		_instance = this;
	}
	private void OnGUI()
	{
		GUI.Label (new Rect (100, 0, 400, 100), participantsList.Count + " " + PrintList());
	}
	private void OnLoadScoresComplete (bool success)
	{
		if (success) {
			participantsList = longestEmployees.scores.ToList ();

			// The highest rank number comes first in the list.
			participantsList = participantsList.OrderByDescending (x => x.rank).ToList ();

			if (participantsList.Count > 0)
				upcomingEmployee = participantsList[0];
		}
	}

	public void OnSignIn()
	{
		longestEmployees = Social.CreateLeaderboard();
		longestEmployees.id = "LEADERBOARD_ID_SURVIVED";
		longestEmployees.LoadScores(OnLoadScoresComplete);
	}

	private string PrintList()
	{
		var printMSG = participantsList.Count + " : ";

		foreach (IScore score in participantsList)
		{
			printMSG += score.userID + " " + score.value + "\n";
		}

		return printMSG;
	}

	public IScore MoveToNextEmployee()
	{
		participantsList.RemoveAt(0);
		upcomingEmployee = participantsList.Count > 0 ? participantsList[0] : null;

		return upcomingEmployee;
	}

	private void Update()
	{
	}

	public void SpawnCheckOnSegment(Segment s)
	{
		if (upcomingEmployee == null)
			return;

		// A score value is read as hundredths of a world unit, so a value of 2500 spawns once a
		// segment's right edge passes x = 25.
		if (s.GetTopRightWorld ().x > upcomingEmployee.value / 100f)
		{
            SpawnEmployee (upcomingEmployee, s.transform.position);
		}
	}

	private void SpawnEmployee(IScore upcomingEmployee, Vector3 pos)
	{
		TextMesh spawnedEmployee = Instantiate(EmployeeNamePrefab, pos, Quaternion.identity) as TextMesh;
		spawnedEmployee.text = upcomingEmployee.userID;

		MoveToNextEmployee ();
	}
}
