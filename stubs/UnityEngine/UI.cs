// Stand-in for Unity's UI (UnityEngine.UI, .Events, .EventSystems): events, graphics, buttons, scroll views and layout groups; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // Persistent calls are what the inspector wires: a target and the name of one of its public methods.
        internal readonly List<KeyValuePair<Object, string>> persistent = new List<KeyValuePair<Object, string>>();

        public void AddPersistentListener(Object target, string methodName) { persistent.Add(new KeyValuePair<Object, string>(target, methodName)); }

        internal UnityEventBase CloneFor(Func<Object, Object> map)
        {
            var clone = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var call in persistent) clone.persistent.Add(new KeyValuePair<Object, string>(map(call.Key), call.Value));
            return clone;
        }

        protected void InvokePersistent()
        {
            foreach (var call in persistent.ToArray())
                if (call.Key != null)
                    HostPlayer.Run(() => call.Key.GetType().GetMethod(call.Value, BindingFlags.Instance | BindingFlags.Public, Type.EmptyTypes).Invoke(call.Key, null));
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }

        public void Invoke()
        {
            InvokePersistent();
            foreach (var call in listeners.ToArray()) call();
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            foreach (var call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 delta;
    }

    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        /// <summary>
        /// Unity returns the target graphic as an Image, with a setter; this stub has no setter and
        /// takes an Image from the same object.
        /// </summary>
        public Image image { get { return GetComponent<Image>(); } }
        public virtual void OnPointerDown(PointerEventData eventData) { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Unlike Unity's Button, which clicks only for the left button and while interactable,
            // this stub ignores the button and has no interactable state.
            if (isActiveAndEnabled) m_OnClick.Invoke();
        }
    }

    // Dragging moves the content and raises onValueChanged; after the drag the content glides on and slows down.
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        [NonSerialized] bool dragging;

        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public Vector2 velocity { get; set; }

        public void StopMovement() { velocity = Vector2.zero; }
        public virtual void OnBeginDrag(PointerEventData eventData) { dragging = true; velocity = Vector2.zero; }
        public virtual void OnEndDrag(PointerEventData eventData) { dragging = false; }

        /// <summary>
        /// Only the horizontal delta moves the content, with no clamping; Unity's ScrollRect also
        /// scrolls vertically, applies its movement type and lets inertia be turned off.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            velocity = new Vector2(eventData.delta.x / HostPlayer.Step, 0);
            Move(eventData.delta.x);
        }

        void Move(float dx)
        {
            content.anchoredPosition = content.anchoredPosition + new Vector2(dx, 0);
            m_OnValueChanged.Invoke(content.anchoredPosition);
        }

        void Update()
        {
            if (dragging || velocity.x == 0) return;
            velocity = velocity * Mathf.Pow(0.135f, Time.unscaledDeltaTime);
            if (Mathf.Abs(velocity.x) < 1) velocity = Vector2.zero;
            Move(velocity.x * Time.unscaledDeltaTime);
        }
    }

    public class ContentSizeFitter : UIBehaviour { }

    public abstract class HorizontalOrVerticalLayoutGroup : UIBehaviour
    {
        public float spacing;

        /// <summary>
        /// This stub places children while computing layout input, with no padding, alignment or
        /// skipping of inactive children; Unity only computes sizes there.
        /// </summary>
        protected void Lay(bool horizontal)
        {
            float at = 0;
            foreach (var child in transform.children)
            {
                var rect = child as RectTransform;
                float size = rect == null ? 0 : horizontal ? rect.sizeDelta.x : rect.sizeDelta.y;
                child.localPosition = horizontal ? new Vector3(at + size / 2, 0, 0) : new Vector3(0, -at - size / 2, 0);
                at += size + spacing;
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public void CalculateLayoutInputHorizontal() { Lay(true); }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public void CalculateLayoutInputVertical() { Lay(false); }
    }
}
