/*
 * Holds the coin balance and a running total of coins earned, saved as JSON. Load migrates older
 * saves: below version 3 the total is reset to 0, and any mismatch rewrites the file at version 3.
 * AddCoins feeds the total into the achievement tracker through GameSaveManager.
 */
using GSave;
using LitJson;
using System;
using UnityEngine;

public class GameSaveBankInfo : GameSaveBase
{
    public int Coins = 0;
    public int TotalAccumulatedCoins = 0; // use to track achievement

    public override string GetPrefsSavedKey()
    {
        return KeyConfig.GAME_SAVE_BANK_KEY;
    }

    public override int LatestVersionCode()
    {
        return 3;
    }

    public override void InitDefault()
    {
        // TotalAccumulatedCoins keeps its field default of 0.
        Coins = 0;
    }

    protected override void Load(int id, Action<int> OnLoadCompleteListener)
    {
        string data = GetPrefsSavedData();
        GameSaveBankInfo temp = JsonMapper.ToObject<GameSaveBankInfo>(data);

        Coins = temp.Coins;
        versionCode = temp.versionCode;
        TotalAccumulatedCoins = temp.TotalAccumulatedCoins;

        bool overrideTolatestVersionCode = temp.versionCode != LatestVersionCode();

        //V2
        if (temp.versionCode < 2 && LatestVersionCode() >= 2)
        {
            overrideTolatestVersionCode = true;
        }

        //V3
        if(temp.versionCode < 3 && LatestVersionCode() >= 3)
        {
            TotalAccumulatedCoins = 0;
            overrideTolatestVersionCode = true;
        }

        DebugLogLoad();

        if ( overrideTolatestVersionCode )
        {
            Debug.LogError("File updated : " + GetType().Name);
            OverrideToLatestVersionCode();
            Save();
        }

        base.Load(id, OnLoadCompleteListener);
    }

    public override void Save()
    {
        string json = JsonMapper.ToJson(this);
        SetPrefsSavedData(json);
        DebugLogSave();
    }

    public void AddCoins(int coins)
    {
        if (coins > 0)
        {
            TotalAccumulatedCoins += coins;
            // The step is the earned total divided by 10 and truncated, so 1234 coins gives step
            // 123. Zero or negative amounts skip this but still change Coins.
            GameSaveManager.Instance.GameAchievementInfo.TrackAchievement(GameConfig.I_AM_MULTI_THOUSANDAIRE, (int)(TotalAccumulatedCoins / 10f));
        }
        Coins += coins;
        Save();
    }

    public bool PurchaseItem(int cost)
    {
        // A balance equal to the cost succeeds and leaves 0.
        if (Coins < cost)
        {
            return false;
        }
        Coins -= cost;
        Save();
        return true;
    }
}
