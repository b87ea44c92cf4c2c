/*
 * Picks a random duration and scale factor once at start, then loops an eased yoyo tween between
 * the current local scale and baseScale times that factor for as long as the object exists.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

public class RandomScale : MonoBehaviour
{
    public Vector3 baseScale;
    public Vector2 durationMinMax;
    public Vector2 scaleMinMax;

    private float duration;
    private float scale;

    // Use this for initialization
    void Start()
    {
        duration = UnityEngine.Random.Range(durationMinMax.x, durationMinMax.y);
        scale = UnityEngine.Random.Range(scaleMinMax.x, scaleMinMax.y);

        var end = baseScale * scale;
        // A loop count of -1 repeats the tween forever, and the yoyo mode plays each loop back in
        // reverse.
        DOTween.To(() => transform.localScale, x => transform.localScale = x, end, duration).SetLoops(-1, LoopType.Yoyo)
        .SetEase(Ease.InOutSine);
    }
}
