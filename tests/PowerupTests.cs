/*
 * Checks the power-up choice before a round and the effect of each power-up in play. At most two
 * can be picked, and a second tap on one drops it. Start charges their total, or opens the shop
 * when the bank falls short. The in-process part reads missile, shield, speed and coin values from
 * a running round.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PowerupTests
{
    /// <summary>
    /// Path prefix of the power-up popup's controls.
    /// </summary>
    const string Popup = "PopupPower(Clone)/Main/";

    /// <summary>
    /// Commands that go from the menu to the power-up popup.
    /// </summary>
    const string ToPowerups = "click Play;wait 1;click AvatarSelection/Play;wait 1;";

    [Fact]
    public void UpToTwoAreChosenASecondTapRemovesOneAndStartPaysTheirTotal()
    {
        var save = Play.SaveWithBank(500);
        // Power3 is refused while two are chosen. Then Power2 is dropped and Power3 taken, so
        // Power1 and Power3 start the round.
        var output = Play.Run(ToPowerups + "click Power1;click Power2;click Power3;show;click Power2;click Power3;click Start;wait 1;show", save);
        var chosen = Play.Shown(output, 0);
        Assert.Contains(Popup + "Power1/Highlight [selected]", chosen);
        Assert.Contains(Popup + "Power2/Highlight [selected]", chosen);
        Assert.DoesNotContain(Popup + "Power3/Highlight", chosen);
        // An unchosen power-up shows its price, 130.
        Assert.Contains(Popup + "Power3/Coin/Cost: 130", chosen);
        Assert.Contains("Game/Powerups/Two/IconA [power-extra-life]", Play.Shown(output, 1));
        Assert.Contains("Game/Powerups/Two/IconB [power-extra-coin]", Play.Shown(output, 1));
        // 500 − 190 = 310 is the total paid. Power3 costs 130, which leaves 180 for Power1.
        Assert.Contains("\"Coins\":190", File.ReadAllText(Path.Combine(save, "GAME_SAVE_BANK.txt")));
    }

    [Fact]
    public void TooFewCoinsOpenTheShopNoneIsFreeAndCloseGoesBackToTheMenu()
    {
        var save = Play.SaveWithBank(100);
        // Bank 100 is too little for Power4, so Start opens the shop. Closing both popups returns
        // to the menu, and a second visit starts a round with no power-up.
        var output = Play.Run(ToPowerups + "click Power4;click Start;wait 1;show;click PopupShop(Clone)/Main/Close;wait 1;"
            + "click PopupPower(Clone)/Main/Close;wait 1;show;" + ToPowerups + "show;click Start;wait 1;show", save);
        Assert.Contains("PopupShop(Clone)/Main/Package1", Play.Shown(output, 0));
        Assert.Contains("Menu/ThemeName: GALAXY", Play.Shown(output, 1));
        // The earlier choice is not remembered.
        Assert.DoesNotContain("Highlight", Play.Shown(output, 2));
        Assert.Contains("Game/Level: 001", Play.Shown(output, 3));
        // A round with no power-ups shows no power-up panel and costs nothing, so the bank stays
        // at 100.
        Assert.DoesNotContain("Powerups", Play.Shown(output, 3));
        Assert.Contains("\"Coins\":100", File.ReadAllText(Path.Combine(save, "GAME_SAVE_BANK.txt")));
    }

    [Fact]
    public void EachPowerUpActsInPlay()
    {
        InProcess.Game();
        // Enough coins for any two power-ups.
        GameSaveManager.Instance.BankInfo.AddCoins(5000);
        InProcess.StartRound("Power2", "Power5");
        var missiles = InProcess.Find<MissileController>();
        // Level 1 already scales speed by 1.03 and the shot interval by 0.94. Power2 and Power5
        // add factors of 0.75 and 1.6 on top.
        Assert.Equal(GameConfig.DefaultMissileSpeed * 1.03f * 0.75f, missiles.missileSpeedTime, 3);
        Assert.Equal(GameConfig.DefaultMissileShootTime * 0.94f * 1.6f, missiles.shootTime, 3);

        InProcess.Game();
        InProcess.StartRound("Power1", "Power4");
        var player = InProcess.Find<PlayerController>();
        Assert.True(player.spriteShield.enabled);
        // With Power1 and Power4, the move speed is 1.2 times the default, and a shield is shown.
        Assert.Equal(GameConfig.DefaultPlayerMoveSpeed * 1.2f, Mathf.Abs(player.getSpeed), 3);
        InProcess.PlayUntil(() => !player.spriteShield.enabled);
        // The shield takes the first hit: the revive sound plays and the round goes on with no ad
        // offer.
        Assert.Contains("[audio] play player-revive", InProcess.Log);
        InProcess.Wait(1);
        Assert.False(InProcess.GameOver());
        Assert.Null(InProcess.Find<PopupWatchAds>());

        InProcess.Game();
        InProcess.StartRound("Power3");
        InProcess.PlayUntil(InProcess.GameOver, refuseRevive: true);
        var score = int.Parse(InProcess.Text("PopupGameOver(Clone)/Main/Score").Substring("SCORE ".Length));
        // With Power3, the coins earned are twice the score.
        Assert.Equal("+ " + (2 * score), InProcess.Text("PopupGameOver(Clone)/Main/NewCoins"));
    }
}
