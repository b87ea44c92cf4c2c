/*
 * Persists app version fields and the music and sound toggles under its own key. Load copies the
 * stored values, rewrites the file when its version code is not 2, and publishes the stored
 * version name to StaticManager before reporting completion.
 */
using GSave;
using LitJson;
using System;
using UnityEngine;
public class GameSaveAppInfo : GameSaveBase
{
    public int VERSION_CODE;
    public string VERSION_NAME = string.Empty;
    public bool MUSIC = true;
    public bool SOUND = true;

    public override string GetPrefsSavedKey()
    {
        return KeyConfig.GAME_SAVE_APP_INFO_KEY;
    }

    public override int LatestVersionCode()
    {
        return 2;
    }
    
    /// <summary>
    /// Only runs when no save exists, so later loads keep the version values first stored rather
    /// than the current GameConfig ones.
    /// </summary>
    public override void InitDefault()
    {
        VERSION_CODE = GameConfig.APP_VERSION_CODE;
        VERSION_NAME = GameConfig.APP_VERSION_NAME;
    }

    protected override void Load(int id, Action<int> OnLoadCompleteListener)
    {
        string data = GetPrefsSavedData();
        GameSaveAppInfo temp = JsonMapper.ToObject<GameSaveAppInfo>(data);

        versionCode = temp.versionCode;
        VERSION_CODE = temp.VERSION_CODE;
        VERSION_NAME = temp.VERSION_NAME;
        MUSIC = temp.MUSIC;
        SOUND = temp.SOUND;

        bool overrideTolatestVersionCode = temp.versionCode != LatestVersionCode();

        //V2
        if (temp.versionCode < 2 && LatestVersionCode() >= 2)
        {
            overrideTolatestVersionCode = true;
        }

        if (overrideTolatestVersionCode)
        {
            Debug.LogError("File updated : " + GetType().Name);
            OverrideToLatestVersionCode();
            Save();
        }

        // Read from the loaded copy, after any rewrite.
        StaticManager.Instance.versionName = temp.VERSION_NAME;

        DebugLogLoad();

        base.Load(id, OnLoadCompleteListener);
    }

    public override void Save()
    {
        string json = JsonMapper.ToJson(this);
        SetPrefsSavedData(json);
        DebugLogSave();
    }

    /// <summary>
    /// Both flags are written together and saved at once.
    /// </summary>
    public void SaveMusicSoundSettings(bool music, bool sound)
    {
        MUSIC = music;
        SOUND = sound;
        Save();
    }

}
