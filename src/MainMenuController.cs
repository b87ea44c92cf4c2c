/*
 * Main menu: shows the coin balance, a bobbing logo and a carousel of five themes, each with its
 * own music, lock state and price. Switching theme updates ThemeManager, asks GameController to
 * apply it, then refreshes the lock display, music and avatar selection, and pops the play button
 * in. StartGame either starts play on an unlocked theme or spends coins to unlock it. After a
 * purchase the coin text is refreshed through the observer event that Start subscribes to.
 */
using UnityEngine;
using Popup;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using Firebase.Analytics;

public class MainMenuController : MonoBehaviour {
	public GameController gameController;
	public GameObject objectBtnPlay;
	public GameObject objectMainLogo;
	public AvatarSelectionController avatarSelectionController;
	public MainMenuPlayButton menuPlayBtn;

	public Text textThemeName;

	public Text textCoinBank;
	void Start () {
		Vector3 logoFirstPos = objectMainLogo.transform.localPosition;
		logoFirstPos.y += 0.3f;
		// Moves the logo 0.3 units up over one second with an ease-out curve, looping forever back
		// and forth.
		DOTween.To(()=> objectMainLogo.transform.localPosition, x=> objectMainLogo.transform.localPosition = x, logoFirstPos,1f).SetEase(Ease.OutQuad).SetLoops(-1,LoopType.Yoyo);

		CheckThemeLockStatus(ThemeManager.Instance.themeTypes);
		PlayThemeMusic(ThemeManager.Instance.themeTypes);

		avatarSelectionController.gameObject.SetActive(false);
		OnReceivedObserverUI();
		// The coin text is set once directly, then again each time the transition controller
		// pushes an observer update, for example after a purchase in StartGame.
		StaticManager.Instance.GetGameMenuTransitionController().SubscribeObserverUI += OnReceivedObserverUI;
	}

	public void OnReceivedObserverUI(){
		// Pads the coin count to six digits, so 42 coins show as "000042".
		textCoinBank.text = string.Format("{0}",GameSaveManager.Instance.BankInfo.Coins.ToString("D6"));
	}
	
	public void LaunchLeaderboard()
	{		
        SceneManager.LoadScene("Leaderboard");
		// SceneManager.LoadScene finishes the switch later in the frame, so this log call still
		// runs after it.
		FirebaseAnalytics.LogEvent("game", "navigation", "leaderboard");
    }
	
	public void LaunchAcheivement()
	{	
		FirebaseAnalytics.LogEvent("game", "navigation", "achievement");
		NPBinding.GameServices.ShowAchievementsUI((_error)=>{
			Debug.Log("Achievements view dismissed.");
			if (!string.IsNullOrEmpty(_error))
			{
				Debug.Log("Error= "+_error.GetPrintableString()+".");
			}
		});
	}
	
	public void OpenSettings()
	{
		PopupSystem.Instance.OpenPop(PopupType.SETTINGS, PopupInsertWindowStyle.RIGHT_AFTER_THIS, PopupAnimWindowStyle.FROM_CENTER);
	}


	public void OpenShops()
	{		
		FirebaseAnalytics.LogEvent("game", "navigation", "shop");
		PopupSystem.Instance.OpenPop(PopupType.SHOP, PopupInsertWindowStyle.RIGHT_AFTER_THIS, PopupAnimWindowStyle.FROM_CENTER);
	}
	
	/// <summary>
	/// Steps one place back through the cycle A-B-C-D-E, wrapping from A to E. A value not listed
	/// falls back to A.
	/// </summary>
	public void PrevGameTheme()
	{
		Google2u.Theme.rowIds targetTheme = Google2u.Theme.rowIds.ID_THEME_A;
		switch (ThemeManager.Instance.themeTypes) {
		case Google2u.Theme.rowIds.ID_THEME_A:
			targetTheme = Google2u.Theme.rowIds.ID_THEME_E;
			break;
		case Google2u.Theme.rowIds.ID_THEME_B:
			targetTheme = Google2u.Theme.rowIds.ID_THEME_A;
			break;
		case Google2u.Theme.rowIds.ID_THEME_C:
			targetTheme = Google2u.Theme.rowIds.ID_THEME_B;
			break;
		case Google2u.Theme.rowIds.ID_THEME_D:
			targetTheme = Google2u.Theme.rowIds.ID_THEME_C;
			break;
		case Google2u.Theme.rowIds.ID_THEME_E:
			targetTheme = Google2u.Theme.rowIds.ID_THEME_D;
			break;
		}
		ThemeManager.Instance.backgroundThemeTypes = targetTheme;
		ThemeManager.Instance.themeTypes = targetTheme;
		gameController.RevokeGameTheme();
		// themeTypes is assigned again after RevokeGameTheme, so it holds the target whatever that
		// call leaves behind.
		ThemeManager.Instance.themeTypes = targetTheme;
		CheckThemeLockStatus(targetTheme);
		PlayThemeMusic(targetTheme);
		avatarSelectionController.SetTheme(targetTheme);
		AnimatePlayButton();
	}
	
