/*
 * Holds the string keys used to save and load player data, the tags used to find the UI camera and
 * canvas, and the file names for the app, theme, avatar, bank and achievement save files. Data
 * already saved is found only under the same key, so renaming a value breaks loading of existing
 * saves.
 */
using UnityEngine;

/// <summary>
/// Contains only static fields, so every part of the game reads one shared set of values.
/// </summary>
public class KeyConfig
{
    /// <summary>
    /// save key for high score (playerprefs)
    /// </summary>
    public static string HIGH_SCORE = "HIGH_SCORE_1";

    /// <summary>
    /// save key for player index (playerprefs)
    /// </summary>
    public static string PLAYER_INDEX = "PLAYER_INDEX";

    /// <summary>
    /// save key for player name (playerprefs)
    /// </summary>
    public static string PLAYER_NAME = "PLAYER_NAME";

    /// <summary>
    /// save key for player score (playerprefs)
    /// </summary>
    public static string PLAYER_SCORE = "PLAYER_SCORE";

    /// <summary>
    /// save key for player device unique identifer (playerprefs)
    /// </summary>
    public static string PLAYER_UNIQUE_ID = "PLAYER_UNIQUE_ID";

    /// <summary>
    /// UI Camera RayCast2D Tag
    /// </summary>
    public static string TAG_UI_CAMERA = "UICamera";

    /// <summary>
    /// Lookups by tag find these objects only if the tags exist in the Unity project with exactly
    /// this spelling.
    /// </summary>
    public static string TAG_UI_CANVAS = "UICanvas";

    /// <summary>
    /// Game Info save key
    /// </summary>
    public static string GAME_SAVE_APP_INFO_KEY = "GAME_SAVE_APP_INFO.txt";

    /// <summary>
    /// Game Theme save key
    /// </summary>
    public static string GAME_SAVE_THEME_INFO_KEY = "GAME_SAVE_THEME_INFO.txt";

    /// <summary>
    /// Game Avatar save key
    /// </summary>
    public static string GAME_SAVE_THEME_AVATAR_INFO_KEY = "GAME_SAVE_THEME_AVATAR_INFO.txt";

    /// <summary>
    /// Game bank save key
    /// </summary>
    public static string GAME_SAVE_BANK_KEY = "GAME_SAVE_BANK.txt";

    /// <summary>
    /// Game achievement info save key
    /// </summary>
    public static string GAME_SAVE_ACHIEVEMENT_INFO = "GAME_SAVE_ACHIEVEMENT_INFO.txt";
}
