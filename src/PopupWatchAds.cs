/*
 * Popup asking whether to watch an ad for an extra life; Yes and No log an analytics event, answer
 * through the callback and close.
 */
using Firebase.Analytics;
using System;
using UnityEngine.UI;

public class PopupWatchAds : Popup.PopupMain
{
    /// <summary>
    /// Must be set before Yes or No is clicked, since those calls invoke it without a null check.
    /// </summary>
    public Action<bool> callbackWithResponse;
    public Button btnYes, BtnNo;

    public override void Init()
    {
        base.Init();
        btnYes.onClick.AddListener(OnClickYes);
        BtnNo.onClick.AddListener(OnClickNo);
    }

    void OnClickYes()
    {
        if (IsAllowInteract)
        {
            FirebaseAnalytics.LogEvent("ads", "extra_life", "accepted");
            callbackWithResponse(true);
            CloseThePop();
        }
    }

    /// <summary>
    /// The close button answers false as well.
    /// </summary>
    protected override void OnCloseButtonClickListener()
    {
        base.OnCloseButtonClickListener();

        if (callbackWithResponse != null)
            callbackWithResponse(false);
    }

    void OnClickNo()
    {
        if (IsAllowInteract)
        {
            FirebaseAnalytics.LogEvent("ads", "extra_life", "rejected");
            callbackWithResponse(false);
            CloseThePop();
        }
    }

    public void SetCallbackWithResponse(Action<bool> callback)
    {
        callbackWithResponse = callback;
    }
}
