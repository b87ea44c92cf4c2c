/*
 * Shows the end-of-run score, high score and coin totals, and offers restart, home and an
 * ad-funded coin bonus. Init wires the buttons and blanks the labels; the caller then passes
 * results through SetTextUI, which formats them and caches them in fields. When SetTextUI receives
 * a positive coin award, it starts AnimateNewCoin. That coroutine pops the "+N" label, then hands
 * off to AnimationTotalCoin so the award counts down while the total counts up. OnFreeBonus reuses
 * the cached score, high score and total to call SetTextUI again with the ad reward.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using Google2u;
using Popup;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class PopupGameOver : PopupMain
{
    public Button btnRestart;
    public Button btnHome;
    public Button btnFreeBonus;

    public Text txtScore;
    public Text txtHighscore;
    public Text txtTotalCoins;
    public Text txtNewCoins;

    /// <summary>
    /// These fields cache the last SetTextUI values. The coin tweens change newCoins and totalCoins
    /// in place, and OnFreeBonus reads the cached values back.
    /// </summary>
    private int score;
    private int highscore;
    private int newCoins;
    private int totalCoins;

    public override void Init()
    {
        btnRestart.onClick.AddListener(OnRestart);
        btnHome.onClick.AddListener(OnHome);
        btnFreeBonus.onClick.AddListener(OnFreeBonus);

        // All zeros show "00000" placeholders and start no animation, because the new-coin amount
        // is zero.
        SetTextUI(0, 0, 0, 0);
    }

    private void OnRestart()
    {
        if (IsAllowInteract)
        {
            // Closes first, then moves to the power-up selection step for a new run. The tap does
            // nothing while IsAllowInteract is false.
            CloseThePop();

            StaticManager.Instance.GetGameMenuTransitionController().ChoosePowerup();
        }
    }

    private void OnHome()
    {
        if (IsAllowInteract)
        {
            CloseThePop();

            StaticManager.Instance.GetGameMenuTransitionController().GameMenu();
        }
    }

    public override void CloseThePop()
    {
        base.CloseThePop();

        // Also removes the PAUSE entry from PopupSystem's list, so leaving game over by either
        // button clears the pause popup's entry as well.
        PopupSystem.Instance.RemovePopFromList(PopupType.PAUSE);
    }

    private void OnFreeBonus()
    {
        // Needs a loaded rewarded ad and a score above zero; otherwise the tap does nothing.
        if (AdMobManager.Instance.GetRewardInterstitial.IsLoaded() && score > 0)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("ads", "free_bonus", "accepted");

            // The button is disabled and grayed before the ad shows, so the bonus can be claimed
            // once per opening. ReadyThePop re-enables it the next time the popup opens.
            btnFreeBonus.enabled = false;
            btnFreeBonus.image.color = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1);

            AdMobManager.Instance.SetOnRewardCallback((reward) =>
            {
                // Reset AdController
                AdController.Instance.Reset();

                // A zero or negative reward amount falls back to 800 coins.
                if (reward.Amount <= 0)
                    reward.Amount = 800f;

                // Coins are banked before the labels animate. For example, with an 800 reward and
                // 1200 cached as the total, the popup shows "+ 800" and counts the total up to
                // 2000.
                GameSaveManager.Instance.BankInfo.AddCoins((int)reward.Amount);

                StaticManager.Instance.GetGameMenuTransitionController().PushToObserverUI();

                {
                    SetTextUI(score, highscore, totalCoins, (int)reward.Amount);
                }

            });

            // The callback is registered before Show, so it is in place when the reward arrives.
            AdMobManager.Instance.GetRewardInterstitial.Show();
        }
    }

    public void SetTextUI(int score, int highscore, int total_coins, int new_coins)
    {
        // D5 pads to at least five digits, so 42 becomes "00042"; larger values print in full.
        txtScore.text = string.Format(
            "{0} {1}",
            StringTable.Instance.GetRow(StringTable.rowIds.ID_SCORE).GetStringData(GameConfig.APP_LOCALE),
            score.ToString("D5"));

        txtHighscore.text = string.Format(
            "{0} {1}",
            StringTable.Instance.GetRow(StringTable.rowIds.ID_HIGHSCORE).GetStringData(GameConfig.APP_LOCALE),
            highscore.ToString("D5"));


        txtTotalCoins.text = string.Format(
            "{0}",
            total_coins.ToString("D5")
        );

        txtNewCoins.text = string.Format(
           "+ {0}",
            new_coins
       );

        this.score = score;
        this.highscore = highscore;
        this.totalCoins = total_coins;
        this.newCoins = new_coins;

        // Only a positive award animates; otherwise the labels stay static.
        if (new_coins > 0)
            StartCoroutine(AnimateNewCoin());
    }

    IEnumerator AnimateNewCoin()
    {
        var tempColor = txtNewCoins.color;
        // Multiplying by zero makes the color fully transparent, which hides the label for half a
        // second before it reappears.
        txtNewCoins.color = tempColor * 0;
        yield return new WaitForSeconds(0.5f);

        txtNewCoins.color = tempColor;
        txtNewCoins.transform.localScale = Vector3.one;

        // From() makes the tween start at double scale and shrink to the normal scale set just
        // above, over 0.4 seconds.
        DOTween.To(
            () => txtNewCoins.transform.localScale,
            x => txtNewCoins.transform.localScale = x, Vector3.one * 2, 0.4f)
            .From();

        yield return new WaitForSeconds(0.7f);

        // Counts newCoins down to zero over one second, rewriting the "+ N" label on each update.
        DOTween.To(
               () => newCoins,
               x => newCoins = x,
               0, 1f)
               .OnUpdate(UpdateNewCoinText);

        AnimationTotalCoin();
    }

    /// <summary>
    /// Runs two tweens at once. The first counts the total up. The second is a pulse of six
    /// 0.15-second yoyo loops, giving three grow-and-shrink cycles to 1.5x that end back at the
    /// starting scale.
    /// </summary>
    void AnimationTotalCoin()
    {
        // The end value is computed when the call is made. With a total of 1200 and an award of
        // 800, the label counts from 01200 to 02000 over one second.
        DOTween.To(
               () => totalCoins,
               x => totalCoins = x,
               totalCoins + newCoins, 1f)
               .OnUpdate(UpdateTotalCoinText);

        // Blink
        DOTween
            .To(() => txtTotalCoins.transform.localScale, x => txtTotalCoins.transform.localScale = x, Vector3.one * 1.5f, 0.15f)
            .SetLoops(6, LoopType.Yoyo);
    }

    private void UpdateNewCoinText()
    {
        txtNewCoins.text = string.Format("+ {0}", newCoins);
    }

    private void UpdateTotalCoinText()
    {
        txtTotalCoins.text = string.Format("{0}", totalCoins.ToString("D5"));
    }

    public override void ReadyThePop()
    {
        base.ReadyThePop();

        // Bonus availability is decided once per opening, from whether a rewarded ad is loaded at
        // that moment.
        if (AdMobManager.Instance.GetRewardInterstitial.IsLoaded())
        {
            btnFreeBonus.enabled = true;
            btnFreeBonus.image.color = Color.white;
        }
        else
        {
            btnFreeBonus.enabled = false;
            btnFreeBonus.image.color = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1);
        }
    }
}
