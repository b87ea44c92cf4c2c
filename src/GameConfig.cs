/*
 * Holds static tuning and identifier values shared across the game: AdMob unit ids, player and
 * missile tuning, version and locale, shop package amounts, IAP type strings, theme ids and
 * achievement ids. These are mutable static fields, not constants, so a change made at run time is
 * seen by every reader. CoinController is one such reader, since it reads GameRadius each time it
 * lays out a ring.
 */
using UnityEngine;

/// <summary>
/// Global class for all game fixed config
/// </summary>
public class GameConfig
{
    // ----- Identifiers ------

    /// <summary>
    /// ADMOB
    /// </summary>
    public static string ADMOB_REWARD_ID
    {
        // These getters have no backing field, so each read returns the same literal.
        get
        {
            return "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        }
    }

    public static string ADMOB_STANDARD_ID
    {
        get
        {
            return "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
        }
    }

    // ----- Game Config ------

    /// <summary>
    /// The default starting angle for the player(90 degree)
    /// </summary>
    public static float DefaultStartAngle = Mathf.PI / 2.0f;

    /// <summary>
    /// Radius of the ring on which coins spawn. CoinController multiplies the Cos and Sin of each
    /// slot angle by it, in the coin container's local space.
    /// </summary>
    public static float GameRadius = 9.9f;

    /// <summary>
    /// Missile's lifetime in 3 seconds
    /// </summary>
    public static float MissileLifeTime = 3f;

    /// <summary>
    /// The default number of seconds before reset the nextround wave
    /// </summary>
    public static float RoundToResetRevive = 3.0f;

    /// <summary>
    /// The Default Player Shoot speed, 
    /// each 1.0 sec means shoot 1 time
    /// </summary>
    public static float DefaultMissileShootTime = 1.25f;

    /// <summary>
    /// The Default missile Projectile Speed
    /// </summary>
    public static float DefaultMissileSpeed = 11.8f;

    /// <summary>
    /// The Default Player Move Speed
    /// </summary>
    public static float DefaultPlayerMoveSpeed = 1.7f;

    /// <summary>
    /// Game Build Version Code
    /// </summary>
    public static int APP_VERSION_CODE = 1;

    /// <summary>
    /// Game Build Version Name
    /// </summary>
    public static string APP_VERSION_NAME = "0.1";

    /// <summary>
    /// Game Locale
    /// </summary>
    public static string APP_LOCALE = "EN";

    /// <summary>
    /// Common Color for Avatar-disabled status
    /// </summary>
    public static Color AVATAR_DISABLED_COLOR = new Color(0.33f, 0.33f, 0.33f);

    /// <summary>
    /// Common Shop Packages (shop_packages.csv)
    /// </summary>
    public static int SHOP_GAME_PACKAGE_1 = 3000;

    /// <summary>
    /// Package amounts rise 3000, 10000, 20000. Nothing in this class ties each one to the IAP type
    /// with the same number, apart from the names.
    /// </summary>
    public static int SHOP_GAME_PACKAGE_2 = 10000;

    public static int SHOP_GAME_PACKAGE_3 = 20000;

    /// <summary>
    /// Common Shop IAP Purchase Types
    /// </summary>
    public static string IAP_COIN_PACKAGE_1 = "IAP_COIN_PACKAGE_1";

    /// <summary>
    /// Each IAP type string repeats its field name, so code that compares against the stored string
    /// depends on this exact spelling.
    /// </summary>
    public static string IAP_COIN_PACKAGE_2 = "IAP_COIN_PACKAGE_2";

    public static string IAP_COIN_PACKAGE_3 = "IAP_COIN_PACKAGE_3";

    /// <summary>
    /// Common theme types identifers
    /// </summary>
    public static string RAINBOW_DONUT_THEME = "RAINBOW_DONUT_THEME";

    /// <summary>
    /// Theme ids are plain strings matched by value, so the spelling must match wherever themes are
    /// saved or compared.
    /// </summary>
    public static string SUPERHERO_THEME = "SUPERHERO_THEME";

    public static string PAC_BOT_THEME = "PAC_BOT_THEME";

    public static string SEA_AQUARIUM_THEME = "SEA_AQUARIUM_THEME";

    /// <summary>
    /// Common Achievement Types
    /// </summary>
    public static string GALAXY_COLLECTIONS = "GALAXY_COLLECTIONS";

    public static string RAINBOW_DONUT_COLLECTIONS = "RAINBOW_DONUT_COLLECTIONS";

    public static string SUPERHERO_COLLECTIONS = "SUPERHERO_COLLECTIONS";

    /// <summary>
    /// Achievement ids follow the same pattern, one string per collection, named after its theme.
    /// </summary>
    public static string PAC_BOT_COLLECTIONS = "PAC_BOT_COLLECTIONS";

    public static string SEA_AQUARIUM_COLLECTIONS = "SEA_AQUARIUM_COLLECTIONS";

    public static string I_AM_MULTI_THOUSANDAIRE = "I_AM_MULTI_THOUSANDAIRE";

    public static string I_AM_MULTI_THOUSANDAIRE2 = "I_AM_MULTI_THOUSANDAIRE2";
}
