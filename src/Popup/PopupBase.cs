/*
 * Declares the lifecycle each popup implements: get ready, open, close with or without animation,
 * hide, terminate, and report whether it is active or in use. It also declares the shared fields
 * that implementations animate, which are a dim background image, the main panel, a close button,
 * the window animation style and its duration.
 */
namespace Popup {
    public abstract class PopupBase : UnityEngine.MonoBehaviour, IPopupBase {
        public UnityEngine.UI.Image m_popBlackBg;

        public UnityEngine.GameObject m_popMain;

        /// <summary>
        /// Set while an enter or exit tween runs. PopupMain uses it to ignore close clicks during
        /// that time.
        /// </summary>
        protected bool m_isAnimating;

        /// <summary>
        /// Marks an instance as claimed, so the prefab pool will not hand it out again.
        /// </summary>
        protected bool m_isUsing;

        public UnityEngine.UI.Button m_closeButton;

        public PopupType popupType;

        protected PopupAnimWindowStyle m_popAnimWindowStyle = PopupAnimWindowStyle.FROM_CENTER;

        protected float m_popupAnimDuration = 0.4f;

        /// <summary>
        /// Semi-transparent black that the background is reset to on each open.
        /// </summary>
        protected UnityEngine.Color m_blackBgColor = new UnityEngine.Color(0f, 0f, 0f, 0.392156869f);

        protected bool m_allowInteract = true;

        public abstract void Init();

        public abstract void ReadyThePop();

        public abstract void OpenThePop();

        public abstract void CloseThePop();

        public abstract void CloseThePopImmediately();

        public abstract void DestroyThePop();

        public abstract void HideThePop();

        public abstract void TerminatePop();

        public abstract void OnShowActivePop();

        public abstract void OnHidePop(System.Action onCompletedHideThePop);

        public abstract void OnAppearingDone();

        public abstract bool IsActive();

        public abstract bool IsUsing();

        public abstract void SetPopupAnimWindowStyle(PopupAnimWindowStyle style);

        public abstract void DispatchButtonCloseListener();
    }
}
