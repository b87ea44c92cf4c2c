/*
 * Stores the locked state of each theme avatar, persisted as JSON under its own key. Defaults are
 * built from the ThemeAvatar table rows, taking each row's _Locked value; after that the saved
 * list is the only source, since InitDefault runs only when no save exists. Lookups and purchases
 * scan the list for a matching row id, and a purchase unlocks the entry and saves immediately.
 * Load copies the stored list and version without comparing them to LatestVersionCode.
 */
using GSave;
using LitJson;
using System;
using System.Collections.Generic;
using Google2u;
using UnityEngine;

public class GameSaveThemeAvatarInfo : GameSaveBase
{
    /// <summary>
    /// Order follows InitDefault; lookups return the first entry whose RowId matches.
    /// </summary>
    public List<ThemeAvatarModel> ThemeAvatars;

    public override string GetPrefsSavedKey()
    {
        return KeyConfig.GAME_SAVE_THEME_AVATAR_INFO_KEY;
    }

    public override int LatestVersionCode()
    {
        return 1;
    }

    public override void InitDefault()
    {
        ThemeAvatars = new List<ThemeAvatarModel>();
        // Thirty entries, rows A to E each with columns A to F, every one seeded with its table
        // row's locked flag so a new save starts with the table's defaults.
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_A_A)._Locked, ThemeAvatar.rowIds.ID_CHAR_A_A));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_A_B)._Locked, ThemeAvatar.rowIds.ID_CHAR_A_B));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_A_C)._Locked, ThemeAvatar.rowIds.ID_CHAR_A_C));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_A_D)._Locked, ThemeAvatar.rowIds.ID_CHAR_A_D));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_A_E)._Locked, ThemeAvatar.rowIds.ID_CHAR_A_E));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_A_F)._Locked, ThemeAvatar.rowIds.ID_CHAR_A_F));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_B_A)._Locked, ThemeAvatar.rowIds.ID_CHAR_B_A));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_B_B)._Locked, ThemeAvatar.rowIds.ID_CHAR_B_B));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_B_C)._Locked, ThemeAvatar.rowIds.ID_CHAR_B_C));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_B_D)._Locked, ThemeAvatar.rowIds.ID_CHAR_B_D));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_B_E)._Locked, ThemeAvatar.rowIds.ID_CHAR_B_E));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_B_F)._Locked, ThemeAvatar.rowIds.ID_CHAR_B_F));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_C_A)._Locked, ThemeAvatar.rowIds.ID_CHAR_C_A));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_C_B)._Locked, ThemeAvatar.rowIds.ID_CHAR_C_B));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_C_C)._Locked, ThemeAvatar.rowIds.ID_CHAR_C_C));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_C_D)._Locked, ThemeAvatar.rowIds.ID_CHAR_C_D));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_C_E)._Locked, ThemeAvatar.rowIds.ID_CHAR_C_E));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_C_F)._Locked, ThemeAvatar.rowIds.ID_CHAR_C_F));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_D_A)._Locked, ThemeAvatar.rowIds.ID_CHAR_D_A));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_D_B)._Locked, ThemeAvatar.rowIds.ID_CHAR_D_B));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_D_C)._Locked, ThemeAvatar.rowIds.ID_CHAR_D_C));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_D_D)._Locked, ThemeAvatar.rowIds.ID_CHAR_D_D));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_D_E)._Locked, ThemeAvatar.rowIds.ID_CHAR_D_E));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_D_F)._Locked, ThemeAvatar.rowIds.ID_CHAR_D_F));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_E_A)._Locked, ThemeAvatar.rowIds.ID_CHAR_E_A));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_E_B)._Locked, ThemeAvatar.rowIds.ID_CHAR_E_B));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_E_C)._Locked, ThemeAvatar.rowIds.ID_CHAR_E_C));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_E_D)._Locked, ThemeAvatar.rowIds.ID_CHAR_E_D));
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_E_E)._Locked, ThemeAvatar.rowIds.ID_CHAR_E_E));
        // Rows added to the table later are not appended to an existing save, so lookups for them
        // return null.
        ThemeAvatars.Add( new ThemeAvatarModel( ThemeAvatar.Instance.GetRow(ThemeAvatar.rowIds.ID_CHAR_E_F)._Locked, ThemeAvatar.rowIds.ID_CHAR_E_F));
    }

    /// <summary>
    /// Linear search; returns null when no entry has that id.
    /// </summary>
    public ThemeAvatarModel GetThemeAvatarInfobyRowId(ThemeAvatar.rowIds id)
    {
        foreach (var item in ThemeAvatars)
        {
            if(item.RowId == id)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// No version check here, so versionCode stays whatever the file held and the file is not
    /// rewritten on load.
    /// </summary>
    protected override void Load(int id, Action<int> OnLoadCompleteListener)
    {
        string data = GetPrefsSavedData();
        // temp is a throwaway instance used only to carry the parsed values.
        GameSaveThemeAvatarInfo temp = JsonMapper.ToObject<GameSaveThemeAvatarInfo>(data);

        // Replaces the whole list with the parsed one, dropping any entries held in memory before.
        ThemeAvatars = temp.ThemeAvatars;
        versionCode = temp.versionCode;

        DebugLogLoad();

        base.Load(id, OnLoadCompleteListener);
    }

    /// <summary>
    /// Serializes the whole object, including versionCode, so the version stamp travels with the
    /// list.
    /// </summary>
    public override void Save()
    {
        string json = JsonMapper.ToJson(this);
        SetPrefsSavedData(json);
        DebugLogSave();
    }

    /// <summary>
    /// Returns false without saving when the id is absent. It does not check the current lock
    /// state, so unlocking an already unlocked avatar still saves and returns true.
    /// </summary>
    public bool PurchaseThemeAvatar(ThemeAvatar.rowIds rowId )
    {
        foreach (ThemeAvatarModel avatar in ThemeAvatars)
        {
            if(avatar.RowId == rowId)
            {
                // Only the first match is unlocked, then the loop exits through the return.
                avatar.Locked = false;
                Save();
                return true;
            }
        }
        return false;
    }
}
