/*
 * Tweens the value of the UIScrollBar on its object from where it is to the given value.
 */
using UnityEngine;

[RequireComponent(typeof(UIScrollBar))]
public class TweenScrollValue : UITweener
{
    public float from;
    public float to;

    protected override void Sample(float factor)
    {
        GetComponent<UIScrollBar>().scrollValue = from + (to - from) * factor;
    }

    public static TweenScrollValue Begin(GameObject go, float duration, float value)
    {
        TweenScrollValue tween = UITweener.Begin<TweenScrollValue>(go, duration);
        tween.from = go.GetComponent<UIScrollBar>().scrollValue;
        tween.to = value;
        return tween;
    }
}
