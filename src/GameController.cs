/*
 * Runs the in-game loop of a player placed on a circle. It spawns the player once at radius 10,
 * then each frame moves the player and, once the player has started, the missiles. Collisions
 * become coin pickups, a one-time extra-life revive or a game-over callback. Score, level and the
 * two powerup multipliers are shared state that NextLevel reads to scale missile timing and speed.
 * Start must run InitPlayer before Restart, because Restart and everything it calls use
 * playerController. A level ends when coinController reports empty, and the menu flow settles a
 * game over through CommitGameOver or CommitGameContinue.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using Lean;
using Popup;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.Internal;

public class GameController: MonoBehaviour
{
    public GameObject playerPrefab;
    public Transform playerContainer;

    /// <summary>
    /// Assigned once in InitPlayer; Restart, Reset, Update and the collision handler all use it
    /// afterwards.
    /// </summary>
    PlayerController playerController;
    float radius = 10;

    public MissileController missileController;
    public CoinController coinController;

    int highscore;
    int level = 1;

    public BackgroundController gamebackgroundController;
    public WorldParticleController worldParticleController;
    public Camera mainCamera;

    /// <summary>
    /// Receives (score, level) on a fatal missile hit; when unset, a fatal hit plays no sound and
    /// reports nothing.
    /// </summary>
    System.Action<int, int> onGameOver;
    public GameObject coinParticleFx;

    public CustomUIButtonTap btnDirection;
    public Text txtLevel;

    public Text txtScore;
    public Text txtHighscore;

    int score;
    bool hasUsedExtraLife;

    /// <summary>
    /// Multipliers folded into missile speed and shoot time by NextLevel; 1 means no powerup
    /// applies.
    /// </summary>
    float powerupBulletSpeed = 1f;
    float powerupNumberBullet = 1f;

    GameObject hitPfx;

    void Start()
    {
        btnDirection._onDown.AddListener(OnClick);
        // Lets the menu flow make this controller re-read the powerup selection after the player
        // has chosen.
        StaticManager.Instance.GetGameMenuTransitionController().SubscribeObserverPowerup += OnReceivedObserverPower;

        InitPlayer();
        Restart();
    }

    void OnClick()
    {
        playerController.SwitchDirection();
    }

    void OnReceivedObserverPower()
    {
        UpdatePowerupConfig();
    }

    /// <summary>
    /// Only raises the multipliers for selected powerups and never lowers them; Restart first calls
    /// ResetAllPowerup to return them to 1, and Init then reapplies the current selection.
    /// </summary>
    void UpdatePowerupConfig()
    {
        //search all the powerup config selected
        if (StaticManager.Instance.SELECTED_POWER_TYPES.Contains(Google2u.Powerup.rowIds.ID_BULLET_SPEED))
        {
            powerupBulletSpeed = 0.75f;
        }

        if (StaticManager.Instance.SELECTED_POWER_TYPES.Contains(Google2u.Powerup.rowIds.ID_NUMBER_BULLET))
        {
            // 16 / 10 = 1.6, multiplied into the shoot time computed in NextLevel.
            powerupNumberBullet = 16f / 10f;
        }
    }

    void ResetAllPowerup()
    {
        powerupBulletSpeed = 1f;
        powerupNumberBullet = 1f;
        // Lets the extra-life powerup save the player once more after each Restart.
        hasUsedExtraLife = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Collecting every coin ends the level. Missiles are cleared before the harder settings
        // apply, and Reset then reruns Init, which calls NextLevel again with the same level and
        // refills the coins.
        if (coinController.isEmpty())
        {
            MasterAudio.PlaySound("success-level");

            //next level
            level++;
            UpdateUI();

            missileController.RecycleAllMissles();
            NextLevel();
            Reset();
            return;
        }

        playerController.UpdateMotor();

        if (playerController.isStarted)
        {
            missileController.MotorUpdate();
        }
    }

    void NextLevel()
    {
        // Level is capped at 20, so difficulty stops rising there. At level 3 the shoot time is
        // Default × 0.94³ ≈ 0.83 × Default and the speed is Default × 1.03³ ≈ 1.09 × Default. From
        // level 20 on, the factors stay at about 0.29 and 1.81, before the powerup multipliers are
        // applied.
        float temp = level;
        temp = Mathf.Min(temp, 20);
        float missileFireRate = GameConfig.DefaultMissileShootTime * Mathf.Pow(0.94f, temp) * powerupNumberBullet;
        float missileSpeed = GameConfig.DefaultMissileSpeed * Mathf.Pow(1.03f, temp) * powerupBulletSpeed;
        missileController.Reset();
        missileController.SetMissileProp(missileFireRate, missileSpeed);

        //allow the revive ads again every few rounds
        if (level % GameConfig.RoundToResetRevive == 0)
        {
            // Clearing the revive flag lets the game-over handler offer a revive ad again.
            StaticManager.Instance.GetGameMenuTransitionController().NewGameRound();
        }

        // Requests a new interstitial when none is loaded, so one may be ready for the next revive
        // or game start.
        if (!AdMobManager.Instance.GetStandardInterstitial.IsLoaded())
        {
            AdMobManager.Instance.InitStandardVideoAds();
        }
    }

    void InitPlayer()
    {
        GameObject player = Instantiate(playerPrefab);

        // The angle goes through Cos and Sin, so it is in radians; at 0 the player starts at (10,
        // 0).
        float angle = GameConfig.DefaultStartAngle;

        player.transform.SetParent(playerContainer);

        Vector2 pos = player.transform.localPosition;

        pos.x = Mathf.Cos(angle) * radius;
        pos.y = Mathf.Sin(angle) * radius;

        player.transform.localPosition = pos;

        playerController = player.GetComponent<PlayerController>();
        playerController.SetOnCollideWith(OnCollideWith);
        playerController.Reset();

        missileController.SetTarget(playerController);

        // A recycled player sends the game back to level 1 with score 0.
        playerController.onRecycled += OnPlayerRecycled;
    }

    void OnPlayerRecycled()
    {
        score = 0;
        level = 1;
        Restart();
        UpdateUI();
    }

    void Init()
    {
        UpdateUI();
        UpdatePowerupConfig();

        NextLevel();
        coinController.Init();
    }

    void Reinit()
    {
        Init();
    }

    void UpdateUI()
    {
        // D3 and D5 pad with zeros: level 7 shows as 007 and score 42 as 00042.
        txtLevel.text = level.ToString("D3");
        highscore = ScoreManager.Instance.GetHighScore();
        txtHighscore.text = highscore.ToString("D5");
        txtScore.text = score.ToString("D5");
    }

    /// <summary>
    /// Applies the current theme, then resets the player and rebuilds the level from the current
    /// level value.
    /// </summary>
    void Reset()
    {
        UpdateGameTheme();

        playerController.Reset();
        Reinit();
    }

    /// <summary>
    /// Full restart: clears powerups and the extra-life flag, resets missiles to the default speed
    /// and shoot time, then runs Reset, which reapplies the selected powerups through Init.
    /// </summary>
    public void Restart()
    {
        ResetAllPowerup();

        missileController.Reset();
        playerController.Restart();
        missileController.SetMissileProp(GameConfig.DefaultMissileShootTime, GameConfig.DefaultMissileSpeed);
        Reset();
    }

    void OnCollideWith(Collision2D collider)
    {
        // Remove returns true only when the hit object was a tracked coin, and that result decides
        // every branch below.
        var hasRemoved = coinController.Remove(collider.gameObject);

        if (hasRemoved)
        {
            GameObject go = LeanPool.Spawn(coinParticleFx);

            //create coin particle
            go.transform.position = collider.gameObject.transform.position;
            // The coin goes back to the pool, and the effect despawns itself after one second.
            LeanPool.Despawn(collider.gameObject);
            go.SetActive(true);

            LeanPool.Despawn(go, 1f);

            ParticleSystem particleSystem = go.GetComponent<ParticleSystem>();
            if (particleSystem != null)
            {
                var main = particleSystem.main;
                main.startColor = ThemeManager.Instance.GetCurrentSelectedThemeCoinParticleColor();
            }

            MasterAudio.PlaySound("coin");
        }
        else if (collider.gameObject.GetComponent<Missile>() != null && playerController.isStarted)
        {
            // Missile hits count only once playerController.isStarted is true. If the extra-life
            // powerup is still unused, the hit is absorbed: missiles clear, ResumeBackMissileShoot
            // gets 2, the player stays in play and the hit effect shows.
            if (StaticManager.Instance.SELECTED_POWER_TYPES.Contains(Google2u.Powerup.rowIds.ID_EXTRA_LIFE) && !hasUsedExtraLife)
            {
                MasterAudio.PlaySound("player-revive");
                hasUsedExtraLife = true;
                missileController.RecycleAllMissles();
                missileController.ResumeBackMissileShoot(2f);
                playerController.RecycleWithoutRestart(false);
                playerController.SetShield(false);
                CreateHitEffect();
            }
            else
            {
                missileController.RecycleAllMissles();
                playerController.RecycleWithoutRestart(true);

                if (onGameOver != null)
                {
                    MasterAudio.PlaySound("player-die");
                    onGameOver.Invoke(score, level);
                }
            }
        }

        // Only coins raise the score, and each removed coin adds exactly one point.
        if(hasRemoved)
        { 
            score++;
            UpdateUI();
        }
    }

    /// <summary>
    /// Called by the menu flow when no revive happens; the highscore is saved with the final score.
    /// </summary>
    public void CommitGameOver()
    {
        missileController.RecycleAllMissles();
        playerController.Recycle();
        ScoreManager.Instance.SaveHighScore(score);
    }

    /// <summary>
    /// Revive after a watched ad: missiles clear and the player is recycled without a restart, so
    /// score and level carry on.
    /// </summary>
    public void CommitGameContinue()
    {
        MasterAudio.PlaySound("player-revive");
        missileController.RecycleAllMissles();
        missileController.ResumeBackMissileShoot(2f);
        playerController.RecycleWithoutRestart(false);

        CreateHitEffect();
    }

    void CreateHitEffect()
    {
        if (hitPfx == null)
        {
            hitPfx = Resources.Load<GameObject>(ResourcesConfig.PREFAB_PATH_AVATAR_HIT_EFFECT);
        }

        // The effect is created without a parent, so the player's local position serves as its
        // position.
        GameObject go = GameObject.Instantiate(hitPfx);
        go.transform.localPosition = playerController.transform.localPosition;
    }

    public void SetOnGameOverListener(System.Action<int, int> callback)
    {
        this.onGameOver = callback;
    }

    void UpdateGameTheme()
    {
        worldParticleController.RefreshTheme();
        gamebackgroundController.UpdateGameBackground();

        coinController.RefreshTheme();
        missileController.RefreshTheme();
    }

    /// <summary>
    /// Runs the same steps as Reset, so a theme change can rebuild the level in place.
    /// </summary>
    public void RevokeGameTheme()
    {
        UpdateGameTheme();

        playerController.Reset();
        Reinit();
    }
}
