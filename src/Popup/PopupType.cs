/*
 * Lists the eight kinds of popup, from SETTINGS to WATCH_ADS.
 */
namespace Popup {
    public enum PopupType {
        SETTINGS,
        SHOP,
        PAUSE,
        GAME_OVER,
        POWER,
        MORE_COINS,
        UNLOCK_ITEMS,
        WATCH_ADS
    }
}
