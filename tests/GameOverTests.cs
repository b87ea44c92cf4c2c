/*
 * Plays whole rounds in process to the game-over popup and checks what it settles. The round's
 * coins go to the bank, and a new high score is stored, shown and posted to both rankings and to
 * analytics. The free bonus pays the rewarded video's amount, or the popup's own bonus when the
 * video pays nothing. From level two, a revive is offered that continues the round once, while
 * refusing it ends the round. Singletons outlive each test, so shared values set here are restored
 * in finally blocks.
 */
using UnityEngine;
using Xunit;

public class GameOverTests
{
    /// <summary>
    /// Reads the live bank, which persists across InProcess.Game calls.
    /// </summary>
    static int Bank { get { return GameSaveManager.Instance.BankInfo.Coins; } }

    [Fact]
    public void TheRoundsCoinsGoToTheBankAndANewHighScoreIsKeptAndPosted()
    {
        InProcess.Game();
        // Zeroes the stored high score so that any positive round score is a new high score.
        PlayerPrefs.SetInt(KeyConfig.HIGH_SCORE, 0);
        var bank = Bank;
        InProcess.StartRound();
        InProcess.PlayUntil(InProcess.GameOver, refuseRevive: true);
        // The label reads "SCORE n", so the prefix is cut before parsing.
        var score = int.Parse(InProcess.Text("PopupGameOver(Clone)/Main/Score").Substring("SCORE ".Length));
        Assert.True(score > 0);
        Assert.Equal("HIGHSCORE " + score.ToString("D5"), InProcess.Text("PopupGameOver(Clone)/Main/Highscore"));
        // The coins reach the bank as soon as the popup appears, before the popup's counter has
        // finished.
        Assert.Equal(bank + score, Bank);
        // The TotalCoins label counts up, so it only shows the full total after some seconds.
        InProcess.Wait(4);
        Assert.Equal((bank + score).ToString("D5"), InProcess.Text("PopupGameOver(Clone)/Main/TotalCoins"));
        Assert.Equal(score, PlayerPrefs.GetInt(KeyConfig.HIGH_SCORE, 0));
        // No location is set in process, so the score carries 000 as its country digits.
        Assert.Contains("[gameservices] score " + score + "000 on WorldRanking", InProcess.Log);
        Assert.Contains("[gameservices] score " + score + "000 on OrdinaryRanking", InProcess.Log);
        Assert.Contains("[analytics] post_score score=" + score, InProcess.Log);

        InProcess.Click("PopupGameOver(Clone)/Main/Home");
        InProcess.Wait(1);
        Assert.True(InProcess.Find<UnityEngine.UI.Text>("Menu/ThemeName").isActiveAndEnabled);
        // The menu pads the bank to six digits where the popup uses five.
        Assert.Equal((bank + score).ToString("D6"), InProcess.Text("Menu/Top/CoinBank"));
    }

    [Fact]
    public void FreeBonusShowsTheRewardedVideoAndAddsItsReward()
    {
        InProcess.Game();
        InProcess.StartRound();
        InProcess.PlayUntil(InProcess.GameOver, refuseRevive: true);
        InProcess.Wait(4);
        var bank = Bank;
        // The rewarded video pays MobileAdsHost.RewardAmount, which is 100 here.
        InProcess.Click("PopupGameOver(Clone)/Main/FreeBonus");
        Assert.Equal(bank + 100, Bank);
        InProcess.Wait(4);
        Assert.Equal((bank + 100).ToString("D5"), InProcess.Text("PopupGameOver(Clone)/Main/TotalCoins"));
        InProcess.Click("PopupGameOver(Clone)/Main/Restart");
        InProcess.Wait(1);
        Assert.NotNull(InProcess.Find<PopupPower>());

        // A reward of no coins gives the bonus the popup shows.
        GoogleMobileAds.Api.MobileAdsHost.RewardAmount = 0;
        try
        {
            InProcess.Game();
            InProcess.StartRound();
            InProcess.PlayUntil(InProcess.GameOver, refuseRevive: true);
            InProcess.Wait(4);
            bank = Bank;
            InProcess.Click("PopupGameOver(Clone)/Main/FreeBonus");
            Assert.Equal(bank + 800, Bank);
        }
        finally
        {
            // Puts back the default of 100, since later tests share this static.
            GoogleMobileAds.Api.MobileAdsHost.RewardAmount = 100;
        }
    }

    [Fact]
    public void FromLevelTwoARevivedRoundGoesOnOnceAndARefusedOneEnds()
    {
        InProcess.Game();
        InProcess.StartRound();
        // Reaches level 2 safely, because the revive offer only comes from there.
        InProcess.ClearRing();
        InProcess.PlayUntil(() => InProcess.Find<PopupWatchAds>() != null);
        var level = InProcess.Text("Game/Level");
        InProcess.Click("PopupWatchAds(Clone)/Main/Yes");
        InProcess.Wait(1);
        Assert.Contains("[audio] play player-revive", InProcess.Log);
        Assert.False(InProcess.GameOver());
        // A revive continues the same round at the same level.
        Assert.Equal(level, InProcess.Text("Game/Level"));
        InProcess.PlayUntil(() => InProcess.GameOver() || InProcess.Find<PopupWatchAds>() != null);
        // Once used, the revive is not offered again before level 3. The round may also simply
        // end.
        Assert.True(InProcess.GameOver() || int.Parse(InProcess.Text("Game/Level")) >= 3, "offered again only after a third level");

        InProcess.Game();
        InProcess.StartRound();
        InProcess.ClearRing();
        InProcess.PlayUntil(() => InProcess.Find<PopupWatchAds>() != null);
        // Refusing the revive ends the round at once.
        InProcess.Click("PopupWatchAds(Clone)/Main/No");
        InProcess.Wait(1);
        Assert.True(InProcess.GameOver());
    }
}
