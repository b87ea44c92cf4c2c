/*
 * Lists the paths, without file extensions, of the popup and avatar prefabs, so every loader uses
 * one spelling of each path.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Derives from MonoBehaviour but holds only const strings, which are read through the type without
/// an instance.
/// </summary>
public class ResourcesConfig : MonoBehaviour
{
    /// <summary>
    /// This is the path for all popup path
    /// </summary>

    public const string PREFAB_PATH_POPUP_SETTINGS = "Prefabs/Popups/PopupSettings";
    public const string PREFAB_PATH_POPUP_SHOP = "Prefabs/Popups/PopupShop";
    public const string PREFAB_PATH_POPUP_PAUSE = "Prefabs/Popups/PopupPause";
    public const string PREFAB_PATH_POPUP_GAME_OVER = "Prefabs/Popups/PopupGameOver";
    public const string PREFAB_PATH_POPUP_POWER = "Prefabs/Popups/PopupPower";
    public const string PREFAB_PATH_POPUP_MANAGER = "Prefabs/Popups/PopupManager";
    public const string PREFAB_PATH_POPUP_MORE_COINS = "Prefabs/Popups/PopupMoreCoins";
    /// <summary>
    /// The constant name ends in ITEMS while the path ends in PopupUnlockItem. The path string is
    /// what has to match the prefab.
    /// </summary>
    public const string PREFAB_PATH_POPUP_UNLOCK_ITEMS = "Prefabs/Popups/PopupUnlockItem";
    public const string PREFAB_PATH_POPUP_WATCH_ADS = "Prefabs/Popups/PopupWatchAds";

    /// <summary>
    /// This is the path for all avatar path
    /// </summary>
    public const string PREFAB_PATH_THEME_AVATARS = "Prefabs/Avatars/ThemeAvatars";
    public const string PREFAB_PATH_AVATAR_HIT_EFFECT = "Prefabs/Avatars/Hit-Pfx";
}
