using System.Collections;
using UnityEngine;

/// <summary>
/// Bar animated from one value to another; the whole part of a value counts levels passed, the fraction
/// is the fill (0.8 -> 1.15 fills to the end, then from empty to 0.15).
/// </summary>
public class SKActionBar : MonoBehaviour
{
    public UISprite bar;
    public float value;

    public void Play(float startValue, float endValue, float time, CommCallback finished)
    {
        StartCoroutine(Run(startValue, endValue, time, finished));
    }

    IEnumerator Run(float startValue, float endValue, float time, CommCallback finished)
    {
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            SetValue(startValue + (endValue - startValue) * t / time);
            yield return null;
        }
        SetValue(endValue);
        if (finished != null)
        {
            finished();
        }
    }

    void SetValue(float v)
    {
        value = v;
        bar.fillAmount = v - (int)v;
    }
}
