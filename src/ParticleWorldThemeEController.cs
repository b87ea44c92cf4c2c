/*
 * Plays two ember particle systems and tweens them 20 units apart, one up and one down, over one
 * second. After two seconds it stops them and snaps both back to their local origin.
 * StartAnimation is the entry point.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using Lean;

public class ParticleWorldThemeEController : MonoBehaviour
{
    public ParticleSystem emberTop;
    public ParticleSystem emberBottom;

    #region Animation

    /// <summary>
    /// Animation this instance.
    /// </summary>
    IEnumerator Animation()
    {
        emberTop.Play();
        emberBottom.Play();

        DOTween.To(() => emberTop.transform.localPosition, x => emberTop.transform.localPosition = x, Vector3.up * 20, 1f);
        DOTween.To(() => emberBottom.transform.localPosition, x => emberBottom.transform.localPosition = x, Vector3.down * 20, 1f);

        // This wait uses scaled time and outlasts the one-second tween, so the embers rest at
        // their offsets before stopping. Vector2.zero converts to a zero Vector3.
        yield return new WaitForSeconds(2f);
        emberTop.Stop();
        emberTop.transform.localPosition = Vector2.zero;
        emberBottom.Stop();
        emberBottom.transform.localPosition = Vector2.zero;
    }

    /// <summary>
    /// Starts the animation.
    /// </summary>
    public void StartAnimation()
    {
        StartCoroutine(Animation());
    }

    #endregion
}
