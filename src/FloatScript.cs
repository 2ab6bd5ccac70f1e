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
        // Only y is used, as the local y that the tween moves.
        originalPos = (Vector2)gameObject.transform.localPosition;
        LeanTween.moveLocalY(gameObject, originalPos.y + offset, offsetTime).setEase(tweenStyle).setLoopType(LeanTweenType.pingPong).setLoopCount(-1);
	}
}
