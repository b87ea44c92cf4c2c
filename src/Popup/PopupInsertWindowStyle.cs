/*
 * Lists three ways of inserting a popup: QUEUE, DIRECT and RIGHT_AFTER_THIS.
 */
namespace Popup {
    public enum PopupInsertWindowStyle {
        QUEUE,
        DIRECT,
        RIGHT_AFTER_THIS
    }
}
