/*
 * Lays out a ring of coin pickups around the play area and tracks the coins not yet collected.
 * Start creates the tracking list, so Init must run after Start. Init sends leftover coins back to
 * LeanPool and starts the coroutine that spawns a new ring. Collisions report coins through
 * Remove, and isEmpty tells when the ring has been cleared.
 */
using DG.Tweening;
using Lean;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinController : MonoBehaviour
{
    public GameObject coinPrefab;
    public Transform coinContainer;

    private List<GameObject> coinsCached;

    /// <summary>
    /// Number of evenly spaced slots on the ring, 9 degrees apart. Slots in the gap are skipped, so
    /// fewer coins than this appear.
    /// </summary>
    private int coinSpawnSize = 40;
    // Use this for initialization
    void Start()
    {
        coinsCached = new List<GameObject>();
    }

    public void Init()
    {
        if (coinsCached != null && coinsCached.Count > 0)
        {
            foreach (GameObject item in coinsCached)
            {
                // A delay of 0 returns each leftover coin to the pool at once, before the list is
                // emptied and refilled.
                LeanPool.Despawn(item, 0);
            }
        }
        coinsCached.Clear();
        StartCoroutine(SpawnCoin());
    }

    IEnumerator SpawnCoin()
    {
        int totalBulletSize = coinSpawnSize;
        for (int i = 0; i < totalBulletSize; i++)
        {
            // Slot angle in degrees, for example i = 10 gives 10 / 40 * 360 = 90. The next line
            // turns the same value into radians for Cos and Sin.
            float currentAngle = i * 1.0f / totalBulletSize * 360;
            float currentGameAngle = (i * 1.0f / totalBulletSize * 360) / 360.0f * 2 * Mathf.PI;
            // the spawner
            if (currentAngle > 80.0f && currentAngle < 100)
            {
                // Slots strictly between 80 and 100 degrees stay empty. With 40 slots these are i
                // = 9, 10 and 11 (81, 90 and 99 degrees), so 37 coins spawn.
                continue;
            }

            GameObject coin = LeanPool.Spawn(coinPrefab);
            GameObject currentTheme = StaticManager.Instance.GetCurrentSelectedThemeAsset();
            if (currentTheme != null)
            {
                SpriteRenderer spriteRendererCoin = coin.GetComponent<SpriteRenderer>();
                ThemeAssetUtil themeAssetUtil = currentTheme.GetComponent<ThemeAssetUtil>();
                if (themeAssetUtil != null)
                {
                    spriteRendererCoin.sprite = themeAssetUtil.spriteCoin;
                    Color tempColor = Color.white;
                    tempColor.a = 0.0f;
                    spriteRendererCoin.color = tempColor;
                    // Coins start transparent and fade to white over 0.3 s, with a delay that
                    // sweeps from the gap. For example, i = 0 gives (40 - 0 + 10) % 40 = 10, a
                    // 0.05 s delay, and i = 12 gives 38, a 0.19 s delay. Without a theme the coin
                    // keeps the prefab's sprite and color.
                    DOTween.To(() => spriteRendererCoin.color, (x) => spriteRendererCoin.color = x, Color.white, 0.3f).SetDelay(0.005f * ((coinSpawnSize - i + 10) % coinSpawnSize));
                }
            }
        
            coin.transform.SetParent(coinContainer);
            Vector3 coinPos = coin.transform.localPosition;
            // Sets the position on a circle of radius GameRadius in coinContainer's local space,
            // because parenting happens first. For example, 0 degrees gives (9.9, 0) and 180
            // degrees gives (-9.9, 0).
            coinPos.x = Mathf.Cos(currentGameAngle) * GameConfig.GameRadius;
            coinPos.y = Mathf.Sin(currentGameAngle) * GameConfig.GameRadius;
            coinPos.z = 0;
            coin.transform.localPosition = (coinPos);

            // Random size from 0.8 to 1.0 on x and y only; z keeps the prefab's scale.
            float randomScale = Random.Range(0.8f, 1.0f);
            Vector3 currentScale = coin.transform.localScale;
            currentScale.x = currentScale.y = randomScale;
            coin.transform.localScale = currentScale;
            coinsCached.Add(coin);
        }
        // Every coin is placed in the first frame, and the coroutine yields only once, after the
        // loop.
        yield return null;
    }

    public void RefreshTheme()
    {
    }

    /// <summary>
    /// Returns false for an object that isn't tracked, such as a coin already removed. The coin is
    /// not despawned here.
    /// </summary>
    public bool Remove(GameObject collidedObject)
    {
        return coinsCached.Remove(collidedObject);
    }

    public bool isEmpty()
    {
        return coinsCached.Count <= 0;
    }
}
