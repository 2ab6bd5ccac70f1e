/*
 * Keeps four markers ahead of the player, one Interval apart, and counts quarters and years as the
 * player passes them; the fourth marker is yearly. Each marker follows the player's height.
 * Passing one shakes the camera, flashes the screen and sends the HUD a reward equal to the
 * player's bonus price. The marker is tinted by that reward and moved to the end of the list. When
 * its fade finishes, it moves one Interval past the second-last marker. OnPreStart must be called
 * before Update does anything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Milestone : MonoBehaviour
{
    public MilestoneType MyMilestoneType;

    public enum MilestoneType
    {
        Quaterly,
        Yearly
    }

    public float LeftScreenLimit;
    private Transform pTransform;
    private LineRenderer lr;
    public Color originalColor;

    void Start()
    {
        pTransform = Player._instance.transform;
        lr = GetComponentInChildren<LineRenderer>();
        lr.startColor = originalColor;
        lr.endColor = originalColor;
    }

    public void Fade()
    {
        // Shrinks the line width from 1 to 0 over 0.5 s through Fading, then calls TeleportToBack.
        LeanTween.value(gameObject, 1, 0, 0.5f).setEase(LeanTweenType.easeOutQuad).setOnUpdate(Fading).setOnComplete(TeleportToBack);
    }

    public void Fading(float value)
    {
        lr.startWidth = value;
        lr.endWidth = value;
    }

    void TeleportToBack()
    {
        lr.startColor = originalColor;
        lr.endColor = originalColor;
        lr.startWidth = 0.5f;
        lr.endWidth = 0.5f;
        // The passed marker is already at the list's end, so the second-last entry is the marker
        // that was furthest ahead. With Interval 10 and that marker at x 140, this one moves to
        // 150.
        transform.position = (MilestoneController._instance.GetSecondLastMilestone().transform.position + new Vector3(MilestoneController._instance.Interval, 0, 0));
    }

    public void ColorTo(Color color)
    {
        lr.startColor = color;
        lr.endColor = color;
    }

    void Update()
    {
        Vector3 a = Camera.main.WorldToScreenPoint(transform.position);

        if (a.x < LeftScreenLimit)
        {
        }

        if (pTransform != null)
        {
            // The marker tracks the player's height only; z is forced to 0.
            transform.position = new Vector3(transform.position.x, pTransform.position.y, 0);
        }
    }

    void OnDrawGizmos()
    {
    }
}

public class MilestoneController : MonoBehaviour
{
    public static MilestoneController _instance;
    public GameObject PrefabMilestone;
    public List<Milestone> Milestones = new List<Milestone>();
    Milestone nextMilestone;
    public float Interval;
    int quartersPassed = 0;
    int yearsPassed = 0;
    bool milestonesGenerated = false;

    /// <summary>
    /// Returns years travelled as a fraction, since four intervals make a year. With Interval 25
    /// and 150 units travelled, the result is 1.5.
    /// </summary>
    public float GetTotalDistance()
    {
        float dif = (Player._instance.transform.position.x - startPosX);
        float distanceQuarter = Interval;

        float totalQuartersPassed = dif / (distanceQuarter * 4);
        return totalQuartersPassed;
    }

    public int QuartersPassed
    {
        get { return quartersPassed; }
    }

    public int YearsPassed
    {
        get { return yearsPassed; }
    }

    void Awake()
    {
        _instance = this;
        // Requires a scene object with this exact name that carries a Text component.
        NextMilestone = GameObject.Find("NEXT MILESTONE").GetComponent<Text>();
    }

    float startPosX;
    public void OnPreStart()
    {
        startPosX = Player._instance.transform.position.x;
        GenerateMilestones();
    }

    void GenerateMilestones()
    {
        for (int i = 0; i < 4; i++)
        {
            //4 Quarters
            var x = GameObject.Instantiate(PrefabMilestone, Player._instance.transform.position + (i + 1) * new Vector3(Interval, 0, 0), Quaternion.identity) as GameObject;

            Milestones.Add(x.GetComponent<Milestone>());
            if (i == 3)
            {
                // The marker type travels with the object when it is recycled, so every fourth
                // marker passed adds a year.
                x.GetComponentInChildren<Milestone>().MyMilestoneType = Milestone.MilestoneType.Yearly; 
            }
        }

        nextMilestone = Milestones[0];
        milestonesGenerated = true;
    }

    public Text NextMilestone;

    void Update()
    {
        if (milestonesGenerated == false)
        {
            return;
        }

        // At most one marker is counted per frame.
        if (Player._instance.transform.position.x > nextMilestone.transform.position.x)
        {
            quartersPassed++;
            if (nextMilestone.MyMilestoneType == Milestone.MilestoneType.Yearly)
            {
                yearsPassed++;
            }

            StartCoroutine(Camera.main.transform.LinearShake(0.2f, 0.2f, ShakeExtensions.Axis.XY));
            Fader._instance.Flash();
            nextMilestone.Fade();

            // The cast truncates toward zero, so a bonus price of 0.7 gives a reward of 0 and a
            // red tint.
            int reward = (int)Player._instance.GetBonusPrice();

            HUDScript._instance.MilestoneReached(reward, quartersPassed);

            if (reward > 0)
            {
                nextMilestone.ColorTo(new Color(0.2f, 0.8f, 0.2f, 0.5f));
            }
            else
            {
                nextMilestone.ColorTo(new Color(0.8f, 0.2f, 0.2f, 0.5f));
            }

            // Moves the passed marker to the back of the list, so index 0 becomes the next marker
            // ahead.
            MoveToEnd(0);

            nextMilestone = Milestones[0];
        }

        // Shows the distance to the next marker, rounded to whole units.
        NextMilestone.text = (nextMilestone.transform.position.x - Player._instance.transform.position.x).ToString("F0") + "<color=#3333DD>m</color>";
    }

    IEnumerator ICosmeticDelay()
    {
        StartCoroutine(Camera.main.transform.LinearShake(0.19f, 0.15f, ShakeExtensions.Axis.XY));
        Fader._instance.Flash();

        float oTimescale = Time.timeScale;

        Time.timeScale = 0;

        float endTime = Time.unscaledTime + 0.2f;

        while (Time.unscaledTime < endTime)
        {
            yield return new WaitForEndOfFrame();
        }

        Time.timeScale = oTimescale;
    }

    void MoveToEnd(int index)
    {
        Milestone m = Milestones[index];

        Milestones.RemoveAt(index);
        Milestones.Add(m);
    }

    public Milestone GetSecondLastMilestone()
    {
        // Needs at least two markers in the list.
        return Milestones[Milestones.Count - 2];
    }
}
