// The Unity scenes as the editor would save them: each object with the field values and button wiring its scripts use, in start order.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityStandardAssets.ImageEffects;
using static Make;

/// <summary>
/// Registers scene builders by name. Each builder creates its objects when HostPlayer calls it, so
/// all Assets fields must already be set.
/// </summary>
static class Scenes
{
    /// <summary>
    /// These names are the ones Main's argument and HostPlayer.LoadScene select. "Menu" builds only
    /// a MenuScene object.
    /// </summary>
    public static void Register()
    {
        HostPlayer.RegisterScene("Splash", Splash);
        HostPlayer.RegisterScene("Game", Game);
        HostPlayer.RegisterScene("Leaderboard", Leaderboard);
        HostPlayer.RegisterScene("Menu", () => Node("Menu").AddComponent<MenuScene>());
        HostPlayer.RegisterScene("LeaderboardTest", LeaderboardTest);
    }

    /// <summary>
    /// Fade-in 0.5, display 1 and fade-out 0.5 add up to 2 seconds in the splash values.
    /// </summary>
    static void Splash()
    {
        var splash = Node("Splash").AddComponent<SplashScreenController>();
        splash.m_sprite = splash.gameObject.AddComponent<SpriteRenderer>();
        splash.m_sprite.sprite = Sprite("splash");
        splash.m_fadeInSeconds = 0.5f;
        splash.m_displayInSeconds = 1f;
        splash.m_fadeOutSeconds = 0.5f;
    }

    /// <summary>
    /// Game, Leaderboard and LeaderboardTest call this first. It points the GameLoader at
    /// components on the Assets prefab roots and fails with a null reference if Assets.Register has
    /// not run.
    /// </summary>
    static void Loader()
    {
        var loader = Node("GameLoader").AddComponent<GameLoader>();
        loader.gameManager = Assets.gameManager.GetComponent<GameManager>();
        loader.scoreManager = Assets.scoreManager.GetComponent<ScoreManager>();
        loader.countryManager = Assets.countryManager.GetComponent<CountryManager>();
        loader.gameSaveManager = Assets.gameSaveManager.GetComponent<GameSaveManager>();
        loader.gameSoundManager = Assets.gameSoundManager.GetComponent<GameSoundManager>();
        loader.admobManager = Assets.admobManager.GetComponent<AdMobManager>();
    }

    /// <summary>
    /// The canvas is a 1080 by 1920 root tagged with KeyConfig's UI canvas tag.
    /// </summary>
    static Transform Canvas()
    {
        var canvas = UI("Canvas", null, 1080, 1920);
        canvas.tag = KeyConfig.TAG_UI_CANVAS;
        canvas.AddComponent<Canvas>();
        return canvas.transform;
    }

    /// <summary>
    /// Adds MainMenuPlayButton to a button wired to target's method. The button gets a Locked panel
    /// with a Cost label and an Unlocked panel.
    /// </summary>
    static MainMenuPlayButton PlayButton(Transform parent, UnityEngine.Object target, string method)
    {
        var play = Button("Play", parent, target, method).gameObject.AddComponent<MainMenuPlayButton>();
        play.uiLocked = UI("Locked", play.transform);
        play.tvCost = Label("Cost", play.uiLocked.transform);
        play.uiUnlocked = UI("Unlocked", play.transform);
        return play;
    }

