// Stand-in for VoxelBusters Native Plugins' billing, native UI, sharing and rate-my-app: they log; purchases end FAILED.
using System;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public class Billing
    {
        // Always false: no purchase is ever paid. Only test code may set it, by reflection.
        private static bool paid;

        public static event Action<BillingProduct[], string> DidFinishRequestForBillingProductsEvent;
        public static event Action<BillingTransaction> DidFinishProductPurchaseEvent;

        public bool IsAvailable() => true;

        public bool CanMakePayments() => true;

        public void RequestForBillingProducts(BillingProduct[] products)
        {
            Debug.Log("[billing] products " + string.Join(", ", (products ?? new BillingProduct[0]).Select(p => p.ProductIdentifier)));
            DidFinishRequestForBillingProductsEvent?.Invoke(products, null);
        }

        public void BuyProduct(BillingProduct product)
        {
            var transaction = new BillingTransaction
            {
                ProductIdentifier = product.ProductIdentifier,
                TransactionState = paid ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED,
                VerificationState = paid ? eBillingTransactionVerificationState.SUCCESS : eBillingTransactionVerificationState.NOT_CHECKED
            };
            Debug.Log("[billing] buy " + product.ProductIdentifier + ": " + transaction.TransactionState);
            DidFinishProductPurchaseEvent?.Invoke(transaction);
        }
    }

    public class Sharing
    {
        public void ShowView(SocialShareSheet shareSheet, Action<eShareResult> onCompletion)
        {
            Debug.Log("[share] " + shareSheet.Text + " " + shareSheet.URL);
            onCompletion?.Invoke(eShareResult.CLOSED);
        }
    }

    public class Utility
    {
        public RateMyApp RateMyApp { get; } = new RateMyApp();
    }

    public class RateMyApp
    {
        public void AskForReviewNow() => Debug.Log("[rate] asked for a review");
    }

    // The host answers the open native dialog.
    public static class NativePluginsHost
    {
        static string[] buttons;
        static Action<string> pending;

        internal static void Open(string[] dialogButtons, Action<string> onCompletion)
        {
            buttons = dialogButtons;
            pending = onCompletion;
        }

        // Presses that button of the open dialog; false if no dialog is open or it has no such button.
        public static bool Answer(string button)
        {
            if (pending == null || Array.IndexOf(buttons, button) < 0)
            {
                return false;
            }
            Action<string> callback = pending;
            pending = null;
            buttons = null;
            callback(button);
            return true;
        }
    }
}

namespace VoxelBusters.NativePlugins.UI
{
    public class NativeUI
    {
        // Logs the dialog; it stays open until the host answers it (NativePluginsHost.Answer).
        public void ShowAlertDialogWithMultipleButtons(string title, string message, string[] buttons, Action<string> onCompletion)
        {
            Debug.Log("[dialog] " + title + ": " + message + " [" + string.Join("/", buttons) + "]");
            NativePluginsHost.Open(buttons, onCompletion);
        }

        public void SetPopoverPointAtLastTouchPosition()
        {
        }
    }
}
