using UnityEngine;
using GSave;
using Google2u;
using LitJson;
using System.Diagnostics;
using System;
using System.Collections.Generic;

/// <summary>
/// this file handling user theme info (which themes are locked / unlocked)
/// It will auto save / load when loaded
/// </summary>

public class GameSaveThemeInfo : GameSaveBase {
	// the model of current save data
	public List<ThemeModel> Themes;

	// constructor
	public GameSaveThemeInfo() {
	}

	public override string GetPrefsSavedKey() {
		return KeyConfig.GAME_SAVE_THEME_INFO_KEY;
	}

	// in case when there is a struct change in class, we need to update the version code, 
	// when file is updated, all old data will be overrided to match current version
	// we must save to prepare for next time versionCode change
	// new fields will be initilized to their default value
	public override int LatestVersionCode() {
		return 3;
	}

	public override void InitDefault() {
        ThemeRow row = Theme.Instance.GetRow(Theme.rowIds.ID_THEME_A);

        Themes = new List<ThemeModel>();

        Themes.Add(new ThemeModel(Theme.rowIds.ID_THEME_A, row._Locked));
        row = Theme.Instance.GetRow(Theme.rowIds.ID_THEME_B);
        Themes.Add(new ThemeModel(Theme.rowIds.ID_THEME_B, row._Locked));
        row = Theme.Instance.GetRow(Theme.rowIds.ID_THEME_C);
        Themes.Add(new ThemeModel(Theme.rowIds.ID_THEME_C, row._Locked));
        row = Theme.Instance.GetRow(Theme.rowIds.ID_THEME_D);
        Themes.Add(new ThemeModel(Theme.rowIds.ID_THEME_D, row._Locked));
        row = Theme.Instance.GetRow(Theme.rowIds.ID_THEME_E);
        Themes.Add(new ThemeModel(Theme.rowIds.ID_THEME_E, row._Locked));
    }

    protected override void Load(int id, Action<int> OnLoadCompleteListener) {
		// get the saved JSON Data
		var savedData = GetPrefsSavedData();
		
		// convert JSON Data to this Class
		var savedObject = JsonMapper.ToObject<GameSaveThemeInfo>(savedData);

		// assign values
		this.Themes = savedObject.Themes;
		this.versionCode = savedObject.versionCode;

		bool isVersionUpdated = savedObject.versionCode != LatestVersionCode();
		
		DebugLogLoad();
		
		// version update handling below
		if (isVersionUpdated) {
			UnityEngine.Debug.Log("File updated : " + GetType().Name);

			// assign override to latest version code
			OverrideToLatestVersionCode();

			// auto save / version update will be auto filled
			Save();
		}

		// done loading process
		base.Load(id, OnLoadCompleteListener);
	}

	public override void Save() {
		// convert this class to JSON data
		string jsonData = JsonMapper.ToJson(this);

		// save string data
		SetPrefsSavedData(jsonData);

		DebugLogSave();
	}

	public bool PurchaseTheme(Theme.rowIds rowId) {
        foreach (ThemeModel model in Themes) {
            if (model.RowId == rowId) {
                model.Locked = false;
                Save();
                return true;
            }
        }

        return false;
    }
}
