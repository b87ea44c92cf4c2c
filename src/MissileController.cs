/*
 * Fires pooled missiles aimed from the player's predicted angle. An outside caller must call
 * SetTarget and then drive MotorUpdate every frame, since this class has no Update. Each shot
 * takes a LeanPool instance, gives it the theme sprite and the speed, aims it, tracks it and
 * schedules its despawn. RecycleAllMissles pauses firing and fades out the live missiles, and
 * Reset or ResumeBackMissileShoot lifts the pause.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Lean;
using Google2u;
using DG.Tweening;

public class MissileController : MonoBehaviour {
        
    public GameObject missilePrefab;
    public Transform missileContainer;
    public SpriteRenderer missileBaseSprite;

    private float timer;
    private PlayerController target;
    private bool isRecycling;
    private List<Missile> missiles;


    /// <summary>
    /// The interval in seconds between shots.
    /// </summary>
    private float shootInterval = GameConfig.DefaultMissileShootTime;



    private float missileSpeed = GameConfig.DefaultMissileSpeed;

	// Use this for initialization
	void Start () {
       missiles = new List<Missile>();
	}
    public void SetTarget(PlayerController playerMotor) {
        target = playerMotor;

    }

    public void MotorUpdate() {
        if(!isRecycling){
            timer += Time.deltaTime;

            // Example: with an interval of 1.5, a shot fires on the first frame after 1.5 s have
            // built up; the timer resets to zero, so any overshoot is dropped.
            if(timer > shootInterval){
                timer = 0;
                Shoot();
            }
        }
    }

    public void RefreshTheme()
    {
         var tempAssetObj = StaticManager.Instance.GetCurrentSelectedThemeAsset();
        if(tempAssetObj != null) {
            var tempAssetSetting = tempAssetObj.GetComponent<ThemeAssetUtil>();
            if (tempAssetSetting != null)
            {
                missileBaseSprite.sprite = tempAssetSetting.spriteBaseMissile;
            }
        }

    }

    public void SetMissileProp(float shootTime, float speed){
        
        shootInterval = shootTime;
        missileSpeed = speed;
    }

    public float shootTime {
        get {
            return shootInterval;
        }
    }

    public float missileSpeedTime {
        get {
            return missileSpeed;
        }
    }
    
    
    public void Reset() {
        isRecycling = false;
    }

    void Shoot(){
        
         var obj = Lean.LeanPool.Spawn(missilePrefab);
         obj.transform.SetParent(missileContainer);


         obj.transform.localPosition = Vector3.zero;
        var objScale = Vector3.zero;
        // The missile spawns at the container origin with z one above this controller's scale z,
        // e.g. a scale z of 1 puts it at z 2.
        objScale.z = transform.localScale.z + 1;
        obj.transform.localPosition = objScale;
        obj.transform.localScale = Vector3.one;
         Missile tempMissile = obj.GetComponent<Missile>();
         tempMissile.setSpeed(missileSpeed);
         
         var tempAssetObj = StaticManager.Instance.GetCurrentSelectedThemeAsset();
         if(tempAssetObj != null) {
             var tempAssetSetting = tempAssetObj.GetComponent<ThemeAssetUtil>();
             if (tempAssetSetting != null)
             {
                tempMissile.spriteMissile.sprite = tempAssetSetting.spriteMissile;
            }
         }

         Vector3 angle = obj.transform.localEulerAngles;

         // Random.value lies in [0,1]. Above 0.6 (about 40% of shots) the time value is cut by
         // 0.2, above 0.3 (about 30%) by 0.4, and otherwise (about 30%) it is kept, so the shots
         // vary.
         var playeraddCoef = Random.value;
         // GameRadius divided by the missile speed is the time a missile needs to cover the
         // radius; e.g. if that time is 0.5, a roll of 0.7 leaves 0.3.
         var playerAngleSpeed = GameConfig.GameRadius/missileSpeed;
         if(playeraddCoef > 0.6f) {
             playerAngleSpeed -= 0.2f;
         }
         else if(playeraddCoef > 0.3f){
             playerAngleSpeed -= 0.4f;
         }


         // The returned angle is treated as radians and converted to degrees for the z rotation.
         var z = ( target.GetPlayerAngleByTime(playerAngleSpeed) / Mathf.PI) * 180;
        
         angle.z = z;
         obj.transform.localEulerAngles = angle;

         missiles.Add(tempMissile);

         LeanPool.Despawn(obj, GameConfig.MissileLifeTime);

    }


	
    public void RecycleAllMissles(){

        // A pooled missile is added again each time it is respawned, so duplicates are removed
        // first; missiles that are already inactive are skipped.
        missiles = missiles.Distinct().ToList();
        isRecycling = true;
        foreach (var missile in missiles)
        {
            if(missile.isActiveAndEnabled){
            missile.Recycle();
            }
        }
    }

    public void ResumeBackMissileShoot(float waitSeconds)
    {
        StartCoroutine(ResumeMissileShoot(waitSeconds));
    }

    private IEnumerator ResumeMissileShoot(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        isRecycling = false;
    }
}
