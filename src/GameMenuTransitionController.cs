/*
 * Runs the screen flow around the game: menu, avatar selection, the powerup popup, an optional
 * interstitial ad, then the game, and back. It installs GameController's game-over listener, which
 * may offer one revive ad per round before committing the game over and showing the result popup
 * that credits coins. Two delegate lists let other components react: SubscribeObserverUI after
 * coin balances change, and SubscribeObserverPowerup once a round starts with its powerups stored.
 * It also handles the Escape key and reports eligible scores to a leaderboard.
 */
using Popup;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DarkTonic.MasterAudio;
using DG.Tweening;
using Firebase.Analytics;
using VoxelBusters.Utility;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.UI;
using Google2u;

public class GameMenuTransitionController : MonoBehaviour
{
    public RectTransform menuObjTop;
    /// <summary>
    /// Resting position of the top menu, captured in Start before HideGameMenu moves it.
    /// </summary>
    Vector3 menuObjTopLocalPosition;

    public GameController gameController;
    public MissileController missileController;
    public GameMenuController gameMenuController;

    [Header("UI Object Canvas")]
    public GameObject objectCanvasGame;
    public GameObject objectCanvasMenu;
    public GameObject objectCanvasPlay;
    public GameObject objectButtonPlay;
    public GameObject objectGameLogo;
    public GameObject objectAvatarSelection;
    /// <summary>
    /// Toggled by StartGame, so the first press opens avatar selection and the second continues to
    /// powerups.
    /// </summary>
    bool isShowAvatarSelection;

    AvatarSelectionController avatarSelectionController;

    public delegate void ObserverUI();
    public ObserverUI SubscribeObserverUI;
    public delegate void ObserverPowerup();
    public ObserverPowerup SubscribeObserverPowerup;

    /// <summary>
    /// True once a revive ad has been offered; cleared at game start and by GameController every
    /// few levels.
    /// </summary>
    bool hasShowAdsForRevive;


    // Start is called before the first frame update
    void Start()
    {
        avatarSelectionController = (AvatarSelectionController)FindObjectOfType(typeof(AvatarSelectionController));

        menuObjTopLocalPosition = menuObjTop.transform.localPosition;
        // Puts the menu one height above its resting spot at once, then tweens it back over 0.3
        // seconds so it slides in.
        HideGameMenu(false);
        ShowGameMenu(true);

        gameController.SetOnGameOverListener((score, level) =>
        {
            // A revive is offered only when an interstitial is already loaded, none has been
            // offered this round and the player is past level 1; otherwise the game over is
            // committed at once.
            if (hasVideoAds() && !hasShowAdsForRevive && level > 1)
            {
                hasShowAdsForRevive = true;
                var popup = PopupSystem.Instance.OpenPop(PopupType.WATCH_ADS, PopupInsertWindowStyle.DIRECT, PopupAnimWindowStyle.FROM_CENTER);
                var popupWatchAds = popup.GetComponent<PopupWatchAds>();
                popupWatchAds.SetCallbackWithResponse((bool watchAds) =>
                {
                    if (watchAds)
                    {
                        if (AdMobManager.Instance.GetStandardInterstitial.IsLoaded())
                        {
                            // The continue runs from the ad's completion callback, after a
                            // half-second delay.
                            AdMobManager.Instance.SetOnStandardAdsCallback(() =>
                            {
                                StartCoroutine(CoroutineGameContinue());
                            });

                            AdMobManager.Instance.GetStandardInterstitial.Show();
                        }
                    }
                    else
                    {
                        gameController.CommitGameOver();
                        StartCoroutine(ShowGameOverPopup(score));
                    }

                    // Runs after either answer in the popup.
                    AdController.Instance.Reset();
                });
            }
            else
            {
                gameController.CommitGameOver();
                StartCoroutine(ShowGameOverPopup(score));
            }
        });

        // Applies the saved music and sound settings to the audio buses.
        if(GameSaveManager.Instance.AppInfo.MUSIC)
        {
            MasterAudio.UnmuteBus("Music");
        }
        else
        {
            MasterAudio.MuteBus("Music");
        }

        if (GameSaveManager.Instance.AppInfo.SOUND)
        {
            MasterAudio.UnmuteBus("Sound");
        }
        else
        {
            MasterAudio.MuteBus("Sound");
        }
    }

    public void NewGameRound()
    {
        hasShowAdsForRevive = false;
    }

    IEnumerator CoroutineGameContinue()
    {
        yield return new WaitForSeconds(0.5f);
        gameController.CommitGameContinue();
        yield return null;
    }

    public void PushToObserverUI()
    {
        if(SubscribeObserverUI != null)
        {
            SubscribeObserverUI.Invoke();
        }
    }

