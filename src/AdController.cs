/*
 * Decides when a video ad may show: after minGameRound rounds counted by Step, or once more than
 * minSeconds of unscaled time have passed since the last reset. IsLoaded checks the condition and
 * also uses it up, resetting both counters whenever it returns true.
 */
using UnityEngine;

/// <summary>
/// A admob's video ad manager, it will control the show-up conditons
/// </summary>
public class AdController
{
    /// <summary>
    /// [ROUND] = minimum game round play to show ad
    /// </summary>
    private int minGameRound = 10;

    /// <summary>
    /// 3 mins = show up ad 
    /// </summary>
    private float minSeconds = 180f;

    /// <summary>
    /// [private] count the number of game round
    /// </summary>
    private int countGameRound;

    /// <summary>
    /// [private] count the number of seconds
    /// </summary>
    private float countSeconds;

    /// <summary>
    /// static instance to get the AdController
    /// </summary>
    private static AdController instance;

    /// <summary>
    /// static instance to get the AdController
    /// </summary>
    public static AdController Instance
    {
        get
        {
            if (instance == null)
            {
                // Created on first access, so the timer starts from that moment, not from game
                // launch.
                instance = new AdController();
            }
            return instance;
        }
    }

    /// <summary>
    /// AdController constructor
    /// </summary>
    public AdController()
    {
        // Unscaled time keeps running while Time.timeScale is 0, so paused time also counts toward
        // the limit.
        countSeconds = Time.unscaledTime;
    }

    /// <summary>
    /// Get the condition of loading the ads 
    /// </summary>
    /// <returns></returns>
    public bool IsLoaded()
    {
        // For example, after 10 Step calls this returns true even if only 30 seconds have passed.
        // After 4 calls it waits until more than 180 seconds have gone by.
        if (countGameRound >= minGameRound || CheckHasTimeReach())
        {
            Reset();
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Reset the state
    /// </summary>
    public void Reset()
    {
        countGameRound = 0;
        countSeconds = Time.unscaledTime;
    }

    /// <summary>
    /// step 1 game round
    /// </summary>
    public void Step()
    {
        countGameRound++;
    }

    private bool CheckHasTimeReach()
    {
        // The comparison is strict, so exactly 180 seconds is not yet enough.
        return Time.unscaledTime - countSeconds > minSeconds; 
    }
}
