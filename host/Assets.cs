// The project's prefabs and Resources as the Unity project holds them; every picture, sound and shader is a blank placeholder.
using System.Collections.Generic;
using Google2u;
using Popup;
using UnityEngine;
using UnityEngine.UI;
using static Make;

/// <summary>
/// Holds the prefab roots that Register builds. Scenes.Loader and the scene builders read these
/// fields, so they stay null until Register's build callback has run. Program.Start calls Register
/// before Scenes.Register for that reason.
/// </summary>
static class Assets
{
    /// <summary>
    /// Each manager prefab is a node carrying one component. Scenes.Loader reaches that component
    /// through GetComponent on these roots.
    /// </summary>
    public static GameObject gameManager, scoreManager, countryManager, gameSaveManager, gameSoundManager, admobManager;
    /// <summary>
    /// Player sets player; Pieces sets the other six. The Game and Leaderboard scenes read them as
    /// prefab references.
    /// </summary>
    public static GameObject player, coin, missile, coinParticle, avatarItem, scoreRow, profile;
    /// <summary>
    /// Theme letters are indexed by theme number 0 to 4, and Themed and PlayerPfx build paths and
    /// asset names from them. Theme 2 gives "C", so its background resource path is
    /// "Textures/Themes/ThemeC/themeC_bg01".
    /// </summary>
    public static readonly string[] Themes = { "A", "B", "C", "D", "E" };

    /// <summary>
    /// All building runs inside the callback handed to HostPlayer.Build, in this order: managers,
    /// sound manager, Player, Pieces, Themed and Popups.
    /// </summary>
    public static void Register()
    {
        HostPlayer.Build(() =>
        {
            gameManager = Prefab(Node("GameManager", null, typeof(GameManager)));
            scoreManager = Prefab(Node("ScoreManager", null, typeof(ScoreManager)));
            countryManager = Prefab(Node("CountryManager", null, typeof(CountryManager)));
            gameSaveManager = Prefab(Node("GameSaveManager", null, typeof(GameSaveManager)));
            admobManager = Prefab(Node("AdMobManager", null, typeof(AdMobManager)));
            // The sound manager is built by AddComponent rather than through Node's component
            // list, because its five theme clip fields must be set before Prefab is called. Each
            // clip carries only a name.
            var sound = Node("GameSoundManager").AddComponent<GameSoundManager>();
            sound.THEME_A_MUSIC = new AudioClip { name = "water-loop" };
            sound.THEME_B_MUSIC = new AudioClip { name = "galaxy-loop" };
            sound.THEME_C_MUSIC = new AudioClip { name = "desert-loop" };
            sound.THEME_D_MUSIC = new AudioClip { name = "hero-loop1" };
            sound.THEME_E_MUSIC = new AudioClip { name = "pac-bot" };
            gameSoundManager = Prefab(sound.gameObject);
            Player();
            Pieces();
            Themed();
            Popups();
        });
    }

    /// <summary>
    /// The root carries the controller, a collider of radius 0.5 and a Rigidbody2D. The
    /// controller's visual parts sit on children it references: a "Sprite" child with renderer,
    /// animator and IdleScale, a "Shield" child and a "Particles" container.
    /// </summary>
    static void Player()
    {
        var root = Node("Player");
        var controller = root.AddComponent<PlayerController>();
        root.AddComponent<CircleCollider2D>().radius = 0.5f;
        root.AddComponent<Rigidbody2D>();
        var body = Node("Sprite", root.transform);
        controller.mainSpriteRenderer = body.AddComponent<SpriteRenderer>();
        controller.spriteAnimator = body.AddComponent<Animator>();
        controller.idleScale = body.AddComponent<IdleScale>();
        controller.idleScale.baseScale = Vector3.one;
        controller.idleScale.duration = 0.5f;
        // IdleScale gets base scale 1, a 0.5 duration and a 1.1 by 0.9 factor. These are passed on
        // as they are.
        controller.idleScale.scaleFactor = new Vector2(1.1f, 0.9f);
        var shield = Node("Shield", root.transform).AddComponent<SpriteRenderer>();
        // The shield sits 0.4 units along local x from the player's center.
        shield.transform.localPosition = new Vector3(0.4f, 0, 0);
        shield.sprite = Sprite("shield");
        controller.spriteShield = shield;
        controller.particleContainer = Node("Particles", root.transform).transform;
        player = Prefab(root);
    }

