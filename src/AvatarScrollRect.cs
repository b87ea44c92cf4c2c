/// <summary>
/// A ScrollRect that runs its normal drag handling first and then calls an optional begin-drag or
/// end-drag callback registered through the setters.
/// </summary>
public class AvatarScrollRect : UnityEngine.UI.ScrollRect, UnityEngine.EventSystems.IBeginDragHandler, UnityEngine.EventSystems.IEndDragHandler, UnityEngine.EventSystems.IEventSystemHandler {
    private System.Action onBeginDragCallback;

    private System.Action onEndDragCallback;
    public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData data) {
        // The base call runs first, so the scroll state is already updated when the callback runs.
        base.OnBeginDrag(data);
        if (this.onBeginDragCallback != null) {
            this.onBeginDragCallback();
        }
    }
    public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData data) {
        base.OnEndDrag(data);
        if (this.onEndDragCallback != null) {
            this.onEndDragCallback();
        }
    }
    /// <summary>
    /// Each setter replaces the earlier callback, and passing null turns it off.
    /// </summary>
    public void SetOnBeginDrag(System.Action onbegindrag) {
        this.onBeginDragCallback = onbegindrag;
    }
    public void SetOnEndDrag(System.Action onenddrag) {
        this.onEndDragCallback = onenddrag;
    }
}
