/*
 * Moves the player around a circle of fixed radius. Each tick places it from an angle in radians
 * and rotates it to face along the path, and the sign of speed gives the direction. An outside
 * caller drives it through UpdateMotor. The first Space press starts motion; a Space press while
 * moving, or any later SwitchDirection call, reverses it, and each change refreshes the themed
 * particles and the animator state. Recycle and RecycleWithoutRestart blink the sprite while
 * isRecycling freezes motion, and Restart and the powerup observer set the speed multiplier and
 * the shield from the selected powerups.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Lean;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// The angle is in radians, since CalculatePosAngle feeds it to Cos and Sin and converts it to
    /// degrees for rotation.
    /// </summary>
    private float  angle 		= 0;
    private float  startAngle   = GameConfig.DefaultStartAngle;
    /// <summary>
    /// A negative value means the starting direction; only this value's sign is read back, through
    /// getSpeed.
    /// </summary>
    private float  speed 		= -GameConfig.DefaultPlayerMoveSpeed;
    private float  radius 		= GameConfig.GameRadius;
    public SpriteRenderer mainSpriteRenderer;
    public IdleScale idleScale;
    public Animator spriteAnimator;
    public SpriteRenderer spriteShield;

    private string animControllerName = string.Empty;
    private string animName = string.Empty;

    private bool   start        = false;

    private GameObject playerSpecialPfx;
    private GameObject playerParticleObj;

    public Transform particleContainer;

    //=== powerup add / decrease

    private float powerupMoveSpeed = 1;

    public delegate void OnCollideWith(Collision2D collider);
    private OnCollideWith onColliderWith;
    public delegate void OnRecycledDelegate();
    public OnRecycledDelegate onRecycled;

    public bool     isStarted
    {
        get { return start; }
    }

    public float    getSpeed
    {
        // The magnitude is always the default speed times the powerup multiplier, and the stored
        // value only contributes its sign. For example, stored -3 with a multiplier of 1.2 returns
        // -DefaultPlayerMoveSpeed * 1.2.
        get { return Mathf.Sign(speed) * GameConfig.DefaultPlayerMoveSpeed * powerupMoveSpeed; }
        set 
        {
            speed = value;
        }
    }

    public int      Clockwise
    {
        // Negative speed reports 1 and non-negative speed reports -1.
        get { return getSpeed < 0 ? 1 : -1; }
    }

    #region Recycling
    /// <summary>
    /// While this is true, UpdateMotor neither moves the player nor reacts to Space.
    /// </summary>
    private bool                    isRecycling = false;
    private Tweener                 spriteAlphaTweener;
    #endregion

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void    Start()
    {
        // The subscription is made before Reset so that later powerup notifications reach this
        // player.
        StaticManager.Instance.GetGameMenuTransitionController().SubscribeObserverPowerup += OnReceivedObserverPowerup;
        Reset ();
    }

    /// <summary>
    /// Raises the received observer powerup event.
    /// </summary>
    void OnReceivedObserverPowerup()
    {
        if (StaticManager.Instance.SELECTED_POWER_TYPES.Contains(Google2u.Powerup.rowIds.ID_MOVE_SPEED))
        {
            // The multiplier is only ever raised here; Restart puts it back to 1.
            powerupMoveSpeed = 1.2f;
        }
    }

    private void    OnCollisionEnter2D(Collision2D other)
    {
        if (onColliderWith != null)
        {
            onColliderWith(other);
        }
    }
        
    public  void    Recycle()
    {
        isRecycling = true;
        mainSpriteRenderer.color = Color.white;

        if (spriteAlphaTweener != null)
        {
            spriteAlphaTweener.Kill(false);
        }

        // The alpha goes to 0.4 over 0.1 s with 8 yoyo loops, about 0.8 s of blinking. An even
        // loop count ends back at full alpha, and then OnRecycledComplete runs. Any previous blink
        // is killed first without firing its completion.
        spriteAlphaTweener = DOTween.ToAlpha(() =>  mainSpriteRenderer.color, 
            x => mainSpriteRenderer.color = x, 0.4f, 0.1f)
            .SetLoops(8, LoopType.Yoyo)
            .OnComplete(OnRecycledComplete);

    }

    public  void    RecycleWithoutRestart(bool postRecycling = false)
    {
        isRecycling = true;
        mainSpriteRenderer.color = Color.white;

        if (spriteAlphaTweener != null)
        {
            spriteAlphaTweener.Kill(false);
        }

        // This blinks twice as long (16 loops, about 1.6 s). When postRecycling is true,
        // isRecycling stays true afterwards and the player stays frozen.
        spriteAlphaTweener = DOTween.ToAlpha(() =>  mainSpriteRenderer.color, 
            x => mainSpriteRenderer.color = x, 0.4f, 0.1f)
            .SetLoops(16, LoopType.Yoyo)
            .OnComplete(() => OnRecycledCompleteWithoutRestart(postRecycling));

    }

    /// <summary>
    /// Raises the recycled complete event.
    /// </summary>
    private void    OnRecycledCompleteWithoutRestart(bool recycling)
    {
        isRecycling = recycling;
        mainSpriteRenderer.color = Color.white;
    }

    /// <summary>
    /// Raises the recycled complete event.
    /// </summary>
    public void     OnRecycledComplete()
    {
        // Motion resumes even when no handler is set, but the colour reset and the callback happen
        // only when onRecycled is assigned.
        isRecycling = false;

        if (onRecycled != null)
        {
            mainSpriteRenderer.color = Color.white;
            onRecycled();
        }
    }

    /// <summary>
    /// Sets the on collide with.
    /// </summary>
    /// <param name="onColliderWith">On collider with.</param>
    public void SetOnCollideWith(OnCollideWith onColliderWith)
    {
        // Handlers are combined with +=, so each call adds one more; passing the same delegate
        // twice makes it run twice per collision.
        this.onColliderWith += onColliderWith;
    }

    /// <summary>
    /// Reset this instance.
    /// </summary>
    public  void    Reset()
    {       
        // Reset stops motion and forces the direction negative, storing the full scaled magnitude.
        // It then repositions at startAngle before the particles and animations, which read start
        // and the speed sign.
        start = false;
        getSpeed = -Mathf.Abs(getSpeed);
        angle = startAngle;
        CalculatePosAngle(startAngle);
        CreateParticles();

        UpdateAnimations();
    }

    public void SetShield( bool enabled)
    {
        spriteShield.enabled = enabled;
    }

    public void Restart()
    {
        powerupMoveSpeed = 1.0f;
        isRecycling = false;
        // The shield shows only when the extra-life powerup is selected.
        SetShield(StaticManager.Instance.SELECTED_POWER_TYPES.Contains(Google2u.Powerup.rowIds.ID_EXTRA_LIFE) ? true : false);
    }

    /// <summary>
    /// Updates the particles, especially : direction
    /// </summary>
    void    UpdateParticles()
    {
        // Each particle child's x scale is mirrored to match the direction. Its particles are
        // cleared so none remain facing the old way, then the theme controller is asked to
        // retexture.
        if (playerSpecialPfx != null)
        {
            for (int i = 0, iMax = playerSpecialPfx.transform.childCount; i < iMax; ++i)
            {
                Transform child = playerSpecialPfx.transform.GetChild(i);
                Vector3 scale = child.localScale;
                scale.x = getSpeed < 0 ? 1 : -1;
                ParticleSystem ps = child.GetComponent<ParticleSystem>();
                if (ps != null)
                    ps.Clear();

                child.localScale = scale;
            }

            var pps = playerSpecialPfx.GetComponent<BaseParticlePlayerController>();
            if (pps != null)
                pps.RefreshTheme();
            
            Vector3 p = spriteShield.transform.localPosition;
            // The shield's x offset is mirrored too: it is negative while speed is negative and
            // positive otherwise.
            p.x = getSpeed < 0 ? Mathf.Abs(p.x) * -1.0f : Mathf.Abs(p.x) ;
            spriteShield.transform.localPosition = p;
        }

        // The particle container is visible only once motion has started.
        particleContainer.gameObject.SetActive(start);
    }

    void    CreateParticles()
    {
        var newGameObj = ThemeManager.Instance.GetCurrentSelectedThemeMovingParticle();
        if (newGameObj != null)
        {
            // A new prefab is spawned only when the theme's particle prefab differs from the one
            // already in use. Before that, every pooled child of the container is despawned.
            if (playerParticleObj == null || !playerParticleObj.Equals(newGameObj))
            {
                for (int i = 0; i < particleContainer.childCount; ++i)
                    LeanPool.Despawn(particleContainer.GetChild(i), 0f);
                
                // The spawned copy is parented to the container at its local origin, and the
                // prefab reference is remembered for the comparison above.
                playerSpecialPfx = LeanPool.Spawn(newGameObj);

                playerSpecialPfx.transform.parent = particleContainer;
                playerSpecialPfx.transform.localPosition = Vector3.zero;
                playerParticleObj = newGameObj;
            }
        }

        UpdateParticles();
    }

    /// <summary>
    /// Calculate position and angle
    /// </summary>
    private void    CalculatePosAngle(float a)
    {
        angle = a;
        /// calc position
        Vector3 pos     = transform.localPosition;
        // The position lies on the circle: a = π/2 gives (0, radius).
        pos.x           = Mathf.Cos(angle) * radius;
        pos.y           = Mathf.Sin(angle) * radius;
        pos.z           = 0;
        transform.localPosition = pos;

        Vector3 eulAng      =transform.localEulerAngles;

        // Converts radians to degrees. At a = π/2 this gives 90, which becomes 0 for negative
        // speed and 360 for positive speed, with the sprite flipped in the second case.
        eulAng.z = (a/Mathf.PI) * 180;

        if (getSpeed < 0)
        {
            eulAng.z -= 90;
            mainSpriteRenderer.flipX = false;
        }
        else
        {
            eulAng.z += 270;
            mainSpriteRenderer.flipX = true;
        }
        
        transform.localEulerAngles = eulAng;
    }

    /// <summary>
    /// Switchs the direction.
    /// </summary>
    public void              SwitchDirection()
    {
        mainSpriteRenderer.transform.localScale = Vector3.one;
       
        // The first call only starts motion; every later call reverses the direction.
        if (!start)
        {
            start = true;
        }
        else
            getSpeed *= -1;

        UpdateParticles();
        UpdateAnimations();
    }

    public void    UpdateMotor()
    {
        if (start)
        {
            if (!isRecycling)
            {
                // The position is set from the current angle before it advances, so the shown
                // position trails the new angle by one frame.
                CalculatePosAngle(angle);
            
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    SwitchDirection();
                }

                // The angle advances by speed times frame time. For example, -2 rad/s over 0.5 s
                // lowers it by 1.
                angle += getSpeed * Time.deltaTime;
            }
        }
        else if (Input.GetKeyDown(KeyCode.Space))
        {
            start = true;
            UpdateParticles();
            UpdateAnimations();
        }
    }

    /// <summary>
    /// Updates the animations.
    /// </summary>
    void    UpdateAnimations()
    {
        string animName = string.Empty;

        if (start)
        {
            // State names follow the pattern "<player theme>-Eat" while moving and "<player
            // theme>-Idle" before start.
            animName = string.Format("{0}-Eat", ThemeManager.Instance.GetCurrentSelectedPlayerTheme());
        }   
        else
        {
            animName = string.Format("{0}-Idle", ThemeManager.Instance.GetCurrentSelectedPlayerTheme());
        }

        // The animator controller is reloaded from Resources only when the theme's controller name
        // changes.
        if (!animControllerName.Equals(ThemeManager.Instance.GetCurrentSelectedThemeController()))
        {
            animControllerName = ThemeManager.Instance.GetCurrentSelectedThemeController();
            spriteAnimator.runtimeAnimatorController = Resources.Load(ThemeManager.Instance.GetCurrentSelectedThemeController()) as RuntimeAnimatorController;
        }

        // Play is called only when the state name differs from the last one played, which avoids
        // restarting the same state.
        if (animName != string.Empty && !this.animName.Equals(animName))
        {
            this.animName = animName;
            spriteAnimator.Play(this.animName);
        }

        // The idle squash animation runs only before motion starts.
        idleScale.enabled = !start;
    }

    /// <summary>
    /// Gets the player angle by time.
    /// </summary>
    /// <returns>The player angle by time.</returns>
    /// <param name="seconds">Seconds.</param>
    public float GetPlayerAngleByTime(float seconds)
    {
        // This is a linear prediction that assumes the current speed holds. Angle 1 with speed -2
        // after 0.5 s gives 0.
        return angle + getSpeed * seconds;
    }
}