    static void Pieces()
    {
        coin = Node("Coin");
        coin.AddComponent<SpriteRenderer>().sprite = Sprite("coin");
        coin.AddComponent<CircleCollider2D>().radius = 0.4f;
        Prefab(coin);

        missile = Node("Missile");
        // The Missile component's spriteMissile is the SpriteRenderer added on the same object.
        missile.AddComponent<Missile>().spriteMissile = missile.AddComponent<SpriteRenderer>();
        missile.AddComponent<CircleCollider2D>().radius = 0.3f;
        Prefab(missile);

        // CoinPfx is a bare particle system. Hit-Pfx also gets DespawnParticle with time 3 and is
        // stored only as a resource at the ResourcesConfig path, not in a field.
        coinParticle = Prefab(Node("CoinPfx", null, typeof(ParticleSystem)));
        var hit = Node("Hit-Pfx", null, typeof(ParticleSystem));
        hit.AddComponent<DespawnParticle>().time = 3f;
        HostPlayer.Resource(ResourcesConfig.PREFAB_PATH_AVATAR_HIT_EFFECT, Prefab(hit));

        // The avatar item is a 200 by 200 UI node whose AvatarObject points at its own Image.
        var item = UI("AvatarItem", null, 200, 200);
        item.AddComponent<AvatarObject>().image = item.AddComponent<Image>();
        avatarItem = Prefab(item);

        // A 600 by 80 row holds three labels and a Profile image as children, with the background
        // Image on the row itself. Scenes.Leaderboard builds its MyScore row with the same child
        // names.
        var row = UI("ScoreRow", null, 600, 80);
        var score = row.AddComponent<ListItemScore>();
        score.imageBG = row.AddComponent<Image>();
        score.txtNumber = Label("Number", row.transform);
        score.txtName = Label("Name", row.transform);
        score.txtScore = Label("Score", row.transform);
        score.imageProfile = Add<Image>("Profile", row.transform);
        scoreRow = Prefab(row);

        // This card is read only by the LeaderboardTest scene, which hands it to the test
        // component as profilePrefab.
        var card = UI("Profile", null, 600, 80);
        var ui = card.AddComponent<ProfileUI>();
        ui.label = Label("Label", card.transform);
        ui.texture = Add<RawImage>("Picture", card.transform);
        profile = Prefab(card);

        // These textures come from Make.Texture at 64 by 64 and are reachable only through the
        // given resource paths.
        HostPlayer.Resource("Textures/Country/flags-mini/my", Texture("flag-my"));
        HostPlayer.Resource("Textures/Displacements/WaterAnimatedDisplacement", Texture("WaterAnimatedDisplacement"));
        HostPlayer.Resource("Textures/Displacements/themeE_bg02", Texture("themeE_bg02"));
    }

