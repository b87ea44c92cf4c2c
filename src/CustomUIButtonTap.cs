using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustomUIButtonTap : Button
{
    /// <summary>
    /// Called : On tap touch began
    /// </summary>
    public class ButtonDownEvent : UnityEvent
    {
    }

    /// <summary>
    /// Called : On tap touch began
    /// </summary>
    public ButtonDownEvent _onDown = new ButtonDownEvent();

    /// <summary>
    /// Ons the pointer down.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public override void OnPointerDown (PointerEventData eventData)
    {
        base.OnPointerDown (eventData);
        _onDown.Invoke ();
    }
}
