/*
 * Spawns obstacles, pickups and enemies during a run and sets the terrain slope they sit on. Once
 * the player has started, each frame computes a difficulty score and then runs timers for pits,
 * bull/bear drops, money, insurance, enemies and hill events. Most timers hold an absolute
 * Time.timeSinceLevelLoad value and fire when the clock passes it. Difficulty is the sum of years
 * passed, the player's bonus price and the values of timed DifficultyInfluencer entries. The same
 * list supplies slope values to GetGradient and GetGradientNonEvent and pit markers to IsPit.
 * Timers push one another back so drops do not land on top of pits or money.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(SegmentController))]
public class DifficultyController : MonoBehaviour
{

    private SegmentController segControl;
    /// <summary>
    /// Static handle other scripts use; set in Awake, so if several exist the last one to wake is
    /// kept.
    /// </summary>
    public static DifficultyController _instance;
    
  

    [Header("Difficulty Scaler")]
    public AnimationCurve MoneyChart = AnimationCurve.Linear(0,0,0,0);
    public AnimationCurve DifficultyChart = AnimationCurve.Linear(0, 0, 0, 0);
    public AnimationCurve HeightChart = AnimationCurve.Linear(0, 0, 0, 0);
    /// <summary>
    /// Copied into Time.timeScale once in Start, so later inspector changes have no effect on that
    /// run.
    /// </summary>
    [Range(0,8)]
    public float DevTimeScale = 1f;

    /// <summary>
    /// Filled once per started frame by GetDifficulty before any spawn step, so every step in that
    /// frame reads the same value.
    /// </summary>
    float difficulty;
    public float DifficultyOffset;
    /// <summary>
    /// Timed entries that add difficulty, slope or a pit flag. FlushInfluencers removes each one
    /// once HasEnded reports true.
    /// </summary>
    List<DifficultyInfluencer> activeInfluencers = new List<DifficultyInfluencer>();

    /// <summary>
    /// Multiplies MilestoneController.YearsPassed in GetDifficulty; HeightDifficultyModifier below
    /// multiplies the player's bonus price the same way.
    /// </summary>
    public float YearDifficultyModifer = 1f;
    public float HeightDifficultyModifier = 1f;
    [Header("Curve Gradient Modifiers")]
    public float GradientModifer = 1f;

    [Header("Developer")]
    public bool DebugMode = false;
    public bool overrideAuth = false;
    private float StartTime;

    [Header("Drops")]
    public GameObject Bear1;
    public GameObject Bear2;
    public GameObject Bear3;
    public GameObject Bull1;
    public GameObject Bull2;
    public GameObject Bull3;
    /// <summary>
    /// Holds a delay in seconds until OnPreStart turns it into an absolute level time; NextPitTime
    /// and NextMoneyTime work the same way.
    /// </summary>
    public float NextBBTime = 1.8f;
    /// <summary>
    /// Counts drops that were scheduled as quick follow-ups; once it reaches MaxBBinARow, the next
    /// due drop is skipped and a pause follows.
    /// </summary>
    int BBinARow = 0;
    public int MaxBBinARow = 4;
    
    [Header("Enemies")]
    public GameObject Bird;
    public float BirdminY;
    public float BirdmaxY;
    public GameObject Alien;
    /// <summary>
    /// Starts at 0, so the first enemy spawns on the first frame the player is in a height band.
    /// </summary>
    float NextEnemyTime;

    public float EnemyZ;
    
    [Header("Pits")]
    public float NextPitTime = 5f;
    public AnimationCurve PitFrequency = AnimationCurve.Linear(0,0,1,1);
    public Vector2 PitVariance = Vector2.zero;
    public Vector2 PitSize = Vector2.zero;
    public GameObject PitPrefab;

    [Header("Graph Event")]
    public float NextGraphEvent = 0f;
    public GameObject PrefabMoneyBig;
    public GameObject PrefabMoneyMed;
    public GameObject PrefabMoneySmall;
    public Vector2 MoneyGroundRandomOffset = Vector2.zero;

    [Header("Money")]
    public float NextMoneyTime = 1f;
    
    [Header("Insurance")]
    public GameObject prefabInsurance;
    /// <summary>
    /// Counts down by frame time in InsuranceUpdate instead of holding an absolute time like the
    /// other timers.
    /// </summary>
    public float nextInsurance = 10f;


    void OnGUI()
    {
        // Debug overlay, drawn only when DebugMode is on.
        if (DebugMode)
        {
            GUI.Label(new Rect(60, 0f, 150f, 30f), "Difficulty Rating : " + difficulty.ToString("F2"));
            GUI.Label(new Rect(60, 30f, 150f, 30f), "BBD : " + (NextBBTime - Time.time).ToString("F1"));
            GUI.Label(new Rect(60, 60f, 150f, 30f), "Next Pit: " + (NextPitTime - Time.time).ToString("F1"));
        }
    }

    void Awake()
    {
        _instance = this;

        segControl = GetComponent<SegmentController>();

    }

    void Start()
    {
        Time.timeScale = DevTimeScale;
    }

    // Update is called once per frame
    void Update()
    {

        // Nothing spawns and no timer is checked until the player has started.
        if (Player._instance.PlayerStarted == true)
        {
            difficulty = GetDifficulty();
            FlushInfluencers();
            // PitUpdate runs before BBUpdate so a new pit can push NextBBTime back before the drop
            // check in the same frame.
            PitUpdate();
            BBUpdate();
            MoneyUpdate();
            InsuranceUpdate();
            EnemyUpdate();
            HillUpdate();
        }
    }
    
    void BBUpdate()
    {
        if (Time.timeSinceLevelLoad > NextBBTime)
        {
            DropBullOrBear();
        }
    }

    void EnemyUpdate()
    {
        // The player's bonus price serves as the height that picks between birds, aliens or
        // nothing.
        float playerHeight = Player._instance.GetBonusPrice();

        if (Time.timeSinceLevelLoad > NextEnemyTime)
        {
            if (playerHeight >= BirdminY && playerHeight < BirdmaxY)
            {
                // The base gap shrinks as difficulty grows. Clamp works here only as a random
                // floor: at difficulty 0.3 the gap is 7.5 - 3 = 4.5, and at 0.5 it is 2.5, which
                // is raised to a random floor between 2 and 3.2.
                float origNextEnemyTime = 7.5f - difficulty * 10f;
                NextEnemyTime = Time.timeSinceLevelLoad + Mathf.Clamp(origNextEnemyTime, UnityEngine.Random.Range(2f, 3.2f), origNextEnemyTime);
                SoundManager.PlaySFX(SoundManager.Load("BirdSpawn"));
                DropBird();

                // Chance of a quick second bird; at difficulty 0.46 it is 0.04 + 0.02 = 6%, and it
                // replaces the gap set above with 0.45–0.75 s.
                if (UnityEngine.Random.value < 0.04f + difficulty / 23f)
                {
                    NextEnemyTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(0.45f, 0.75f);
                }
            }
            else if (playerHeight >= BirdmaxY)
            {
                float origNextEnemyTime = 7.5f - difficulty * 10f;
                NextEnemyTime = Time.timeSinceLevelLoad + Mathf.Clamp(origNextEnemyTime, UnityEngine.Random.Range(1.5f, 3f), origNextEnemyTime);
                SoundManager.PlaySFX(SoundManager.Load("AlienSpawn"));
                DropAlien();
                if (UnityEngine.Random.value < 0.03f + difficulty / 28f)
                {
                    NextEnemyTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(0.35f, 0.55f);
                }
            }
        }
    }



    public void OnPreStart()
    {
        // Adds the current level time to the inspector delays, so each call shifts them again;
        // StartTime uses Time.time instead.
        NextBBTime = Time.timeSinceLevelLoad + NextBBTime;
        NextPitTime = Time.timeSinceLevelLoad + NextPitTime;
        NextMoneyTime = Time.timeSinceLevelLoad + NextMoneyTime;
        StartTime = Time.time;
    }

    #region DropMethods
    void DropBear(int i)
    {
        // Drops appear at the x and z of the rightmost segment, half a unit above its
        // LastWorldHeight.
        Segment seg = SegmentController._instance.GetLastSegmentOnRight();
        Vector3 pos = new Vector3(seg.transform.position.x, seg.LastWorldHeight + 0.5f, seg.transform.position.z);

        // Any value other than 1 or 2 gives tier 3.
        if (i == 1)
        {
            GameObject.Instantiate(Bear1, pos, Quaternion.identity);
        }
        else if (i == 2)
        {
            GameObject.Instantiate(Bear2, pos, Quaternion.identity);
        }
        else
        {
            GameObject.Instantiate(Bear3, pos, Quaternion.identity);
        }
    }

    void DropBull(int i)
    {
        Segment seg = SegmentController._instance.GetLastSegmentOnRight();
        Vector3 pos = new Vector3(seg.transform.position.x, seg.LastWorldHeight + 0.5f, seg.transform.position.z);

        if (i == 1)
        {
            GameObject.Instantiate(Bull1, pos, Quaternion.identity);
        }
        else if (i == 2)
        {
            GameObject.Instantiate(Bull2, pos, Quaternion.identity);
        }
        else
        {
            GameObject.Instantiate(Bull3, pos, Quaternion.identity);
        }
    }

    /// <summary>
    /// The thresholds are cumulative and ascending, and rng lies in 0–1. A roll below bull3 gives
    /// Bull3, and so on, with anything at or above bear2 giving Bear3.
    /// </summary>
    void DropRNG(float rng, float bull3, float bull2, float bull1, float bear1, float bear2)
    {
        if (rng < bull3)
        {
            DropBull(3);
        }
        else if (rng < bull2)
        {
            DropBull(2);
        }
        else if (rng < bull1)
        {
            DropBull(1);
        }
        else if (rng < bear1)
        {
            DropBear(1);
        }
        else if (rng < bear2)
        {
            DropBear(2);
        }
        else
        {
            DropBear(3);
        }

    }

    void DropBird()
    {
        Segment seg = SegmentController._instance.GetLastSegmentOnRight();
        // Birds spawn 3.3–9.2 units past the rightmost segment, 1.25–2.7 above its height, at
        // depth EnemyZ.
        Vector3 pos = new Vector3(seg.transform.position.x + UnityEngine.Random.Range(3.3f, 9.2f), seg.LastWorldHeight + UnityEngine.Random.Range(1.25f, 2.7f), EnemyZ);
        GameObject.Instantiate(Bird, pos, Quaternion.identity);
    }

    void DropAlien()
    {
        Segment seg = SegmentController._instance.GetLastSegmentOnRight();
        Vector3 pos = new Vector3(seg.transform.position.x + UnityEngine.Random.Range(3.5f, 8f), seg.LastWorldHeight + UnityEngine.Random.Range(1.35f, 2.85f), EnemyZ);
        GameObject.Instantiate(Alien, pos, Quaternion.identity);
    }

    

    void DropBullOrBear()
    {
        // When the cap is reached, this due drop is skipped, the counter resets and the next check
        // waits 1.3–1.6 s.
        if (BBinARow >= MaxBBinARow)
        {
            BBinARow = 0;
            NextBBTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(1.3f, 1.6f);
            return;
        }


        float rng = UnityEngine.Random.value;
        
        // Higher difficulty moves weight from bulls to bears. Above 2 the odds are Bull3 2%, Bull2
        // 8%, Bull1 5%, Bear1 31%, Bear2 14%, Bear3 40%. Below -0.2 they are 12%, 10%, 23%, 15%,
        // 35%, 5%.
        if (difficulty > 2f)
        {
            DropRNG(rng, 0.02f, 0.1f, 0.15f, 0.46f, 0.6f);
        }
        else if (difficulty > 1f)
        {
            DropRNG(rng, 0.02f, 0.1f, 0.2f, 0.46f, 0.77f);
        }
        else if (difficulty > 0.5f)
        {
            DropRNG(rng, 0.02f, 0.12f, 0.2f, 0.5f, 0.8f);
        }
        else if (difficulty > 0.2f)
        {
            DropRNG(rng, 0.06f, 0.13f, 0.25f, 0.55f, 0.85f);
        }
        else if (difficulty > 0f)
        {
            DropRNG(rng, 0.08f, 0.16f, 0.3f, 0.5f, 0.88f);
        }
        else if (difficulty > -0.2f)
        {
            DropRNG(rng, 0.1f, 0.2f, 0.4f, 0.55f, 0.9f);
        }
        else
        {
            DropRNG(rng, 0.12f, 0.22f, 0.45f, 0.6f, 0.95f);
        }


        //RANDOM FASTER DEPENDING ON DIFFICULTY

        if (difficulty > 4)
        {
            NextBBTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(0.8f, 1.1f);
            if (UnityEngine.Random.value < 0.5f)
            {
                NextBBTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(0.2f, 0.3f);
                BBinARow++;
            }
            else
            {
                BBinARow = 0;
            }
        }
        else if (difficulty > 2.5f)
        {
            NextBBTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(0.9f, 1.3f);
            if (UnityEngine.Random.value < 0.4f)
            {
                NextBBTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(0.2f, 0.3f);
                BBinARow++;
            }
            else
            {
                BBinARow = 0;
            }
        }
        else if (difficulty > 1.5f)
        {
            NextBBTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(1f, 1.4f);
            if (UnityEngine.Random.value < 0.3f)
            {
                NextBBTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(0.2f, 0.3f);
                BBinARow++;
            }
            else
            {
                BBinARow = 0;
            }
        }
        else
        {
            NextBBTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(1.1f, 1.6f);
            if (UnityEngine.Random.value < 0.2f)
            {
                NextBBTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(0.2f, 0.3f);
                BBinARow++;
            }
            else
            {
                BBinARow = 0;
            }
        }

        // If a pit is due within 0.25 s, it is moved to 0.3 s from now so it does not coincide
        // with this drop.
        if ((NextPitTime - Time.timeSinceLevelLoad) < 0.25f)
        {
            NextPitTime = Time.timeSinceLevelLoad + 0.3f;
        }
    }
    #endregion

    #region Difficulty Influencers

    public float GetDifficulty()
    {
        float diffValue = 0;

        // Example: 2 years × 1 + bonus price 0.5 × 1 + one influencer worth 0.3 gives 2.8.
        diffValue += MilestoneController._instance.YearsPassed * YearDifficultyModifer;
        diffValue += Player._instance.GetBonusPrice() * HeightDifficultyModifier;

        foreach (DifficultyInfluencer x in activeInfluencers)
        {
            // HasEnded is false before StartTime, so entries that have not started yet already
            // count here; the gradient sums below behave the same way.
            if (!x.HasEnded())
            {
                diffValue += x.DiffValue;
            }
        }

        return diffValue;
    }

    public float GetGradient()
    {
        float gradValue = 0f;

        foreach (DifficultyInfluencer x in activeInfluencers)
        {
            if (!x.HasEnded())
            {
                gradValue += x.GradientValue;
            }
        }

        // Sums the gradient argument of AddNewInfluencer. GraphEvent leaves this at 0 and sets
        // only the non-event value read by GetGradientNonEvent.
        return gradValue * GradientModifer;
    }

    public float GetGradientNonEvent()
    {
        float gradValue = 0f;

        foreach (DifficultyInfluencer x in activeInfluencers)
        {
            if (!x.HasEnded())
            {
                gradValue += x.GradientValueNE;
            }
        }

        return gradValue * GradientModifer;
    }

    void FlushInfluencers()
    {
        for (int i = 0; i < activeInfluencers.Count; i++)
        {
            if (activeInfluencers[i].HasEnded())
            {
                activeInfluencers.RemoveAt(i);
                // Steps back after RemoveAt because the next entry has shifted into index i and
                // must be checked too.
                i--;
            }
        }
    }

    public void AddNewInfluencer(float duration, float diff, float gradient, float gradNE, float startOffset = 0)
    {
        DifficultyInfluencer diffInflu = new DifficultyInfluencer();
        diffInflu.Duration = duration;
        diffInflu.DiffValue = diff;
        diffInflu.GradientValueNE = gradNE;
        diffInflu.GradientValue = gradient;
        // startOffset delays the start. An entry counts as not ended before its start, but it
        // keeps its place in the list.
        diffInflu.StartTime = Time.timeSinceLevelLoad + startOffset;

        activeInfluencers.Add(diffInflu);
    }

    void AddPit(float duration, float startOffset = 0)
    {
        DifficultyInfluencer pit = new DifficultyInfluencer();
        pit.Duration = duration;
        // A pit entry adds no difficulty or slope; it only makes IsPit true while it remains in
        // the list.
        pit.IsPit = true;
        pit.StartTime = Time.timeSinceLevelLoad + startOffset;
        activeInfluencers.Add(pit);
    }

    public bool IsPit()
    {
        // True while any pit entry remains in the list, including ones not yet started or ended
        // ones Update has not flushed yet.
        bool b = activeInfluencers.Any(x => x.IsPit);
        
        if (b)
        {
            //FLUSH
            foreach (DifficultyInfluencer x in activeInfluencers)
            {
                if (x.HasEnded())
                {
                    // Only sets the flag; FlushInfluencers removes entries by calling HasEnded,
                    // not by reading this flag.
                    x.FlaggedForDelete = true;
                }
            }
        }
        
        return b;
    }
    #endregion

    public void PitUpdate()
    {
        if (Time.timeSinceLevelLoad > NextPitTime)
        {
            // The pit length in seconds is drawn from PitSize; it is also the influencer's
            // duration.
            float duration = UnityEngine.Random.Range(PitSize.x, PitSize.y);
            AddPit(duration, 0);

            // The gap is PitFrequency at the current difficulty plus a PitVariance draw. With the
            // default linear curve and difficulty 0.5, that is 0.5 s plus the variance.
            NextPitTime = Time.timeSinceLevelLoad + PitFrequency.Evaluate(difficulty) + UnityEngine.Random.Range(PitVariance.x, PitVariance.y);

            //Set a new timer behind.. So bears dont hit like 50ms after you land
            Segment seg = SegmentController._instance.GetLastSegmentOnRight();
            // The pit object is placed 2 units past the rightmost segment and 1.6 below its
            // height.
            Vector3 pos = new Vector3(seg.transform.position.x + 2, seg.LastWorldHeight - 1.6f, seg.transform.position.z);
            GameObject.Instantiate(PitPrefab, pos, Quaternion.identity);

            // A drop due within the pit length + 0.3 s is moved to pit length + 0.8 s. For a 1.2 s
            // pit, a drop due in 1 s (less than 1.5) moves to 2.0 s.
            if ((NextBBTime - Time.timeSinceLevelLoad) < (duration + 0.3f))
            {
                NextBBTime = Time.timeSinceLevelLoad + duration + 0.8f;
            }

        }
    }

    #region Graph Events
    void HillUpdate()
    {
        if(Time.timeSinceLevelLoad > NextGraphEvent)
        {
            GraphEvent();
        }
    }

    void GraphEvent()
    {
        // The next hill event comes 4–7 s later.
        NextGraphEvent = Time.timeSinceLevelLoad + UnityEngine.Random.Range(4f, 7f);

        // The integer overload excludes the upper bound, so each event adds 7 to 11 influencers.
        int noOfInfluencers = UnityEngine.Random.Range(7, 12);

        for (int i = 0; i < noOfInfluencers; i++)
        {
            float duration = UnityEngine.Random.Range(0.4f, 0.9f);
            // The slope size is 0.2–0.4, and a coin flip decides its sign.
            float grad = UnityEngine.Random.Range(0.2f, 0.4f) * (UnityEngine.Random.value < 0.5f ? 1 : -1);
            float offset = UnityEngine.Random.Range(0.2f, 1f);

            // Only the non-event gradient is set; each influencer starts after its own offset, so
            // they end at different times and spread over time as hills.
            AddNewInfluencer(duration, 0, 0, grad, offset);
        }
    }
    #endregion

    /// <summary>
    /// The thresholds are cumulative; a roll at or above lowChance spawns nothing. At playerY 0 the
    /// odds are big 3%, medium 7%, small 35% and none 55%.
    /// </summary>
    void MoneyRNG(float bigChance, float medChance, float lowChance)
    {

        float rng = UnityEngine.Random.Range(MoneyGroundRandomOffset.x, MoneyGroundRandomOffset.y);
        // Money appears at the top-right corner of the rightmost segment, raised by a random
        // MoneyGroundRandomOffset amount.
        Vector3 pos = (Vector3)SegmentController._instance.GetLastSegmentOnRight().GetTopRightWorld() + new Vector3(0, rng, 0);

        float m_rng = UnityEngine.Random.value;
        if (m_rng < bigChance)
        {
            GameObject.Instantiate(PrefabMoneyBig, pos, Quaternion.identity);
        }
        else if (m_rng < medChance)
        {
            GameObject.Instantiate(PrefabMoneyMed, pos, Quaternion.identity);
        }
        else if (m_rng < lowChance)
        {
            GameObject.Instantiate(PrefabMoneySmall, pos, Quaternion.identity);
        }
    }

    void MoneyUpdate()
    {
        if (Time.timeSinceLevelLoad > NextMoneyTime)
        {
            // A drop due within 0.2 s is moved to 0.3 s so it does not land on the money.
            if ((NextBBTime - Time.timeSinceLevelLoad) < 0.2f)
            {
                NextBBTime = Time.timeSinceLevelLoad + 0.3f;
            }

            float playerY = Player._instance.GetBonusPrice();
            if (playerY < -20)
            {
                MoneyRNG(0.07f, 0.3f, 0.45f);
            }
            else if (playerY < -15)
            {
                MoneyRNG(0.06f, 0.4f, 0.45f);
            }
            else if (playerY < -10)
            {
                MoneyRNG(0.03f, 0.35f, 0.45f);
            }
            else if (playerY < 20)
            {
                MoneyRNG(0.03f, 0.1f, 0.45f);
            }
            else if (playerY < 35)
            {
                MoneyRNG(0.04f, 0.18f, 0.36f);
            }
            else
            {
                MoneyRNG(0.09f, 0.24f, 0.3f);
            }
            // Rescheduled 0.5–1.1 s ahead even when the roll spawned nothing.
            NextMoneyTime = Time.timeSinceLevelLoad + UnityEngine.Random.Range(0.5f, 1.1f);
        }
    }

    void InsuranceUpdate()
    {
        // The countdown keeps running while the user is not signed in, so once sign-in holds or
        // overrideAuth is set, an overdue pickup spawns on the next frame.
        nextInsurance -= Time.deltaTime;

        if (overrideAuth || Social.localUser.authenticated == true)
        {
            if (nextInsurance <= 0f)
            {
                Segment seg = SegmentController._instance.GetLastSegmentOnRight();
                Vector3 pos = new Vector3(seg.transform.position.x, seg.LastWorldHeight + 0.5f, seg.transform.position.z);
                GameObject.Instantiate(prefabInsurance, pos, Quaternion.identity);

                GetInsuranceTimer();
            }
        }
    }

    public void GetInsuranceTimer()
    {
        // The raw delay of 3–6 s plus 0.5 s per quarter is held between a random floor of 9–11 s
        // and a random ceiling of 20–22 s. At 4 quarters, 4.5 + 2 = 6.5 is raised to the floor. At
        // 40 quarters, 4.5 + 20 = 24.5 is capped near 21.
        nextInsurance = Mathf.Clamp(UnityEngine.Random.Range(3f, 6f) + 0.5f * MilestoneController._instance.QuartersPassed, UnityEngine.Random.Range(9f, 11f), UnityEngine.Random.Range(20f, 22f));
    }
}

/// <summary>
/// Plain timed record. Its values count from StartTime until StartTime + Duration, measured in
/// level time.
/// </summary>
public class DifficultyInfluencer
{
    public float Duration;
    public float StartTime;
    public float DiffValue;
    public float GradientValue;
    public float GradientValueNE;
    public bool FlaggedForDelete = false;
    public bool IsPit = false;

    public bool HasEnded()
    {
        if (Time.timeSinceLevelLoad < StartTime)
        {
            return false;
        }

        // The end time counts as ended. With StartTime 10 and Duration 0.5, the entry has ended
        // from 10.5 on.
        if (Time.timeSinceLevelLoad >= Duration + StartTime)
        {
            return true;
        }

        return false;
    }

}