    bool hasVideoAds()
    {
        // Revive availability depends on the same interstitial that is shown for the revive.
        return AdMobManager.Instance.GetStandardInterstitial.IsLoaded();
    }

    IEnumerator ShowGameOverPopup(int score)
    {
        Resources.UnloadUnusedAssets();
        // Waits in real time, so a zero timeScale does not hold back the popup.
        yield return new WaitForSecondsRealtime(0.5f);

        PostToOrdinary(score);
        var popup = PopupSystem.Instance.OpenPop(PopupType.GAME_OVER, PopupInsertWindowStyle.DIRECT, PopupAnimWindowStyle.FROM_CENTER);
        var gameOver = popup.GetComponent<PopupGameOver>();
        var highscore = ScoreManager.Instance.GetHighScore();
        // Coins earned equal the score, doubled with the extra-coin powerup: a score of 42 pays
        // 84.
        var newcoins = score;
        if (StaticManager.Instance.SELECTED_POWER_TYPES.Contains(Powerup.rowIds.ID_EXTRA_COIN))
        {
            newcoins *= 2;
        }

        // The popup receives the bank balance from before this round's coins are added.
        gameOver.SetTextUI(score, highscore, GameSaveManager.Instance.BankInfo.Coins, newcoins);

        //add the earned coins to the bank
        GameSaveManager.Instance.BankInfo.AddCoins(newcoins);

        // Lets subscribers redraw the new coin balance.
        PushToObserverUI();
    }

    public void StartGame()
    {
        // First press shows avatar selection; second press hides it, restarts the game and asks
        // for powerups.
        if (!isShowAvatarSelection)
        {
            isShowAvatarSelection = true;

            AnimationToAvatarSelection();
        }
        else
        {
            objectAvatarSelection.SetActive(false);
            gameController.Restart();

            isShowAvatarSelection = false;
            ChoosePowerup();
        }
    }

    //choose powerups, then start the game or go back to the menu
    public void ChoosePowerup()
    {
        objectAvatarSelection.SetActive(false);

        objectCanvasGame.SetActive(false);
        objectCanvasMenu.SetActive(false);
        objectCanvasPlay.SetActive(false);

        var popup = PopupSystem.Instance.OpenPop(PopupType.POWER, PopupInsertWindowStyle.RIGHT_AFTER_THIS, PopupAnimWindowStyle.FROM_CENTER);
        var popupPower = popup.GetComponent<PopupPower>();
        popupPower.SetOnStartCallback((value, rowId) =>
        {
            // The popup's list replaces the stored selection, which GameController and
            // GameMenuController read later; a false value returns to the menu.
            StaticManager.Instance.SELECTED_POWER_TYPES = rowId;
            if (value)
            {
                // An interstitial is shown before the game only when both ad managers report one
                // loaded; otherwise the game starts directly.
                if(AdController.Instance.IsLoaded())
                {
                    if (AdMobManager.Instance.GetStandardInterstitial.IsLoaded())
                    {
                        AdMobManager.Instance.SetOnStandardAdsCallback(() =>
                        {
                            StartCoroutine(CoroutineAnimationToGame());
                        });

                        AdMobManager.Instance.GetStandardInterstitial.Show();
                    }
                    else
                    {
                        AnimationToGame();
                    }
                }
                else
                {
                    AnimationToGame();
                }
            }
            else
            {
                GameMenu();
            }
        });
    }

    public void AnimationToAvatarSelection()
    {
        HideGameMenu(false);
        objectCanvasMenu.SetActive(false);
        objectGameLogo.SetActive(false);
        objectCanvasPlay.SetActive(false);
        missileController.gameObject.SetActive(false);
        objectAvatarSelection.SetActive(true);

        // Scrolls to the avatar chosen last time, which AnimationToGame stores.
        avatarSelectionController.SmoothScrollPosition(StaticManager.Instance.SELECTED_AVATAR_POSITION);
    }

    public void GameMenu()
    {
        // Going back to the menu drops the powerup selection and resets the game behind the menu.
        StaticManager.Instance.SELECTED_POWER_TYPES.Clear();
        gameController.Restart();

        isShowAvatarSelection = false;
        ShowGameMenu(false);
        objectCanvasGame.SetActive(false);
        objectCanvasMenu.SetActive(true);
        objectCanvasPlay.SetActive(true);
        objectGameLogo.SetActive(true);
    }

    IEnumerator CoroutineAnimationToGame()
    {
        yield return new WaitForSeconds(0.5f);
        AnimationToGame();
        yield return null;
    }

