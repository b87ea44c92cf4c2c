/*
 * Holds runtime-wide state in a lazily created ScriptableObject singleton: the selected power-ups
 * and avatar slot, the version and country strings, and cached scene objects. Each getter creates
 * or finds its object once and reuses it. The theme asset is rebuilt whenever ThemeManager reports
 * a different resource path.
 */
using Google2u;
using UnityEngine;
using Random = UnityEngine.Random;

public class StaticManager : ScriptableObject
{
    public string versionName;
    public string countryCode;

    private string themeAssetUri;
    private GameObject themeAssetObj;
    private GameMenuTransitionController gameMenuTransitionController;
    public Powerup.rowIds SELECTED_POWER_TYPE = Powerup.rowIds.ID_NONE;
    public System.Collections.Generic.List<Powerup.rowIds> SELECTED_POWER_TYPES = new System.Collections.Generic.List<Powerup.rowIds>();
    
    private static StaticManager instance;

    private ThemeAvatarController ThemeAvatarController;

    public int SELECTED_AVATAR_POSITION;

    public StaticManager()
    {
        Init();
    }

    public static StaticManager Instance
    {
        get
        {
            if (instance == null)
            {
                // The instance is created in memory rather than loaded as an asset, so its fields
                // start at their declared defaults.
                instance = CreateInstance<StaticManager>();
            }
            return instance;
        }
    }

    private void Init()
    {
        themeAssetUri = string.Empty;
    }

    public GameMenuTransitionController GetGameMenuTransitionController()
    {
        // Searches the scene only while the cache is empty or the object it found has since been
        // destroyed.
        if (gameMenuTransitionController == null)
        {
            gameMenuTransitionController = FindObjectOfType<GameMenuTransitionController>();
        }
        return gameMenuTransitionController;
    }

    public GameObject GetCurrentSelectedThemeAsset()
    {
        var tempUri = ThemeManager.Instance.GetCurrentSelectedThemeAsset();
        // Rebuilds when nothing is cached, when the cached object was destroyed (Unity then
        // reports it as null), or when the path changed, e.g. from ThemeB to ThemeC; the old copy
        // is destroyed first, so only one theme asset exists.
        if (themeAssetObj == null || !tempUri.Equals(themeAssetUri))
        {
            if (themeAssetObj != null)
            {
                Destroy(themeAssetObj);
            }
            themeAssetUri = tempUri;
            themeAssetObj = Instantiate(Resources.Load(themeAssetUri, typeof(GameObject))) as GameObject;
        }
        return themeAssetObj;
    }

    public ThemeAvatarController GetThemeAvatarController
    {
        get
        {
            if (ThemeAvatarController == null)
            {
                var obj = Instantiate(Resources.Load(ResourcesConfig.PREFAB_PATH_THEME_AVATARS, typeof(GameObject))) as GameObject;
                ThemeAvatarController = obj.GetComponent<ThemeAvatarController>();
            }
            return ThemeAvatarController;
        }
    }
}
