/*
 * Declares the calls a popup window answers: setting up, readying, opening, hiding, closing and
 * destroying it; asking whether it is active or in use; choosing its animation style; and its
 * close-button hook.
 */
namespace Popup {
    public interface IPopupBase {
        void Init();

        void ReadyThePop();

        void OpenThePop();

        void CloseThePop();

        void CloseThePopImmediately();

        void DestroyThePop();

        void HideThePop();

        void TerminatePop();

        void OnShowActivePop();

        void OnHidePop(System.Action onCompletedHideThePop);

        void OnAppearingDone();

        bool IsActive();

        bool IsUsing();

        void SetPopupAnimWindowStyle(PopupAnimWindowStyle style);

        void DispatchButtonCloseListener();
    }
}
