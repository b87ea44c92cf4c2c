/*
 * Opens the shop popup directly, animating from the center, when GetMoreCoins is called.
 */
using Popup;
using UnityEngine;
using UnityEngine.UI;

public class PopupMoreCoins : PopupMain
{
    public Button btnMoreCoins;

    public void GetMoreCoins()
    {
        PopupSystem.Instance.OpenPop(PopupType.SHOP, PopupInsertWindowStyle.DIRECT, PopupAnimWindowStyle.FROM_CENTER);
    }
}
