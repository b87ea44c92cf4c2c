/*
 * Tracks the current theme choices and maps them to Resources paths, a loaded particle prefab and
 * a coin tint. It is a plain C# singleton created on first access, so its selections last for the
 * whole run but are not saved. The background texture follows backgroundThemeTypes, while the
 * player animator, theme asset, particles and coin color follow themeTypes, so the two can differ.
 * The avatar prefab comes from the ThemeAvatar table row for playerThemeTypes, and every switch
 * falls back to the empty string or white when the theme has no case.
 */
using Google2u;
using UnityEngine;

public class ThemeManager {

    private static ThemeManager instance;
    /// <summary>
    /// Both theme selections and the avatar start on theme B, so the getters have a value before
    /// any choice is made.
    /// </summary>
    public Theme.rowIds backgroundThemeTypes = Theme.rowIds.ID_THEME_B;
    public Theme.rowIds themeTypes = Theme.rowIds.ID_THEME_B;
    public ThemeAvatar.rowIds playerThemeTypes = ThemeAvatar.rowIds.ID_CHAR_B_A;

    public static ThemeManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ThemeManager();
            }
            return instance;
        }
    }

    public void Init()
    {
    }

    private void LoadTheme()
    {

    }

    public void SetPlayerTheme(ThemeAvatar.rowIds playerTheme)
    {
        // Only stores the id; the particle controllers read it later when they are asked to
        // refresh.
        playerThemeTypes = playerTheme;
    }

    public string GetCurrentSelectedPlayerTheme()
    {
        // Reads the _Prefab column of the ThemeAvatar row for the chosen avatar.
        return ThemeAvatar.Instance.GetRow(playerThemeTypes)._Prefab;
    }

    public string GetCurrentSelectedThemeBackground()
    {
        var response = string.Empty;
        // Keyed on backgroundThemeTypes rather than themeTypes, so changing only themeTypes keeps
        // the old background.
        switch (backgroundThemeTypes)
        {
            case Theme.rowIds.ID_THEME_A: { response = "Textures/Themes/ThemeA/themeA_bg01"; break; }
            case Theme.rowIds.ID_THEME_B: { response = "Textures/Themes/ThemeB/themeB_bg01"; break; }
            case Theme.rowIds.ID_THEME_C: { response = "Textures/Themes/ThemeC/themeC_bg01"; break; }
            case Theme.rowIds.ID_THEME_D: { response = "Textures/Themes/ThemeD/themeD_bg01"; break; }
            case Theme.rowIds.ID_THEME_E: { response = "Textures/Themes/ThemeE/themeE_bg01"; break; }
        }
        return response;
    }

    public string GetCurrentSelectedThemeController()
    {
        var response = string.Empty;
        switch (themeTypes)
        {
            case Theme.rowIds.ID_THEME_A: { response = "Animations/Players/ThemeA/PlayerThemeA"; break; }
            case Theme.rowIds.ID_THEME_B: { response = "Animations/Players/ThemeB/PlayerThemeB"; break; }
            case Theme.rowIds.ID_THEME_C: { response = "Animations/Players/ThemeC/PlayerThemeC"; break; }
            case Theme.rowIds.ID_THEME_D: { response = "Animations/Players/ThemeD/PlayerThemeD"; break; }
            case Theme.rowIds.ID_THEME_E: { response = "Animations/Players/ThemeE/PlayerThemeE"; break; }
        }
        return response;
    }

    public string GetCurrentSelectedThemeAsset()
    {
        var response = string.Empty;
        switch (themeTypes)
        {
            case Theme.rowIds.ID_THEME_A: { response = "Textures/Themes/ThemeA/ThemeAssetUtil"; break; }
            case Theme.rowIds.ID_THEME_B: { response = "Textures/Themes/ThemeB/ThemeAssetUtil"; break; }
            case Theme.rowIds.ID_THEME_C: { response = "Textures/Themes/ThemeC/ThemeAssetUtil"; break; }
            case Theme.rowIds.ID_THEME_D: { response = "Textures/Themes/ThemeD/ThemeAssetUtil"; break; }
            case Theme.rowIds.ID_THEME_E: { response = "Textures/Themes/ThemeE/ThemeAssetUtil"; break; }
        }
        return response;
    }

    public GameObject GetCurrentSelectedThemeMovingParticle()
    {
        var response = string.Empty;
        switch (themeTypes)
        {
            case Theme.rowIds.ID_THEME_A: { response = "Prefabs/Particles/ThemeA/PlayerBubble"; break; }
            case Theme.rowIds.ID_THEME_B: { response = "Prefabs/Particles/ThemeB/PlayerPfx"; break; }
            case Theme.rowIds.ID_THEME_C: { response = "Prefabs/Particles/ThemeC/PlayerPfx"; break; }
            case Theme.rowIds.ID_THEME_D: { response = "Prefabs/Particles/ThemeD/PlayerPfx"; break; }
            case Theme.rowIds.ID_THEME_E: { response = "Prefabs/Particles/ThemeE/PlayerPfx"; break; }
        }
        // Unlike the path getters, this loads the prefab itself and returns it without
        // instantiating it.
        return Resources.Load<GameObject>(response);
    }

    /// <summary>
    /// Moi truong xung quanh
    /// </summary>
    public string GetCurrentSelectedThemeWorldParticle()
    {
        // There is no case for ID_THEME_D, so that theme, like any unlisted one, gets the empty
        // string.
        var response = string.Empty;
        switch (themeTypes)
        {
            case Theme.rowIds.ID_THEME_A: { response = "Prefabs/Particles/ThemeA/WorldPfx"; break; }
            case Theme.rowIds.ID_THEME_B: { response = "Prefabs/Particles/ThemeB/WorldPfx"; break; }
            case Theme.rowIds.ID_THEME_C: { response = "Prefabs/Particles/ThemeC/WorldPfx"; break; }
            case Theme.rowIds.ID_THEME_E: { response = "Prefabs/Particles/ThemeE/WorldPfx"; break; }
        }
        return response;
    }

    public Color GetCurrentSelectedThemeCoinParticleColor()
    {
        // Each channel is a 0–255 value divided by 255 to reach Unity's 0–1 range, e.g. theme A's
        // 120/255 gives about 0.47 green; white is the fallback for unlisted themes.
        var response = Color.white;
        switch (themeTypes)
        {
            case Theme.rowIds.ID_THEME_A: { response = new Color(255 / 255f, 120 / 255f, 0 / 255f); break; }
            case Theme.rowIds.ID_THEME_B: { response = new Color(0 / 255f, 255 / 255f, 255 / 255f); break; }
            case Theme.rowIds.ID_THEME_C: { response = new Color(255 / 255f, 32 / 255f, 115 / 255f); break; }
            case Theme.rowIds.ID_THEME_D: { response = new Color(60 / 255f, 255 / 255f, 255 / 255f); break; }
            case Theme.rowIds.ID_THEME_E: { response = new Color(0 / 255f, 169 / 255f, 80 / 255f); break; }
        }
        return response;
    }
}
