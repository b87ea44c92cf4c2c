/*
 * Credits purchased coins. While enabled, it listens for finished purchases and, for a verified
 * and purchased transaction, matches the product id against the first three configured billing
 * products to pick the coin package. UI observers are then notified so coin displays refresh.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class IapTransactionController : MonoBehaviour
{
    private void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable, so purchases that finish while this is
        // disabled are not handled here.
        Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
    }

    void OnDisable()
    {
        Billing.DidFinishProductPurchaseEvent -= OnDidFinishTransaction;
    }

    private void OnDidFinishTransaction(BillingTransaction _transaction)
    {
        if (_transaction != null)
        {
            BillingTransaction transaction = _transaction;
            if (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS)
            {
                if (_transaction.TransactionState == eBillingTransactionState.PURCHASED)
                {
                    string id = transaction.ProductIdentifier;
                    // Package order follows the product order in the billing settings; an
                    // unmatched id adds no coins but still notifies the UI.
                    if (id.Equals(NPSettings.Billing.Products[0].ProductIdentifier))
                    {
                        GameSaveManager.Instance.BankInfo.AddCoins(GameConfig.SHOP_GAME_PACKAGE_1);
                    }
                    else if (id.Equals(NPSettings.Billing.Products[1].ProductIdentifier))
                    {
                        GameSaveManager.Instance.BankInfo.AddCoins(GameConfig.SHOP_GAME_PACKAGE_2);
                    }
                    else if (id.Equals(NPSettings.Billing.Products[2].ProductIdentifier))
                    {
                        GameSaveManager.Instance.BankInfo.AddCoins(GameConfig.SHOP_GAME_PACKAGE_3);
                    }

                    // Skips the notification when no transition controller is available.
                    if (StaticManager.Instance.GetGameMenuTransitionController() != null)
                    {
                        StaticManager.Instance.GetGameMenuTransitionController().PushToObserverUI();
                    }
                }
            }
        }
    }
}
