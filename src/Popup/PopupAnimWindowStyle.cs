/*
 * Lists the two animation styles that IPopupBase.SetPopupAnimWindowStyle accepts.
 */
namespace Popup {
    public enum PopupAnimWindowStyle {
        FROM_TOP,
        FROM_CENTER
    }
}