	/// <summary>
	/// Steps one place forward through the same cycle, wrapping from E to A. The rest of the method
	/// mirrors PrevGameTheme.
	/// </summary>
	public void NextGameTheme()
	{
		Google2u.Theme.rowIds targetTheme = Google2u.Theme.rowIds.ID_THEME_A;
		switch (ThemeManager.Instance.themeTypes) {
		case Google2u.Theme.rowIds.ID_THEME_A:
			targetTheme = Google2u.Theme.rowIds.ID_THEME_B;
			break;
		case Google2u.Theme.rowIds.ID_THEME_B:
			targetTheme = Google2u.Theme.rowIds.ID_THEME_C;
			break;
		case Google2u.Theme.rowIds.ID_THEME_C:
			targetTheme = Google2u.Theme.rowIds.ID_THEME_D;
			break;
		case Google2u.Theme.rowIds.ID_THEME_D:
			targetTheme = Google2u.Theme.rowIds.ID_THEME_E;
			break;
		case Google2u.Theme.rowIds.ID_THEME_E:
			targetTheme = Google2u.Theme.rowIds.ID_THEME_A;
			break;
		}
		ThemeManager.Instance.backgroundThemeTypes = targetTheme;
		ThemeManager.Instance.themeTypes = targetTheme;
		gameController.RevokeGameTheme();
		ThemeManager.Instance.themeTypes = targetTheme;
		CheckThemeLockStatus(targetTheme);
		PlayThemeMusic(targetTheme);
		avatarSelectionController.SetTheme(targetTheme);
		AnimatePlayButton();
	}

	/// <summary>
	/// Updates the play button's lock state and price, and the theme name, only when a save entry
	/// exists for the theme; otherwise the display keeps the previous theme's values.
	/// </summary>
	private void CheckThemeLockStatus(Google2u.Theme.rowIds themeType)
	{
		ThemeModel themeSave = GameUtils.GetThemeSaveByRowId(themeType);
		Google2u.ThemeRow themeRow=  Google2u.Theme.Instance.GetRow(themeType);
		if(themeSave != null)
		{
			menuPlayBtn.SetLock(themeSave.Locked,themeRow._Cost);
			textThemeName.text = themeRow._Name.ToUpper();
		}
	}
	private void PlayThemeMusic(Google2u.Theme.rowIds themeType)
	{
		GameSoundManager.Instance.PlayThemeMusic(themeType);
	}
	
	private void AnimatePlayButton()
	{
		
		objectBtnPlay.transform.localScale = Vector3.zero;
		DOTween.To(()=> objectBtnPlay.transform.localScale, x=> objectBtnPlay.transform.localScale = x, Vector3.one, 0.3f).SetEase(Ease.OutBack);
	}

	/// <summary>
	/// A locked theme does not start play. A successful purchase only unlocks it and refreshes the
	/// UI, so the player presses play again to start.
	/// </summary>
	public void StartGame()
	{
		ThemeModel themeSave = GameUtils.GetThemeSaveByRowId(ThemeManager.Instance.themeTypes);
		Google2u.ThemeRow themeRow=  Google2u.Theme.Instance.GetRow(ThemeManager.Instance.themeTypes);
		if(!themeSave.Locked)
		{
			StaticManager.Instance.GetGameMenuTransitionController().StartGame();
		}
		else
        {
            // PurchaseItem decides whether the balance covers _Cost; when it returns false, the
            // more-coins popup opens instead.
            if(GameSaveManager.Instance.BankInfo.PurchaseItem(themeRow._Cost))
            {
                GameSaveManager.Instance.ThemeInfo.PurchaseTheme(themeSave.RowId);
                // This notifies observers, including OnReceivedObserverUI, so the coin text shows
                // the reduced balance.
                StaticManager.Instance.GetGameMenuTransitionController().PushToObserverUI();
                CheckThemeLockStatus(themeSave.RowId);
                // Each purchased theme except B records progress on one matching achievement.
                switch (themeSave.RowId)
                {
                    case Google2u.Theme.rowIds.ID_THEME_A :
                        GameSaveManager.Instance.GameAchievementInfo.TrackAchievement(GameConfig.SEA_AQUARIUM_THEME,1);
                        break;
                    case Google2u.Theme.rowIds.ID_THEME_B :
                        break;
                    case Google2u.Theme.rowIds.ID_THEME_C :
                        GameSaveManager.Instance.GameAchievementInfo.TrackAchievement(GameConfig.RAINBOW_DONUT_THEME,1);
                        break;
                    case Google2u.Theme.rowIds.ID_THEME_D :
                        GameSaveManager.Instance.GameAchievementInfo.TrackAchievement(GameConfig.SUPERHERO_THEME,1);
                        break;
                    case Google2u.Theme.rowIds.ID_THEME_E :
                        GameSaveManager.Instance.GameAchievementInfo.TrackAchievement(GameConfig.PAC_BOT_THEME,1);
                        break;
                }

            }
            else
            {
                PopupSystem.Instance.OpenPop(PopupType.MORE_COINS,PopupInsertWindowStyle.RIGHT_AFTER_THIS,PopupAnimWindowStyle.FROM_CENTER);
            }
		}
	}
}