    /// <summary>
    /// Each of the five themes gets six avatar sprites, a background sprite, a player animator
    /// controller, a ThemeAssetUtil prefab and particle prefabs. After the loop, one
    /// ThemeAvatarController prefab holds all five avatar lists.
    /// </summary>
    static void Themed()
    {
        var avatars = Node("ThemeAvatars").AddComponent<ThemeAvatarController>();
        // List index equals the theme number, the same index used for Themes.
        var lists = new List<AvatarSpriteIdModel>[5];
        for (int t = 0; t < 5; t++)
        {
            var theme = Themes[t];
            lists[t] = new List<AvatarSpriteIdModel>();
            for (int a = 0; a < 6; a++)
            {
                // Row ids are taken six per theme, in theme order. Theme 1 ("B") with avatar 2
                // gives row 1*6+2 = 8. Each sprite is named after that row's _Prefab value.
                var id = (ThemeAvatar.rowIds)(t * 6 + a);
                lists[t].Add(new AvatarSpriteIdModel { sprite = Sprite(ThemeAvatar.Instance.GetRow(id)._Prefab), rowId = id });
            }
            HostPlayer.Resource("Textures/Themes/Theme" + theme + "/theme" + theme + "_bg01", Sprite("theme" + theme + "_bg01"));
            HostPlayer.Resource("Animations/Players/Theme" + theme + "/PlayerTheme" + theme, new RuntimeAnimatorController { name = "PlayerTheme" + theme });
            // A fresh ThemeAssetUtil node is made per theme, so five separate prefabs are
            // registered, one under each theme's path.
            var util = Node("ThemeAssetUtil").AddComponent<ThemeAssetUtil>();
            util.spriteCoin = Sprite("theme" + theme + "_coin");
            util.spriteMissile = Sprite("theme" + theme + "_missile");
            util.spriteBaseMissile = Sprite("theme" + theme + "_base");
            HostPlayer.Resource("Textures/Themes/Theme" + theme + "/ThemeAssetUtil", Prefab(util.gameObject));
            // Theme 0 uses a different path and name, "Prefabs/Particles/ThemeA/PlayerBubble".
            // Themes 1 to 4 use "Prefabs/Particles/Theme{letter}/PlayerPfx".
            HostPlayer.Resource(t == 0 ? "Prefabs/Particles/ThemeA/PlayerBubble" : "Prefabs/Particles/Theme" + theme + "/PlayerPfx", Prefab(PlayerPfx(t)));
            // Theme 3 ("D") gets no WorldPfx resource. The other four do.
            if (t != 3) HostPlayer.Resource("Prefabs/Particles/Theme" + theme + "/WorldPfx", Prefab(WorldPfx(t)));
        }
        // The lists are assigned after the loop, so the controller holds all thirty entries before
        // its prefab is made.
        avatars.themeA = lists[0];
        avatars.themeB = lists[1];
        avatars.themeC = lists[2];
        avatars.themeD = lists[3];
        avatars.themeE = lists[4];
        HostPlayer.Resource(ResourcesConfig.PREFAB_PATH_THEME_AVATARS, Prefab(avatars.gameObject));
    }

