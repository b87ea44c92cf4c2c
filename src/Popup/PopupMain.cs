/*
 * Implements the popup lifecycle with DOTween. Opening either slides the main panel down from one
 * screen height above or scales it up from zero, and fades the black background in. Closing plays
 * the reverse and then hands control back to PopupSystem. Every tween uses SetUpdate(true), so it
 * runs on unscaled time. m_isUsing stays true from ReadyThePop until TerminatePop, and the pool
 * checks it before reusing the instance.
 */
using DG.Tweening;

namespace Popup {
    public class PopupMain : PopupBase {
        public override void Init() {
            // Runs once after the pool manager instantiates the prefab. Another call would add a
            // second listener.
            this.m_closeButton.onClick.AddListener(this.OnCloseButtonClickListener);
        }
        public override void ReadyThePop() {
            this.EnablePopupInteract();
            // Leaves the object inactive, so a queued popup stays invisible until OpenThePop runs.
            this.gameObject.SetActive(false);
            this.m_isUsing = true;
        }
        private void EnablePopupInteract() {
            this.m_allowInteract = true;
        }
        protected void DisablePopupInteract() {
            this.m_allowInteract = false;
        }
        /// <summary>
        /// Raises the button's onClick, so the same guarded path as a real click runs, including
        /// the animation check.
        /// </summary>
        public override void DispatchButtonCloseListener() {
            if (this.m_closeButton != null) {
                this.m_closeButton.onClick.Invoke();
            }
        }
        protected bool IsAllowInteract {
            get {
                return this.m_allowInteract;
            }
        }
        public override void OpenThePop() {
            // Resets position, scale and color because a pooled instance keeps whatever its last
            // exit tween left, such as scale zero or an upward offset.
            this.m_popMain.transform.localPosition = UnityEngine.Vector3.zero;
            this.m_popMain.transform.localScale = UnityEngine.Vector3.one;
            this.m_popBlackBg.color = this.m_blackBgColor;
            this.m_isAnimating = true;
            this.gameObject.SetActive(true);
            this.OnShowActivePop();
            switch (this.m_popAnimWindowStyle) {
            case PopupAnimWindowStyle.FROM_TOP:
                UnityEngine.Debug.Log(CameraManager.Height);
                // From() turns the given value into the start point, so the panel moves from
                // CameraManager.Height above down to its reset position. OnAppearingDone then
                // clears m_isAnimating.
                this.m_popMain.transform.DOLocalMove(UnityEngine.Vector3.up * CameraManager.Height, this.m_popupAnimDuration, false).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(this.OnAppearingDone).From();
                break;
            case PopupAnimWindowStyle.FROM_CENTER:
                // Scales from zero up to the reset scale of one.
                this.m_popMain.transform.DOScale(UnityEngine.Vector3.zero, this.m_popupAnimDuration).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(this.OnAppearingDone).From();
                break;
            }
            CameraManager.SetCameraBlur(false);
            if (this.m_popBlackBg != null) {
                UnityEngine.Color clearColor = this.m_popBlackBg.color;
                clearColor.a = 0f;
                // From() fades the background from alpha 0 up to the dim color set above.
                DOTween.To(() => m_popBlackBg.color, x => m_popBlackBg.color = x, clearColor, m_popupAnimDuration).SetUpdate(true).From();
            }
        }
        public override void CloseThePop() {
            // Only this path disables interaction, and ReadyThePop turns it back on. Subclasses
            // can read IsAllowInteract to ignore input while closing.
            this.DisablePopupInteract();
            this.DestroyThePop();
        }
        public override void CloseThePopImmediately() {
            // Skips every tween and goes straight to removal and hiding.
            this.TerminatePop();
        }
        public override void DestroyThePop() {
            this.m_isAnimating = true;
            switch (this.m_popAnimWindowStyle) {
            case PopupAnimWindowStyle.FROM_TOP:
                // The panel tween ends in TerminatePop. The background fade has no callback and
                // uses the same duration.
                this.m_popMain.transform.DOLocalMove(UnityEngine.Vector3.up * CameraManager.Height, this.m_popupAnimDuration, false).SetEase(Ease.InBack).SetUpdate(true).OnComplete(this.TerminatePop);
                break;
            case PopupAnimWindowStyle.FROM_CENTER:
                this.m_popMain.transform.DOScale(UnityEngine.Vector3.zero, this.m_popupAnimDuration).SetEase(Ease.InBack).SetUpdate(true).OnComplete(this.TerminatePop);
                break;
            }
            if (this.m_popBlackBg != null) {
                UnityEngine.Color clearColor = this.m_popBlackBg.color;
                clearColor.a = 0f;
                DOTween.To(() => m_popBlackBg.color, x => m_popBlackBg.color = x, clearColor, m_popupAnimDuration).SetUpdate(true);
            }
        }
        public override void HideThePop() {
            // Deactivates only. The popup stays in PopupSystem's list and stays claimed, so
            // CheckNextPop can open it again later.
            this.m_isAnimating = false;
            this.gameObject.SetActive(false);
        }
        public override void TerminatePop() {
            // Removes itself before CheckNextPop, so the next front entry opens. Only after that
            // is this instance hidden and released for reuse.
            PopupSystem.Instance.RemovePopFromList(this);
            PopupSystem.Instance.CheckNextPop();
            this.HideThePop();
            this.m_isUsing = false;
            CameraManager.SetCameraBlur(false);
        }
        public override void OnShowActivePop() {
            this.gameObject.SetActive(true);
        }
        /// <summary>
        /// Plays the same exit animation as closing but ends in HideThePop, so the popup stays
        /// listed and claimed. The caller's callback is attached to the background fade, so it runs
        /// only when m_popBlackBg is set.
        /// </summary>
        public override void OnHidePop(System.Action onCompletedHideThePop) {
            this.m_isAnimating = true;
            switch (this.m_popAnimWindowStyle) {
            case PopupAnimWindowStyle.FROM_TOP:
                this.m_popMain.transform.DOLocalMove(UnityEngine.Vector3.up * CameraManager.Height, this.m_popupAnimDuration, false).SetEase(Ease.InBack).SetUpdate(true).OnComplete(this.HideThePop);
                break;
            case PopupAnimWindowStyle.FROM_CENTER:
                this.m_popMain.transform.DOScale(UnityEngine.Vector3.zero, this.m_popupAnimDuration).SetEase(Ease.InBack).SetUpdate(true).OnComplete(this.HideThePop);
                break;
            }
            if (this.m_popBlackBg != null) {
                UnityEngine.Color clearColor = this.m_popBlackBg.color;
                clearColor.a = 0f;
                Tween tween = DOTween.To(() => m_popBlackBg.color, x => m_popBlackBg.color = x, clearColor, m_popupAnimDuration).SetUpdate(true);
                if (onCompletedHideThePop != null) {
                    tween.OnComplete(delegate {
                        onCompletedHideThePop();
                    });
                }
            }
        }
        public override void OnAppearingDone() {
            this.m_isAnimating = false;
        }
        public override bool IsActive() {
            return this.gameObject.activeSelf;
        }
        public override void SetPopupAnimWindowStyle(PopupAnimWindowStyle style) {
            this.m_popAnimWindowStyle = style;
        }
        protected virtual bool IsInputAllow() {
            // Input is allowed only while no enter or exit tween is running.
            return !this.m_isAnimating;
        }
        protected virtual void OnCloseButtonClickListener() {
            if (this.IsInputAllow()) {
                this.CloseThePop();
            }
        }
        public override bool IsUsing() {
            return this.m_isUsing;
        }
    }
}
