/*
 * Tweens a UI graphic's colour to FinalColor over Duration seconds, after Delay, with EaseType,
 * starting as soon as the component wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeInUI : MonoBehaviour
{
    public MaskableGraphic mc;
    public LeanTweenType EaseType;
    public float Delay;
    public float Duration;
    public Color FinalColor;
    void Start()
    {

    }

    void Awake()
    {
        if (mc == null)
        {
            mc = GetComponent<MaskableGraphic>();
        }

        // Image and Text need different LeanTween calls; any other MaskableGraphic type gets no
        // tween.
        if (mc is Image)
        {
            LeanTween.color(mc.rectTransform, FinalColor, Duration).setDelay(Delay).setEase(EaseType);
        }
        else if (mc is Text)
        {
            LeanTween.textColor(mc.rectTransform, FinalColor, Duration).setDelay(Delay).setEase(EaseType);
        }
    }
}
