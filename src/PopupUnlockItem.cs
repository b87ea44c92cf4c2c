/*
 * Popup that plays an unboxing animation before revealing an item sprite. Init records the box lid
 * pose and light mask size once; ReadyThePop restores them and hides the item so each show starts
 * from the same state. Show runs OpenBox, a coroutine that chains shake, scale, lid, light and
 * reveal steps with DOTween and fixed waits.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using System.Collections;
using Unity.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PopupUnlockItem : Popup.PopupMain
{
    public Image imageUnlockItem;
    public GameObject objectBoxBottom, objectBoxTop, objectLight, objectBox;
    public RectTransform objectLightMask;
    public ParticleSystem objectFireworkPfx;

    /// <summary>
    /// Captured in Init, reused by ReadyThePop to undo the previous opening.
    /// </summary>
    Vector3 boxTopAngle;
    Vector2 boxLightSizeDelta;
    Vector3 boxTopLocalPos;

    public override void Init()
    {
        base.Init();
        boxTopAngle = objectBoxTop.transform.localEulerAngles;
        boxTopLocalPos = objectBoxTop.transform.localPosition;
        boxLightSizeDelta = objectLightMask.sizeDelta;
    }

    public override void ReadyThePop()
    {
        base.ReadyThePop();
        objectBoxTop.transform.localEulerAngles = boxTopAngle;
        objectBoxTop.transform.localPosition = boxTopLocalPos;
        objectBox.transform.localScale = Vector3.one * .8f;
        objectLightMask.sizeDelta = boxLightSizeDelta;
        // Multiplying by 0 gives fully transparent black, which ShowMain fades up to white.
        imageUnlockItem.color = Color.white * 0;
        imageUnlockItem.transform.localScale = Vector3.zero;
    }

    public void SetItemImage(Sprite sprite)
    {
        imageUnlockItem.sprite = sprite;
    }

    /// <summary>
    /// Call after ReadyThePop, or tweens start from the last opened pose.
    /// </summary>
    public void Show()
    {
        StartCoroutine(OpenBox());
    }

    /// <summary>
    /// Timeline in seconds: shake 0 to 0.6, scale 0.4 to 0.8 overlapping the shake's end, lid 0.8
    /// to 1.0, light from 0.9, item from 1.1.
    /// </summary>
    IEnumerator OpenBox()
    {
        ShakeBox();
        yield return new WaitForSeconds(.4f);

        //Scale Box
        DOTween.To(() =>
        {
            return objectBox.transform.localScale;
        }, x =>
        {
            objectBox.transform.localScale = x;
        }, new Vector3(1, 1, 1), 0.4f).SetEase(Ease.InOutBack);
        yield return new WaitForSeconds(.4f);

        OpenBoxTop();
        yield return new WaitForSeconds(.1f);

        ShowBoxLight();
        yield return new WaitForSeconds(.2f);

        ShowMain();
    }

    void ShakeBox()
    {
        MasterAudio.PlaySound("shake-box");
        // Strength 4 on x and z tilts the box without spinning it about y; vibrato 50, randomness
        // 180, no fade-out.
        DOTween.Shake(() =>
        {
            return objectBox.transform.localEulerAngles;
        }, x =>
        {
            objectBox.transform.localEulerAngles = x;
        }, 0.6f, new Vector3(4, 0, 4), 50, 180, false);
    }

    void OpenBoxTop()
    {
        // Lid slides to a fixed offset and tilts to -56 degrees on z, both over 0.2 seconds.
        DOTween.To(() =>
        {
            return objectBoxTop.transform.localPosition;
        }, x =>
        {
            objectBoxTop.transform.localPosition = x;
        }, new Vector3(54, -17f, 0), 0.2f).SetEase(Ease.InOutQuad);

        DOTween.To(() =>
        {
            return objectBoxTop.transform.localEulerAngles;
        }, x =>
        {
            objectBoxTop.transform.localEulerAngles = x;
        }, new Vector3(0, 0, -56), 0.2f).SetEase(Ease.InOutQuad);
    }

    void ShowBoxLight()
    {
        MasterAudio.PlaySound("open-box");
        DOTween.To(() =>
        {
            return objectLightMask.sizeDelta;
        }, x =>
        {
            objectLightMask.sizeDelta = x;
        }, new Vector2(200, 200), .5f);

        objectFireworkPfx.Play();
    }

    void ShowMain()
    {
        DOTween.To(() =>
        {
            return imageUnlockItem.color;
        }, x =>
        {
            imageUnlockItem.color = x;
        }, Color.white, .3f);

        // From() runs the tween from this point up to the current position, so the item rises 60
        // units and ends where it started, with no drift across repeated shows.
        Vector3 imageUnlockItemFrom = imageUnlockItem.transform.localPosition - new Vector3(0, 60, 0);
        DOTween.To(() =>
        {
            return imageUnlockItem.transform.localPosition;
        }, x =>
        {
            imageUnlockItem.transform.localPosition = x;
        }, imageUnlockItemFrom, .3f)
        .From();

        DOTween.To(() =>
        {
            return imageUnlockItem.transform.localScale;
        }, x =>
        {
            imageUnlockItem.transform.localScale = x;
        }, Vector3.one, .3f).SetEase(Ease.OutBack);
    }
}