    /// <summary>
    /// Objects are created first and cross-referenced afterward: loader, cameras, canvas, world
    /// controllers, HUD, menu, avatar selection, then the three menu controllers, with the HUD
    /// switched off at the end.
    /// </summary>
    static void Game()
    {
        Loader();
        // The "MainCamera" tag is the one Camera.main looks for. This camera also carries
        // BlurOptimized.
        var mainCamera = Node("Main Camera", null, typeof(Camera), typeof(BlurOptimized));
        mainCamera.tag = "MainCamera";
        Node("UI Camera", null, typeof(Camera)).tag = KeyConfig.TAG_UI_CAMERA;
        var canvas = Canvas();

        var background = Node("Background").AddComponent<BackgroundController>();
        background.gamebackgroundImage = background.gameObject.AddComponent<SpriteRenderer>();
        background.defaultMaterial = new Material(null);
        background.waterAnimatedShader = new Shader { name = "WaterAnimated" };
        background.galaxyBloomShader = new Shader { name = "GalaxyBloom" };
        background.breadboardAnimatedShader = new Shader { name = "BreadboardAnimated" };
        var world = Node("WorldParticles").AddComponent<WorldParticleController>();
        var coins = Node("Coins").AddComponent<CoinController>();
        coins.coinPrefab = Assets.coin;
        // Coins and missiles are parented under their controllers' own transforms.
        coins.coinContainer = coins.transform;
        var missiles = Node("Missiles").AddComponent<MissileController>();
        missiles.missilePrefab = Assets.missile;
        missiles.missileContainer = missiles.transform;
        missiles.missileBaseSprite = Node("MissileBase", missiles.transform).AddComponent<SpriteRenderer>();

        var hud = UI("Game", canvas, 1080, 1920);
        var game = Node("GameController").AddComponent<GameController>();
        game.playerPrefab = Assets.player;
        game.playerContainer = Node("Players").transform;
        game.missileController = missiles;
        game.coinController = coins;
        game.gamebackgroundController = background;
        game.worldParticleController = world;
        game.mainCamera = mainCamera.GetComponent<Camera>();
        game.coinParticleFx = Assets.coinParticle;
        // A full-screen 1080 by 1920 tap area gets its Image from Wire but no listener.
        game.btnDirection = Wire(UI("TapArea", hud.transform, 1080, 1920).AddComponent<CustomUIButtonTap>(), null, null);
        game.txtLevel = Label("Level", hud.transform);
        game.txtScore = Label("Score", hud.transform);
        game.txtHighscore = Label("Highscore", hud.transform);

        var menu = UI("Menu", canvas, 1080, 1920);
        var top = UI("Top", menu.transform, 1080, 200);
        // Logo and PlayPanel hang off the canvas, not Menu, so the transition controller receives
        // them in separate fields.
        var logo = UI("Logo", canvas, 600, 300);
        var playPanel = UI("PlayPanel", canvas);

        var selection = UI("AvatarSelection", canvas, 1080, 600).AddComponent<AvatarSelectionController>();
        var scroll = UI("Scroll", selection.transform, 1080, 300).AddComponent<AvatarScrollRect>();
        selection.scrollRect = scroll;
        selection.infiniteScroll = scroll.gameObject.AddComponent<UI_InfiniteScroll>();
        // The 2400 by 200 content starts shifted 50 units left, and the scroll rect scrolls it.
        selection.hlg = UI("Content", scroll.transform, 2400, 200).AddComponent<HorizontalLayoutGroup>();
        selection.hlg.transform.localPosition = new Vector3(-50, 0, 0);
        scroll.content = (RectTransform)selection.hlg.transform;
        selection.prefabItem = Assets.avatarItem;
        selection.centerPoint = UI("Center", selection.transform).transform;

        var gameMenu = Node("GameMenuController").AddComponent<GameMenuController>();
        var transition = Node("GameMenuTransitionController").AddComponent<GameMenuTransitionController>();
        var mainMenu = Node("MainMenuController").AddComponent<MainMenuController>();

        // There are two play buttons. The selection's button calls OnClickPlayButton on the
        // selection. The PlayPanel's button calls StartGame on the main menu, and both the menu
        // and the transition controller hold its object.
        selection.objectBtnPlay = PlayButton(selection.transform, selection, "OnClickPlayButton").gameObject;
        mainMenu.menuPlayBtn = PlayButton(playPanel.transform, mainMenu, "StartGame");
        mainMenu.objectBtnPlay = mainMenu.menuPlayBtn.gameObject;
        mainMenu.textCoinBank = Label("CoinBank", top.transform);
        mainMenu.textThemeName = Label("ThemeName", menu.transform);
        // Persistent listeners are matched by the method name string, so each string must equal a
        // method on mainMenu exactly as spelled.
        Button("Shop", top.transform, mainMenu, "OpenShops");
        Button("Settings", top.transform, mainMenu, "OpenSettings");
        Button("Prev", menu.transform, mainMenu, "PrevGameTheme");
        Button("Next", menu.transform, mainMenu, "NextGameTheme");
        Button("Leaderboard", menu.transform, mainMenu, "LaunchLeaderboard");
        Button("Achievements", menu.transform, mainMenu, "LaunchAcheivement");
        mainMenu.gameController = game;
        mainMenu.objectMainLogo = logo;
        mainMenu.avatarSelectionController = selection;

        Button("Pause", hud.transform, gameMenu, "OpenPause");
        // The score anchor is the same RectTransform as the HUD's score label.
        gameMenu.scoreObj = (RectTransform)game.txtScore.transform;
        gameMenu.powerupObj = UI("Powerups", hud.transform).transform;
        // Power-up icons come in a Single group with one image and a Two group with IconA and
        // IconB.
        var single = UI("Single", gameMenu.powerupObj);
        gameMenu.objPowerSingleIcon = single;
        gameMenu.powerupIcon = single.AddComponent<Image>();
        gameMenu.obj2Icons = UI("Two", gameMenu.powerupObj);
        gameMenu.powerupIconA = Add<Image>("IconA", gameMenu.obj2Icons.transform);
        gameMenu.powerupIconB = Add<Image>("IconB", gameMenu.obj2Icons.transform);
        gameMenu.power1 = Sprite("power-extra-life");
        gameMenu.power2 = Sprite("power-bullet-speed");
        gameMenu.power3 = Sprite("power-extra-coin");
        gameMenu.power4 = Sprite("power-move-speed");
        gameMenu.power5 = Sprite("power-number-bullet");
        // The HUD ends inactive, while Menu and the other canvas children stay active.
        hud.SetActive(false);

        transition.menuObjTop = (RectTransform)top.transform;
        transition.gameController = game;
        transition.missileController = missiles;
        transition.gameMenuController = gameMenu;
        transition.objectCanvasGame = hud;
        transition.objectCanvasMenu = menu;
        transition.objectCanvasPlay = playPanel;
        transition.objectButtonPlay = mainMenu.objectBtnPlay;
        transition.objectGameLogo = logo;
        transition.objectAvatarSelection = selection.gameObject;
    }

