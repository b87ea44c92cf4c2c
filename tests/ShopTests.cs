/*
 * Checks coin purchases in the shop. Without payment a purchase is reported FAILED and adds
 * nothing. With Billing's private paid flag set by reflection, a package's coins are added both
 * from the shop popup and from a purchase made straight through the billing binding.
 */
using System.Reflection;
using VoxelBusters.NativePlugins;
using Xunit;

public class ShopTests
{
    [Fact]
    public void AnUnpaidPurchaseAddsNothing()
    {
        var output = Play.Run("click Shop;wait 1;show;click Package1;wait 1;show");
        // Amounts are printed with thousands separators.
        Assert.Contains("PopupShop(Clone)/Main/Package1/Amount: 3,000", Play.Shown(output, 0));
        Assert.Contains("PopupShop(Clone)/Main/Package2/Amount: 10,000", Play.Shown(output, 0));
        Assert.Contains("PopupShop(Clone)/Main/Package3/Amount: 20,000", Play.Shown(output, 0));
        Assert.Contains("[billing] products coins_3000, coins_10000, coins_20000", output);
        // By default the purchase fails, so the shop stays open and the bank stays empty.
        Assert.Contains("[billing] buy coins_3000: FAILED", output);
        Assert.Contains("PopupShop(Clone)/Main/Package1", Play.Shown(output, 1));
        Assert.Contains("CoinBank: 000000", Play.Shown(output, 1));
    }

    [Fact]
    public void APaidPurchaseAddsItsPackageThroughTheShopAndTheTransactionController()
    {
        // Sets Billing's private static paid flag. The finally block clears it, because tests in
        // this process share it.
        var paid = typeof(Billing).GetField("paid", BindingFlags.NonPublic | BindingFlags.Static);
        paid.SetValue(null, true);
        try
        {
            InProcess.Game();
            var bank = GameSaveManager.Instance.BankInfo.Coins;
            InProcess.Click("Menu/Top/Shop");
            InProcess.Wait(1);
            InProcess.Click("PopupShop(Clone)/Main/Package2");
            InProcess.Wait(1);
            Assert.Equal(bank + 10000, GameSaveManager.Instance.BankInfo.Coins);
            // A paid purchase closes the shop and updates the menu's bank.
            Assert.Null(InProcess.Find<PopupShop>());
            Assert.Equal((bank + 10000).ToString("D6"), InProcess.Text("Menu/Top/CoinBank"));

            // Away from the menu and with no shop open, a purchase through the binding still adds
            // coins. Products[0] is coins_3000, so the total becomes bank + 10000 + 3000.
            UnityEngine.HostPlayer.LoadScene("Leaderboard");
            InProcess.Wait(1);
            NPBinding.Billing.BuyProduct(NPSettings.Billing.Products[0]);
            Assert.Equal(bank + 13000, GameSaveManager.Instance.BankInfo.Coins);
        }
        finally
        {
            paid.SetValue(null, false);
        }
    }
}
