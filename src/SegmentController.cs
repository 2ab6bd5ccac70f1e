/*
 * Owns the terrain as a fixed ring of Segment instances that GenerateFirst creates in Start, laid
 * out SegmentWidth apart from StartPoint with flat polygons. Each frame it asks only the leftmost
 * segment to check whether it has left the screen; a segment that has resets itself to the right,
 * then calls SetLastSegment and GetNewLeftmost, so list order keeps matching left-to-right order.
 * It also supplies the materials, height mode, offsets and smoothed gradient noise that segments
 * read, toggles the up and down particle indicators, and eases an end marker toward the rightmost
 * top-right corner.
 */
using UnityEngine;
using System.Collections.Generic;

public class SegmentController : MonoBehaviour
{
    public int StartSegments;
    public Vector3 StartPoint;
    public float SegmentWidth;
    public float SegmentHeightLower;
    public float SegmentHeightUpper;
    public GameObject PrefabSegment;
    public GameObject TerrainParent;

    [Header("EndIndicator")]
    public GameObject EndPointPs;
    Vector3 DesiredIndicatorPosition;

    public static SegmentController _instance;

    List<Segment> segments = new List<Segment>();
    Segment leftMostSegment;
    int leftmostIndex;
    Segment rightMostSegment;

    public List<Segment> Segments { get { return segments; } }

    public Material MatIncrement;
    public Material MatDecrement;
    public Material MatStagnant;
    public Material MatPit;
    public enum HeightMode { None, RNG, Specify, Wave, Difficulty }
    public HeightMode MyHeightMode = HeightMode.None;
    public int SpecifiedOffset = 0;

    public Vector2 GradientNoise;

    public ParticleSystem UpPS;
    public ParticleSystem DownPS;

    void Awake()
    {
        _instance = this;
    }

    public void IndicatorChange(float difficultyGradient)
    {
        // Thresholds of ±0.01 treat small gradients as flat and hide both indicators.
        if(difficultyGradient > 0.01f)
        {
            UpPS.gameObject.SetActive(true);
            DownPS.gameObject.SetActive(false);
        }
        else if(difficultyGradient < -0.01f)
        {
            UpPS.gameObject.SetActive(false);
            DownPS.gameObject.SetActive(true);
        }
        else
        {
            UpPS.gameObject.SetActive(false);
            DownPS.gameObject.SetActive(false);
        }
    }

    public void OnPreStart()
    {
        MyHeightMode = HeightMode.Difficulty;
    }

    void Start ()
    {
        GenerateFirst();
    }
	
	void Update ()
    {
        // check dist/screen point of first segment
        // when leftmost is offscreen
        // Reset to right
        leftMostSegment.CheckOutOfBounds();
        // Moves a quarter of the remaining distance each frame toward the marker target.
        EndPointPs.transform.position = Vector3.Lerp(EndPointPs.transform.position, DesiredIndicatorPosition, 0.25f);
	}

    public void GetNewLeftmost()
    {
        // Wraps to 0 after the last index, so with 5 segments the order runs 0 to 4 and back to 0.
        leftmostIndex++;
        if(leftmostIndex >= segments.Count)
        {
            leftmostIndex = 0;
        }

        leftMostSegment = segments[leftmostIndex];
    }

    public void GenerateFirst()
    {
        // StartSegments must be at least 1, or segments[0] below throws.
        for (int i = 0; i < StartSegments; i++)
        {
            GameObject _seg = Instantiate(PrefabSegment, 
                StartPoint + new Vector3(i * SegmentWidth, 0f, 0f), Quaternion.identity);

            // initial populate
            segments.Add(_seg.GetComponent<Segment>());
            _seg.GetComponent<Segment>().BuildPoly(
                SegmentHeightLower, SegmentHeightUpper,
                SegmentWidth);
            _seg.transform.SetParent(TerrainParent.transform, true);
        }

        leftmostIndex = 0;
        leftMostSegment = segments[0];
        rightMostSegment = segments[segments.Count - 1];
    }

    public Segment GetLastSegmentOnRight()
    {
        return rightMostSegment;
    }

    public void SetLastSegment(Segment segment)
    {
        rightMostSegment = segment;
        OtherEmployees._instance.SpawnCheckOnSegment(segment);
        // Targets the new rightmost top-right corner, shifted by -1 on z.
        DesiredIndicatorPosition = (Vector3)rightMostSegment.GetTopRightWorld() - Vector3.forward;
    }

    float lastNoise = 0f;
    public float GetGradientNoise()
    {
        // With lastNoise 0 and two samples of 0.5, the calls return 0.05 then 0.095.
        float NoiseSample = Random.Range(GradientNoise.x, GradientNoise.y);

        // Moves only 10% of the way from the last result to the new sample.
        NoiseSample = Mathf.Lerp(lastNoise, NoiseSample, 0.1f);
        lastNoise = NoiseSample;
        return NoiseSample;
    }
}