    void AnimationToGame()
    {
        FirebaseAnalytics.LogEvent("game", "level", ThemeManager.Instance.themeTypes.ToString());
        FirebaseAnalytics.LogEvent("game", "player", ThemeManager.Instance.playerThemeTypes.ToString());

        // Ads are requested at game start, and the revive offer is reset for the new game.
        AdMobManager.Instance.InitStandardVideoAds();
        AdMobManager.Instance.InitRewardVideoAds();
        hasShowAdsForRevive = false;

        // Restart must run before the HUD and the observers read the stored powerups; the observer
        // call makes GameController apply their multipliers.
        gameController.Restart();
        objectCanvasGame.SetActive(true);
        objectCanvasMenu.SetActive(false);
        objectCanvasPlay.SetActive(false);

        gameMenuController.SetGameUIWithPowerup();

        if(SubscribeObserverPowerup != null)
        {
            SubscribeObserverPowerup.Invoke();
        }

        missileController.gameObject.SetActive(true);

        // Remembers the avatar position for the next visit to avatar selection.
        StaticManager.Instance.SELECTED_AVATAR_POSITION = avatarSelectionController.GetCurrentAvatarPosition();

        //reached game lvl
        AdController.Instance.Step();



    }

    public void ShowGameMenu(bool animate)
    {
        if (animate)
        {
            DOTween.To(() => menuObjTop.localPosition, x => menuObjTop.localPosition = x, menuObjTopLocalPosition, 0.3f);
        }
        else
        {
            // Without animation the tween lasts 0.01 seconds, which is almost instant.
            DOTween.To(() => menuObjTop.localPosition, x => menuObjTop.localPosition = x, menuObjTopLocalPosition, 0.01f);
        }

    }

    public void HideGameMenu(bool animate)
    {
        if (animate)
        {
        }
        else
        {
            // Moves the menu up by its own height, out of view above its resting spot.
            Vector2 pos = menuObjTop.transform.localPosition;
            pos.y += menuObjTop.rect.height;
            menuObjTop.transform.localPosition = pos;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape closes the top popup first; otherwise it pauses during a game, or asks to
            // quit on the main menu.
            if (PopupSystem.Instance.HasAnyPopAppear())
            {
                PopupSystem.Instance.CloseFirstPopupWithButtonSimulate();
            }
            else if (objectCanvasGame.gameObject.activeSelf)
            {
                PopupSystem.Instance.OpenPop(PopupType.PAUSE, PopupInsertWindowStyle.DIRECT, PopupAnimWindowStyle.FROM_CENTER);
            }
            else if (objectGameLogo.gameObject.activeSelf)
            {
                string title_alert_locale = Google2u.StringTable.Instance.GetRow(Google2u.StringTable.rowIds.ID_CLOSE_GAME).GetStringData(GameConfig.APP_LOCALE);
                string msg_alert_locale = Google2u.StringTable.Instance.GetRow(Google2u.StringTable.rowIds.ID_CLOSE_GAME_DESCRIPTION).GetStringData(GameConfig.APP_LOCALE);
                string[] msg = new string[] { "Yes", "No" };

                NPBinding.UI.ShowAlertDialogWithMultipleButtons(title_alert_locale, msg_alert_locale, msg, (_buttonPressed) => {

                    // The callback compares the label of the pressed button, so "Yes" here must
                    // match the label passed in msg.
                    if (_buttonPressed.Equals("Yes"))
                    {
                        Application.Quit();
                    }

                });
            }
        }
    }

    public void PostToOrdinary(int score)
    {
        // Report score.
        if (NPBinding.GameServices.IsAvailable() && NPBinding.GameServices.LocalUser.IsAuthenticated)
        {
            // The reported value is the score followed by a suffix, which is "000" by default or
            // the entry stored for the upper-cased country code: a score of 42 with "000" becomes
            // 42000.
            string append_score = "000";
            if (StaticManager.Instance.countryCode != null && CountryManager.Instance.Countries.ContainsKey(StaticManager.Instance.countryCode.ToUpper()))
            {
                append_score = CountryManager.Instance.Countries.GetIfAvailable<string>(StaticManager.Instance.countryCode.ToUpper());
            }

            long tmp_score = long.Parse(score.ToString() + append_score);

            // Only rounds played without any powerup are sent to the leaderboard.
            if(StaticManager.Instance.SELECTED_POWER_TYPES != null && StaticManager.Instance.SELECTED_POWER_TYPES.Count <= 0)
               NPBinding.GameServices.ReportScoreWithGlobalID("OrdinaryRanking", tmp_score, (success, error) =>
               {
                    if (success)
                        Debug.Log(string.Format("New score= {0}.", score));
                    else
                        Debug.Log(string.Format("Error= {0}.", error.GetPrintableString()));
               });
        }
    }
}
