/*
 * Controls one terrain segment: a four-corner PolygonCollider2D whose shape PolygonFill draws as a
 * mesh. Corners are kept in the order bottom-left, bottom-right, top-right, top-left, which the
 * corner getters and GetGradient rely on. When the segment's origin passes LeftResetLimit on
 * screen, ResetToRight moves it one SegmentWidth past the current rightmost segment, reshapes its
 * top edge to continue from that segment's top-right corner by an offset chosen through the
 * controller's height mode, and registers it as the new rightmost.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(PolygonFill))]
[RequireComponent(typeof(PolygonCollider2D))]
public class Segment : MonoBehaviour
{
    PolygonFill polyFill;
    PolygonCollider2D polyColl;

    public PolygonFill PolyFill { get { return polyFill; } }
    public PolygonCollider2D PolyColl { get { return polyColl; } }

    public float LeftResetLimit = -18f;
    public float LastWorldHeight = 0f;

    /// <summary>
    /// Shared by all segments and cached by the first Awake that finds it null.
    /// </summary>
    static Camera cam;

    void Awake()
    {
        polyFill = GetComponent<PolygonFill>();
        polyColl = GetComponent<PolygonCollider2D>();

        if(cam == null)
        {
            cam = Camera.main;
        }
    }

	void Start ()
    {
	
	}
	
	void Update ()
    {
	}

    public void CheckOutOfBounds()
    {
        // Compares the screen-pixel x of the segment's origin, its left edge; with the default -18
        // it must be 18 pixels past the left screen edge.
        if(cam.WorldToScreenPoint(transform.position).x < LeftResetLimit)
        {
            ResetToRight();
            SegmentController._instance.GetNewLeftmost();
        }
    }

    public void BuildPoly(float heightLower, float heightUpper, float width)
    {
        List<Vector2> points = new List<Vector2>
        {
            new Vector2(0f, heightLower),
            new Vector2(width + 0.01f, heightLower),
            new Vector2(width + 0.01f, heightUpper),
            new Vector2(0f, heightUpper)
        };

        polyColl.points = points.ToArray();
        polyFill.Draw();
    }
    
    public void SetNext(float NextOffset)
    {
        Segment rightMost = SegmentController._instance.GetLastSegmentOnRight();

        // The previous rightmost's top-right corner expressed in this segment's local space.
        Vector2 target = transform.InverseTransformPoint(rightMost.GetTopRightWorld());

        // Bottom corners stay; the top-left snaps to the target and the top-right keeps its x and
        // rises by NextOffset, so a target y of 2 and offset 0.5 give a top-right y of 2.5.
        Vector2 forceToRelative = new Vector2(polyColl.points[2].x, target.y + NextOffset);
        Vector2[] forceToRelativeSet = new Vector2[] 
        {
            polyColl.points[0], polyColl.points[1],
            forceToRelative, target
        };

        polyColl.points = forceToRelativeSet;
        polyFill.Draw();

        LastWorldHeight = forceToRelative.y;
    }

    public float GetGradient()
    {
        // Slope of the top edge from points[3] to points[2]; if both share an x, the float
        // division yields infinity or NaN.
        float rise = polyColl.points[2].y - polyColl.points[3].y;
        float run = polyColl.points[2].x - polyColl.points[3].x;
        return rise / run;
    }

    void DifficultySegmentGenerator()
    {
        // A pit is a flat, trigger-only segment pushed back to z 0.5 with the pit material.
        if (DifficultyController._instance.IsPit())
        {
            SetNext(0f);
            PolyFill.ForceMaterial(SegmentController._instance.MatPit);

            var _pos = transform.position;
            transform.position = new Vector3(_pos.x, _pos.y, 
                0.5f);
            polyColl.isTrigger = true;
            polyColl.gameObject.layer = 1;
        }
        else
        {
            var noise = DifficultyController._instance.GetGradientNonEvent();
            var difficultyGradient = DifficultyController._instance.GetGradient();
            var dGradeNoEvent = DifficultyController._instance.GetGradientNonEvent();

            // The same ±0.01 thresholds as SegmentController.IndicatorChange pick the rising,
            // falling or flat material.
            if (difficultyGradient > 0.01f)
            {
                PolyFill.ForceMaterial(SegmentController._instance.MatIncrement);
            }
            else if (difficultyGradient < -0.01f)
            {
                PolyFill.ForceMaterial(SegmentController._instance.MatDecrement);
            }
            else
            {
                PolyFill.ForceMaterial(SegmentController._instance.MatStagnant);
            }

            SegmentController._instance.IndicatorChange(difficultyGradient);

            var _pos = transform.position;
            transform.position = new Vector3(_pos.x, _pos.y, 
                -0.2f);

            // Gradient 0.3, smoothed noise 0.05 and non-event gradient 0.1 give a top-right corner
            // 0.45 above the top-left.
            SetNext(difficultyGradient +
                SegmentController._instance.GetGradientNoise() + dGradeNoEvent);
        }
    }

    void ResetToRight()
    {
        // Undoes the trigger and layer a pit may have set, so a recycled segment becomes solid
        // again.
        polyColl.isTrigger = false;
        polyColl.gameObject.layer = 8;

        // get lastest right on segs, set relative pos
        Segment lastestRight = SegmentController._instance.GetLastSegmentOnRight();
        // SetNext below still reads the old rightmost, since this segment is registered only at
        // the end.
        transform.position = lastestRight.transform.position
            + new Vector3(SegmentController._instance.SegmentWidth, 0f, 0f);

        // do relative pos
        switch (SegmentController._instance.MyHeightMode)
        {
            case SegmentController.HeightMode.None:
                SetNext(0f);
                break;
            case SegmentController.HeightMode.RNG:
                SetNext(Random.Range(-0.5f, 1f));
                break;
            case SegmentController.HeightMode.Specify:
                SetNext(SegmentController._instance.SpecifiedOffset);
                // Cleared so a specified offset applies to one segment only.
                SegmentController._instance.SpecifiedOffset = 0;
                break;
            case SegmentController.HeightMode.Difficulty:
                DifficultySegmentGenerator();
                break;
            // Wave leaves the polygon with its previous shape.
            case SegmentController.HeightMode.Wave:

                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }

        // set as lastest right
        SegmentController._instance.SetLastSegment(this);
    }

    #region Local Points
    public Vector2 GetTopLeft() { return polyColl.points[3]; }
    public Vector2 GetTopRight() { return polyColl.points[2]; }
    public Vector2 GetBottomLeft() { return polyColl.points[0]; }
    public Vector2 GetBottomRight() { return polyColl.points[1]; }
    #endregion
    #region In World Points
    public Vector2 GetTopLeftWorld() { return (Vector2)transform.position + polyColl.points[3]; }
    public Vector2 GetTopRightWorld() { return (Vector2)transform.position + polyColl.points[2]; }
    public Vector2 GetBottomLeftWorld() { return (Vector2)transform.position + polyColl.points[0]; }
    public Vector2 GetBottomRightWorld() { return (Vector2)transform.position + polyColl.points[1]; }
    #endregion

    void OnDrawGizmos()
    {
    }
}