    /// <summary>
    /// Six child particle systems, ParticleA to ParticleF, are created for every theme, but the
    /// controller depends on the theme. Theme 1 gets all six, theme 3 only the first, themes 2 and
    /// 4 a controller wired by reflection, and theme 0 none.
    /// </summary>
    static GameObject PlayerPfx(int theme)
    {
        var root = Node("PlayerPfx");
        var particles = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // ('A' + i) as char runs from 'A' for i = 0 to 'F' for i = 5.
            particles[i] = Node("Particle" + (char)('A' + i), root.transform, typeof(ParticleSystem));
            particles[i].AddComponent<ParticleSystemRenderer>().material = new Material(null);
        }
        if (theme == 1)
        {
            var b = root.AddComponent<ParticlePlayerThemeBController>();
            b.particlePlayerA = particles[0]; b.particlePlayerB = particles[1]; b.particlePlayerC = particles[2];
            b.particlePlayerD = particles[3]; b.particlePlayerE = particles[4]; b.particlePlayerF = particles[5];
        }
        if (theme == 3) root.AddComponent<ParticlePlayerThemeDController>().particlePlayerA = particles[0];
        if (theme == 2 || theme == 4)
        {
            // The component type is chosen at run time, so AddComponent returns a plain Component
            // and its fields are set by name through Set. For theme 2 the textures are named
            // "particleCA" to "particleCF".
            var c = root.AddComponent(theme == 2 ? typeof(ParticlePlayerThemeCController) : typeof(ParticlePlayerThemeEController));
            foreach (var letter in "ABCDEF") Set(c, "spriteParticlePlayer" + letter, Texture("particle" + Themes[theme] + letter));
            Set(c, "particleA", particles[0].GetComponent<ParticleSystemRenderer>());
            Set(c, "particleB", particles[1].GetComponent<ParticleSystemRenderer>());
        }
        return root;
    }

    /// <summary>
    /// The root always has a particle system. Only theme 4 adds a controller with two ember
    /// particle children.
    /// </summary>
    static GameObject WorldPfx(int theme)
    {
        var root = Node("WorldPfx", null, typeof(ParticleSystem));
        if (theme == 4)
        {
            var e = root.AddComponent<ParticleWorldThemeEController>();
            e.emberTop = Node("EmberTop", root.transform).AddComponent<ParticleSystem>();
            e.emberBottom = Node("EmberBottom", root.transform).AddComponent<ParticleSystem>();
        }
        return root;
    }

    /// <summary>
    /// The root is named after the last path segment: "X/Y/PopupShop" gives "PopupShop", and a path
    /// with no '/' is used whole because LastIndexOf gives -1. The root is 1080 by 1920 and holds a
    /// black background and an 800 by 1000 Main with a localized title and a Close button, which
    /// gets no listener here. The component is returned so the caller can keep adding to Main.
    /// </summary>
    static T Popup<T>(string path, StringTable.rowIds title) where T : PopupBase
    {
        var root = UI(path.Substring(path.LastIndexOf('/') + 1), null, 1080, 1920);
        var popup = root.AddComponent<T>();
        popup.m_popBlackBg = Add<Image>("BlackBg", root.transform);
        popup.m_popMain = UI("Main", root.transform, 800, 1000);
        Title("Title", popup.m_popMain.transform, title);
        popup.m_closeButton = Button("Close", popup.m_popMain.transform);
        HostPlayer.Resource(path, Prefab(root));
        return popup;
    }

    /// <summary>
    /// Settings and Pause both call this. Each copies the toggle's two buttons into its own fields
    /// afterward.
    /// </summary>
    static MusicSettingsToggle Toggle(Transform main)
    {
        var toggle = main.gameObject.AddComponent<MusicSettingsToggle>();
        toggle.btnMusicSwitch = Button("Music", main);
        toggle.btnSoundSwitch = Button("Sound", main);
        toggle.switchOn = Sprite("on");
        toggle.switchOff = Sprite("off");
        return toggle;
    }

    static void Popups()
    {
        HostPlayer.Resource(ResourcesConfig.PREFAB_PATH_POPUP_MANAGER, Prefab(UI("PopupManager", null, 1080, 1920).AddComponent<PopupPrefabManager>().gameObject));

        var settings = Popup<PopupSettings>(ResourcesConfig.PREFAB_PATH_POPUP_SETTINGS, StringTable.rowIds.ID_SETTINGS);
        var main = settings.m_popMain.transform;
        settings.musicSettingToggle = Toggle(main);
        // The popup's own switch fields point at the same Button objects the toggle holds.
        settings.btnMusicSwitch = settings.musicSettingToggle.btnMusicSwitch;
        settings.btnSoundSwitch = settings.musicSettingToggle.btnSoundSwitch;
        settings.btnVisitUs = Button("VisitUs", main);
        settings.btnRate = Button("Rate", main);
        settings.btnShare = Button("Share", main);
        settings.btnSignout = Button("SignInOut", main);
        settings.imageSignout = settings.btnSignout.image;
        settings.txtSignInOrOut = Label("Label", settings.btnSignout.transform);

        var shop = Popup<PopupShop>(ResourcesConfig.PREFAB_PATH_POPUP_SHOP, StringTable.rowIds.ID_SHOP);
        shop.btnPackage1 = Button("Package1", shop.m_popMain.transform);
        shop.btnPackage2 = Button("Package2", shop.m_popMain.transform);
        shop.btnPackage3 = Button("Package3", shop.m_popMain.transform);
        // All three labels are named "Amount"; they are told apart only by their parent package
        // button.
        shop.txtPackage1 = Label("Amount", shop.btnPackage1.transform);
        shop.txtPackage2 = Label("Amount", shop.btnPackage2.transform);
        shop.txtPackage3 = Label("Amount", shop.btnPackage3.transform);

        var pause = Popup<PopupPause>(ResourcesConfig.PREFAB_PATH_POPUP_PAUSE, StringTable.rowIds.ID_PAUSE);
        pause.musicSettingToggle = Toggle(pause.m_popMain.transform);
        pause.btnMusicSwitch = pause.musicSettingToggle.btnMusicSwitch;
        pause.btnSoundSwitch = pause.musicSettingToggle.btnSoundSwitch;
        // The Quit button calls PopupPause's "Quit" through a persistent listener matched by
        // method name.
        Button("Quit", pause.m_popMain.transform, pause, "Quit");

        var over = Popup<PopupGameOver>(ResourcesConfig.PREFAB_PATH_POPUP_GAME_OVER, StringTable.rowIds.ID_GAME_OVER);
        main = over.m_popMain.transform;
        over.txtScore = Label("Score", main);
        over.txtHighscore = Label("Highscore", main);
        over.txtTotalCoins = Label("TotalCoins", main);
        over.txtNewCoins = Label("NewCoins", main);
        over.btnRestart = Button("Restart", main);
        over.btnHome = Button("Home", main);
        over.btnFreeBonus = Button("FreeBonus", main);

        var power = Popup<PopupPower>(ResourcesConfig.PREFAB_PATH_POPUP_POWER, StringTable.rowIds.ID_POWER_UPS);
        main = power.m_popMain.transform;
        // Power1 to Power5 each get a PowerItem with a highlight image, a Coin panel holding a
        // Cost label, a Remove panel and a localized Name.
        var buttons = new Button[5];
        for (int i = 0; i < 5; i++)
        {
            buttons[i] = Button("Power" + (i + 1), main);
            var item = buttons[i].gameObject.AddComponent<PowerItem>();
            item.imageHighlight = Add<Image>("Highlight", buttons[i].transform);
            item.imageHighlight.sprite = Sprite("selected");
            item.objectCoin = UI("Coin", buttons[i].transform);
            item.textCoin = Label("Cost", item.objectCoin.transform);
            item.objectRemove = UI("Remove", buttons[i].transform);
            // The names use the string rows at ID_EXTRA_LIFE and the four rows after it, in order.
            // Power3 (i = 2) gets ID_EXTRA_LIFE + 2.
            Title("Name", buttons[i].transform, StringTable.rowIds.ID_EXTRA_LIFE + i);
        }
        power.btnPower1 = buttons[0]; power.btnPower2 = buttons[1]; power.btnPower3 = buttons[2];
        power.btnPower4 = buttons[3]; power.btnPower5 = buttons[4];
        Button("Start", main, power, "OnButtonStartClicked");
        // Among the popups built here, only this Close button is wired, to PopupPower's "Close".
        power.m_closeButton.onClick.AddPersistentListener(power, "Close");

        var more = Popup<PopupMoreCoins>(ResourcesConfig.PREFAB_PATH_POPUP_MORE_COINS, StringTable.rowIds.ID_MORE_COINS_TITLE);
        Title("Description", more.m_popMain.transform, StringTable.rowIds.ID_MORE_COINS_DESC);
        more.btnMoreCoins = Button("GetMore", more.m_popMain.transform, more, "GetMoreCoins");

        var unlock = Popup<PopupUnlockItem>(ResourcesConfig.PREFAB_PATH_POPUP_UNLOCK_ITEMS, StringTable.rowIds.ID_BUY_CHARACTER);
        main = unlock.m_popMain.transform;
        unlock.objectBox = UI("Box", main);
        unlock.objectBoxBottom = UI("Bottom", unlock.objectBox.transform);
        unlock.objectBoxTop = UI("Top", unlock.objectBox.transform);
        unlock.objectLight = UI("Light", unlock.objectBox.transform);
        // The cast holds because UI always gives the node a RectTransform. This mask starts at 0
        // by 0.
        unlock.objectLightMask = (RectTransform)UI("LightMask", unlock.objectLight.transform, 0, 0).transform;
        unlock.objectFireworkPfx = Node("Firework", main).AddComponent<ParticleSystem>();
        unlock.imageUnlockItem = Add<Image>("Item", main);

        var ads = Popup<PopupWatchAds>(ResourcesConfig.PREFAB_PATH_POPUP_WATCH_ADS, StringTable.rowIds.ID_WATCH_VIDEO);
        ads.btnYes = Button("Yes", ads.m_popMain.transform);
        ads.BtnNo = Button("No", ads.m_popMain.transform);
    }
}
