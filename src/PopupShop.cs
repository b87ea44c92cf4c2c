/*
 * In-app coin shop with three packages whose coin amounts come from GameConfig. Init fills the
 * labels, shows the device activity indicator and asks the billing service for products. OnEnable
 * and OnDisable attach and detach the billing events that report back. Purchase buttons do nothing
 * until a product request has succeeded and payments are allowed. A verified, purchased
 * transaction credits coins by matching its product identifier against the configured product
 * list, then closes the shop and calls PushToObserverUI.
 */
using Popup;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class PopupShop : PopupMain
{
    public Button btnPackage1;
    public Button btnPackage2;
    public Button btnPackage3;

    public Text txtPackage1;
    public Text txtPackage2;
    public Text txtPackage3;

    /// <summary>
    /// Set only by a product request that returns without an error, and it gates all three purchase
    /// buttons.
    /// </summary>
    private bool hasProductFetched = false;

    public override void Init()
    {
        base.Init();

        // "###,###" adds group separators, so 12000 shows as "12,000", using the current culture's
        // separator.
        txtPackage1.text = GameConfig.SHOP_GAME_PACKAGE_1.ToString("###,###");
        txtPackage2.text = GameConfig.SHOP_GAME_PACKAGE_2.ToString("###,###");
        txtPackage3.text = GameConfig.SHOP_GAME_PACKAGE_3.ToString("###,###");

        btnPackage1.onClick.AddListener(OnPurchasePackage1);
        btnPackage2.onClick.AddListener(OnPurchasePackage2);
        btnPackage3.onClick.AddListener(OnPurchasePackage3);

        // Either billing callback hides the indicator again.
        ShowLoadingIndicator();

        // Request for products for their first availability.
        if (NPBinding.Billing.IsAvailable())
        {
            NPBinding.Billing.RequestForBillingProducts(NPSettings.Billing.Products);
        }
    }

    private void ShowLoadingIndicator()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        Handheld.StartActivityIndicator();
    }

    private void HideLoadingIndicator()
    {
        Handheld.StopActivityIndicator();
    }

    private BillingProduct GetProductByName(string name)
    {
        // Linear search by display name through the configured products. It returns null when
        // nothing matches, and the purchase buttons then do nothing.
        foreach (var current in NPSettings.Billing.Products)
        {
            if (current.Name.Equals(name))
            {
                return current;
            }
        }
        return null;
    }

    private void OnPurchasePackage1()
    {
        if (!this.hasProductFetched || !NPBinding.Billing.CanMakePayments())
        {
            return;
        }
        // Looks the product up by the name in GameConfig; the indicator stays up until the
        // purchase callback fires.
        BillingProduct productByName = this.GetProductByName(GameConfig.IAP_COIN_PACKAGE_1);
        if (productByName != null)
        {
            this.ShowLoadingIndicator();
            NPBinding.Billing.BuyProduct(productByName);
        }
    }

    private void OnPurchasePackage2()
    {
        if (!this.hasProductFetched || !NPBinding.Billing.CanMakePayments())
        {
            return;
        }
        BillingProduct productByName = this.GetProductByName(GameConfig.IAP_COIN_PACKAGE_2);
        if (productByName != null)
        {
            this.ShowLoadingIndicator();
            NPBinding.Billing.BuyProduct(productByName);
        }
    }

    private void OnPurchasePackage3()
    {
        if (!this.hasProductFetched || !NPBinding.Billing.CanMakePayments())
        {
            return;
        }
        BillingProduct productByName = this.GetProductByName(GameConfig.IAP_COIN_PACKAGE_3);
        if (productByName != null)
        {
            this.ShowLoadingIndicator();
            NPBinding.Billing.BuyProduct(productByName);
        }
    }

    /// <summary>
    /// Issues the same product request as Init, without showing the loading indicator.
    /// </summary>
    public void RequestBillingProducts()
    {
        NPBinding.Billing.RequestForBillingProducts(NPSettings.Billing.Products);
    }

    /// <summary>
    /// Handlers are attached on enable and detached on disable, so only an enabled shop receives
    /// billing results.
    /// </summary>
    private void OnEnable()
    {
        // Register for callbacks.
        Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishProductsRequest;
        Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
    }

    private void OnDisable()
    {
        // Remove all listeners.
        Billing.DidFinishRequestForBillingProductsEvent -= OnDidFinishProductsRequest;
        Billing.DidFinishProductPurchaseEvent -= OnDidFinishTransaction;
    }

    private void OnDidFinishProductsRequest(BillingProduct[] _regProductsList, string _error)
    {
        this.HideLoadingIndicator();
        if (_error != null)
        {
        }
        else
        {
            this.hasProductFetched = true;
        }
    }
    private void OnDidFinishTransaction(BillingTransaction _transaction)
    {
        this.HideLoadingIndicator();
        if (_transaction == null)
        {
        }
        else
        {
            // Coins are credited only when the transaction is both verified and purchased; any
            // other state changes nothing.
            if (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS && _transaction.TransactionState == eBillingTransactionState.PURCHASED)
            {
                string productIdentifier = _transaction.ProductIdentifier;
                // Packages are matched by position in NPSettings.Billing.Products: indices 0, 1
                // and 2 map to packages 1, 2 and 3, so that list's order must line up with the
                // GameConfig amounts.
                if (productIdentifier.Equals(NPSettings.Billing.Products[0].ProductIdentifier))
                {
                    GameSaveManager.Instance.BankInfo.AddCoins(GameConfig.SHOP_GAME_PACKAGE_1);
                }
                else if (productIdentifier.Equals(NPSettings.Billing.Products[1].ProductIdentifier))
                {
                    GameSaveManager.Instance.BankInfo.AddCoins(GameConfig.SHOP_GAME_PACKAGE_2);
                }
                else if (productIdentifier.Equals(NPSettings.Billing.Products[2].ProductIdentifier))
                {
                    GameSaveManager.Instance.BankInfo.AddCoins(GameConfig.SHOP_GAME_PACKAGE_3);
                }

                // Once a transaction succeeds, the shop closes even if the identifier matched none
                // of the three.
                CloseThePop();                
                StaticManager.Instance.GetGameMenuTransitionController().PushToObserverUI();
            }
        }
    }
}
