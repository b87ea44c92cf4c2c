/*
 * While enabled, this loops a squash-and-stretch tween on the object's local scale, alternating
 * between two shapes derived from baseScale. Disabling it stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

public class IdleScale : MonoBehaviour
{
    public Vector3 baseScale;
    public float duration;
    public Vector2 scaleFactor;

    private void OnEnable()
    {
        StartCoroutine(Animation());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// With baseScale (1,1,1) and scaleFactor (1.1, 0.9), the first step tweens to (1.1, 0.9, 1)
    /// and the second to (0.9, 1.1, 1). Each wait uses real time for the tween's duration, and the
    /// routine then restarts itself while the component is still active.
    /// </summary>
    IEnumerator Animation()
    {
        Vector3 scaleToX = baseScale;
        scaleToX.x *= scaleFactor.x;
        scaleToX.y *= scaleFactor.y;

        // Go : 1 --> 2
        DOTween.To(() => transform.localScale, x => transform.localScale = x, scaleToX, duration);
        yield return new WaitForSecondsRealtime(duration);

        // Go : 2 --> 3
        Vector3 scaleToY = baseScale;
        // The factors are swapped here so the second shape mirrors the first. The z component is
        // never changed.
        scaleToY.x *= scaleFactor.y;
        scaleToY.y *= scaleFactor.x;
        DOTween.To(() => transform.localScale, x => transform.localScale = x, scaleToY, duration);
        yield return new WaitForSecondsRealtime(duration);

        if (isActiveAndEnabled)
            StartCoroutine(Animation());
        else 
            transform.localScale = baseScale;
    }
}
