/*
 * Keeps per-achievement step counts, persisted as JSON, and reports progress to the native game
 * services. Defaults come from the achievement metadata in the plugin settings, one model per
 * entry. Load replaces the list from storage, rebuilds the id lookup used by TrackAchievement, and
 * rewrites the save when its stored version differs from LatestVersionCode. TrackAchievement
 * therefore needs Load to have run first.
 */
using GSave;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;
public class GameSaveAchievementInfo : GameSaveBase
{
    public List<AchievementModel> GameAchievements;
    /// <summary>
    /// Built only in Load from GameAchievements; a duplicate AchievementId in the saved list makes
    /// Add throw.
    /// </summary>
    Dictionary<string, AchievementModel> AchievementDict;

    public override string GetPrefsSavedKey()
    {
        return KeyConfig.GAME_SAVE_ACHIEVEMENT_INFO;
    }

    public override int LatestVersionCode()
    {
        return 1;
    }

    public override void InitDefault()
    {
        GameAchievements = new List<AchievementModel>();

        // A null metadata collection leaves an empty list.
        AchievementMetadata[] achievementMetadataArray = NPSettings.GameServicesSettings.AchievementMetadataCollection;
        if( achievementMetadataArray != null)
        {
            foreach (AchievementMetadata item in achievementMetadataArray)
            {
                AchievementModel achievementData = new AchievementModel(item.GlobalID);
                GameAchievements.Add(achievementData);
            }
        }
    }

    protected override void Load(int id, Action<int> OnLoadCompleteListener)
    {
        string data = GetPrefsSavedData();
        GameSaveAchievementInfo temp = JsonMapper.ToObject<GameSaveAchievementInfo>(data);

        versionCode = temp.versionCode;
        GameAchievements = temp.GameAchievements;

        AchievementDict = new Dictionary<string, AchievementModel>();
        foreach (var item in GameAchievements)
        {
            AchievementDict.Add(item.AchievementId, item);
        }

        // Any version mismatch, older or newer, triggers a rewrite stamped with the latest
        // version.
        bool overrideTolatestVersionCode = temp.versionCode != LatestVersionCode();

        //V1
        if (temp.versionCode < 1 && LatestVersionCode() >= 1)
        {
            overrideTolatestVersionCode = true;
        }

        DebugLogLoad();

        if (overrideTolatestVersionCode)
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

    /// <summary>
    /// An unknown id changes nothing and reports nothing, but the file is still saved.
    /// </summary>
    public void TrackAchievement(string achievementId, int step)
    {
        AchievementModel temp = null;
        AchievementDict.TryGetValue(achievementId, out temp);
        if(temp != null)
        {
            temp.Step = step;
            CheckIsAchievementComplete(achievementId, step);
        }
        Save();
    }

    void CheckIsAchievementComplete(string achievementId, int step)
    {
        int numOfSteps = NPBinding.GameServices.GetNoOfStepsForCompletingAchievement( achievementId );
        // Example: step 123 of 1000 gives 12.3. With zero steps the double division yields
        // infinity, or NaN when step is also zero.
        double percent = (double)step / numOfSteps * 100;

        // Only logs the outcome; the locally saved step is kept either way.
        NPBinding.GameServices.ReportProgressWithGlobalID(achievementId, percent, (bool _status, string _error) => {
            if (_status)
            {
                Debug.LogWarning("Report progressive achievement successful");
            }
            else
            {
                Debug.LogError("Report progressive achievement failed");
            }
        });
    }
}