    /// <summary>
    /// Builds Friends and World scroll views, each with a List layout group, and a MyScore row laid
    /// out like Assets' ScoreRow. Two tabs call ShowFriendRank and ShowWorldRank, and each login
    /// panel has its own Login button.
    /// </summary>
    static void Leaderboard()
    {
        Loader();
        var canvas = Canvas();
        var board = Node("LeaderboardController").AddComponent<LeaderboardController>();
        board.scrollViewFacebook = UI("Friends", canvas, 1080, 1200);
        board.verticalLayoutGroupFacebook = UI("List", board.scrollViewFacebook.transform).AddComponent<VerticalLayoutGroup>();
        board.scrollViewGoogle = UI("World", canvas, 1080, 1200);
        board.verticalLayoutGroupGoogle = UI("List", board.scrollViewGoogle.transform).AddComponent<VerticalLayoutGroup>();
        var mine = UI("MyScore", canvas, 1080, 100);
        board.myScore = mine.AddComponent<ListItemScore>();
        board.myScore.imageBG = mine.AddComponent<Image>();
        board.myScore.txtNumber = Label("Number", mine.transform);
        board.myScore.txtName = Label("Name", mine.transform);
        board.myScore.txtScore = Label("Score", mine.transform);
        board.myScore.imageProfile = Add<Image>("Profile", mine.transform);
        board.prefabListItemScore = Assets.scoreRow;
        var friendTab = Button("FriendTab", canvas, board, "ShowFriendRank");
        var worldTab = Button("WorldTab", canvas, board, "ShowWorldRank");
        // For each tab, both the button's GameObject and its Image are stored.
        board.btnFriendRank = friendTab.gameObject;
        board.btnWorldRank = worldTab.gameObject;
        board.btnFriend = friendTab.image;
        board.btnWorld = worldTab.image;
        board.txtFriendRank = Title("Label", friendTab.transform, Google2u.StringTable.rowIds.ID_FRIEND_RANK);
        board.txtWorldRank = Title("Label", worldTab.transform, Google2u.StringTable.rowIds.ID_WORLD_RANK);
        board.panelLoginFacebook = UI("FacebookLogin", canvas);
        Button("Login", board.panelLoginFacebook.transform, board, "LoginFacebook");
        board.panelLoginGPS = UI("GPSLogin", canvas);
        Button("Login", board.panelLoginGPS.transform, board, "LoginGPS");
        board.colorHighlightedButton = Color.white;
        // Inactive buttons are grey at 0.5 and inactive text grey at 0.3; the highlighted ones are
        // white and black.
        board.colorInactiveButton = new Color(0.5f, 0.5f, 0.5f);
        board.colorHighlightedText = Color.black;
        board.colorInactiveText = new Color(0.3f, 0.3f, 0.3f);
        board.defaultProfileTex = Sprite("default-profile");
        Button("NativeLeaderboard", canvas, board, "ShowNativeLeaderboard");
        Button("Back", canvas, board, "BackToMainMenu");
        Node("IapTransactionController").AddComponent<IapTransactionController>();
    }

    static void LeaderboardTest()
    {
        Loader();
        var canvas = Canvas();
        // The component type is found by its name in the Game assembly at run time, so its fields
        // are set by name through Set and must match its field names.
        var test = Node("GPSLeaderboardTest").AddComponent(Type.GetType("GPSLeaderboardTest, Game"));
        var profiles = UI("Profiles", canvas, 1080, 1200);
        Set(test, "contentSizeFilter", profiles.AddComponent<ContentSizeFitter>());
        Set(test, "verticalLayoutGroup", profiles.AddComponent<VerticalLayoutGroup>());
        Set(test, "profilePrefab", Assets.profile);
        Set(test, "flag", Add<RawImage>("Flag", canvas));
    }
}
