using UnityEngine;

public class FloatScript : MonoBehaviour
{
    Vector2 originalPos;

    public float offset;
    public float offsetTime;
    public LeanTweenType tweenStyle;

	// Use this for initialization
	void Start()
    {
        // Only y is used: the tween targets a local y, while this start value is read from the
        // world position.
        originalPos = (Vector2)gameObject.transform.position;
        LeanTween.moveLocalY(gameObject, originalPos.y + offset, offsetTime).setEase(tweenStyle).setLoopType(LeanTweenType.pingPong).setLoopCount(-1);
	}
}
