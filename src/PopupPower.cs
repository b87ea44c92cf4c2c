/*
 * Lets the player pick up to two of five power-ups before a run and charges their summed coin cost
 * on start. Init binds each button to a PowerItem with its cost from the Powerup table and routes
 * clicks to selectedPower. ReadyThePop relies on those PowerItems: it takes the selection from
 * StaticManager and syncs the highlights. OnButtonStartClicked tries the purchase and reports the
 * outcome through the callback set by SetOnStartCallback, while Close reports a cancel with an
 * empty list.
 */
using Google2u;
using Popup;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupPower : PopupMain
{
    /// <summary>
    /// Receives true with the chosen power-ups when a run may start, and false with an empty list
    /// on cancel. Start and Close do nothing while it is null.
    /// </summary>
    public Action<bool, List<Powerup.rowIds>> onStartCallback;
    public Button btnPower1, btnPower2, btnPower3, btnPower4, btnPower5;

    PowerItem power1, power2, power3, power4, power5;

    List<Powerup.rowIds> selectedPowerup = new List<Powerup.rowIds>();

    public override void ReadyThePop()
    {
        base.ReadyThePop();

        // Takes the list from StaticManager each time the popup opens, instead of keeping the one
        // from the last visit.
        selectedPowerup = StaticManager.Instance.SELECTED_POWER_TYPES;
        power1.IsSelected = selectedPowerup.Contains(Powerup.rowIds.ID_EXTRA_LIFE) ? true : false;
        power2.IsSelected = selectedPowerup.Contains(Powerup.rowIds.ID_BULLET_SPEED) ? true : false;
        power3.IsSelected = selectedPowerup.Contains(Powerup.rowIds.ID_EXTRA_COIN) ? true : false;
        power4.IsSelected = selectedPowerup.Contains(Powerup.rowIds.ID_MOVE_SPEED) ? true : false;
        power5.IsSelected = selectedPowerup.Contains(Powerup.rowIds.ID_NUMBER_BULLET) ? true : false;
    }

    public override void Init()
    {
        base.Init();

        // Each button must carry a PowerItem. Cost and row id are read from the Powerup table
        // once, here.
        power1 = btnPower1.GetComponent<PowerItem>();
        power1.SetProps(Powerup.Instance.GetRow(Powerup.rowIds.ID_EXTRA_LIFE)._Cost, Powerup.rowIds.ID_EXTRA_LIFE);

        power2 = btnPower2.GetComponent<PowerItem>();
        power2.SetProps(Powerup.Instance.GetRow(Powerup.rowIds.ID_BULLET_SPEED)._Cost, Powerup.rowIds.ID_BULLET_SPEED);

        power3 = btnPower3.GetComponent<PowerItem>();
        power3.SetProps(Powerup.Instance.GetRow(Powerup.rowIds.ID_EXTRA_COIN)._Cost, Powerup.rowIds.ID_EXTRA_COIN);

        power4 = btnPower4.GetComponent<PowerItem>();
        power4.SetProps(Powerup.Instance.GetRow(Powerup.rowIds.ID_MOVE_SPEED)._Cost, Powerup.rowIds.ID_MOVE_SPEED);

        power5 = btnPower5.GetComponent<PowerItem>();
        power5.SetProps(Powerup.Instance.GetRow(Powerup.rowIds.ID_NUMBER_BULLET)._Cost, Powerup.rowIds.ID_NUMBER_BULLET);

        btnPower1.onClick.AddListener(() => { selectedPower(Powerup.rowIds.ID_EXTRA_LIFE); });
        btnPower2.onClick.AddListener(() => { selectedPower(Powerup.rowIds.ID_BULLET_SPEED); });
        btnPower3.onClick.AddListener(() => { selectedPower(Powerup.rowIds.ID_EXTRA_COIN); });
        btnPower4.onClick.AddListener(() => { selectedPower(Powerup.rowIds.ID_MOVE_SPEED); });
        btnPower5.onClick.AddListener(() => { selectedPower(Powerup.rowIds.ID_NUMBER_BULLET); });
    }

    public void selectedPower(Powerup.rowIds powerType)
    {
        // Clicking a chosen power removes it, and an unchosen one is added only while fewer than
        // two are chosen. With extra life and move speed chosen, clicking extra coin changes
        // nothing, while clicking extra life frees a slot.
        if (selectedPowerup.Contains(powerType))
        {
            selectedPowerup.Remove(powerType);
        }
        else
        {
            if (selectedPowerup.Count < 2)
                selectedPowerup.Add(powerType);
        }


        // All five highlights are then rebuilt from the list, so the items mirror it no matter
        // which button was pressed.
        if (selectedPowerup.Contains(Powerup.rowIds.ID_EXTRA_LIFE))
        {
            power1.IsSelected = true;
        }

        else
            power1.IsSelected = false;


        if (selectedPowerup.Contains(Powerup.rowIds.ID_BULLET_SPEED))
        {
            power2.IsSelected = true;
        }

        else
            power2.IsSelected = false;

        if (selectedPowerup.Contains(Powerup.rowIds.ID_EXTRA_COIN))
        {
            power3.IsSelected = true;
        }

        else
            power3.IsSelected = false;


        if (selectedPowerup.Contains(Powerup.rowIds.ID_MOVE_SPEED))
        {
            power4.IsSelected = true;
        }

        else
            power4.IsSelected = false;

        if (selectedPowerup.Contains(Powerup.rowIds.ID_NUMBER_BULLET))
        {
            power5.IsSelected = true;
        }

        else
            power5.IsSelected = false;
    }

    public void OnButtonStartClicked()
    {
        if (IsAllowInteract && onStartCallback != null)
        {
            // The selection is read from each item's IsSelected flag, which selectedPower keeps in
            // step with the list.
            var availablePower = new List<PowerItem>();

            if (power1.IsSelected)
                availablePower.Add(power1);

            if (power2.IsSelected)
                availablePower.Add(power2);

            if (power3.IsSelected)
                availablePower.Add(power3);

            if (power4.IsSelected)
                availablePower.Add(power4);

            if (power5.IsSelected)
                availablePower.Add(power5);

            var total_coin = 0;

            // Costs are summed, so 100 and 250 give 350. An analytics event is logged for each
            // chosen power before the purchase is tried.
            foreach (var p in availablePower)
            {
                total_coin += p.GetCost;
                Firebase.Analytics.FirebaseAnalytics.LogEvent("powerups", "type", p.GetRowId.ToString());
            }

            // If PurchaseItem accepts the total, the run starts and the popup closes. If it
            // refuses, the shop opens and this popup stays. With nothing chosen, the run starts at
            // no cost.
            if (availablePower.Count > 0 && GameSaveManager.Instance.BankInfo.PurchaseItem(total_coin))
            {
                onStartCallback(true, selectedPowerup);
                CloseThePop();
            }
            else if (availablePower.Count > 0)
            {
                PopupSystem.Instance.OpenPop(PopupType.SHOP, PopupInsertWindowStyle.DIRECT, PopupAnimWindowStyle.FROM_CENTER);
            }
            else
            {
                onStartCallback(true, selectedPowerup);
                CloseThePop();
            }
        }
    }

    public void Close()
    {
        if (onStartCallback != null)
        {
            // Clearing first means the callback always gets an empty list along with false.
            selectedPowerup.Clear();
            onStartCallback(false, selectedPowerup);
        }
    }

    public void SetOnStartCallback(Action<bool, List<Powerup.rowIds>> callback)
    {
        onStartCallback = callback;
    }
}
