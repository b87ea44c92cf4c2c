/*
 * Keeps the best score in PlayerPrefs and publishes it. SaveHighScore raises the stored value only
 * when it is beaten, then PostScores sends the stored best to Facebook and to the native game
 * services when the player is signed in there. It also logs the best to Firebase Analytics on
 * every call. Each post reads PlayerPrefs again, so it reports the best score rather than the last
 * round.
 */
using Facebook.Unity;
using Firebase.Analytics;
using Google2u;
using UnityEngine;
using VoxelBusters.Utility;
using NPBinding = VoxelBusters.NativePlugins.NPBinding;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager Instance;
    private int _score;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    private void Init()
    {

    }

    public int GetHighScore()
    {
        return PlayerPrefs.GetInt(KeyConfig.HIGH_SCORE, 0);
    }

    public void SaveHighScore(int score)
    {
        // Example: with 50 stored, a call with 30 writes nothing, but 50 is still posted below.
        var preScore = PlayerPrefs.GetInt(KeyConfig.HIGH_SCORE, 0);
        if (score > preScore)
        {
            PlayerPrefs.SetInt(KeyConfig.HIGH_SCORE, score);
            PlayerPrefs.Save();
        }

        PostScores();
    }

    public void PostScores()
    {
        PostScoreToFacebook();
        PostScoreToGooglePlayService();
        FirebaseAnalytics.LogEvent(
            FirebaseAnalytics.EventPostScore,
            FirebaseAnalytics.ParameterScore,
            GetHighScore());
    }

    public void PostScoreToFacebook()
    {
        if (FB.IsLoggedIn)
        {
            WWWForm fbScore = new WWWForm();
            fbScore.AddField("score", GetHighScore());
            FB.API("/me/scores", HttpMethod.POST, null, fbScore);
        }
    }

    public void PostScoreToGooglePlayService()
    {
        if (NPBinding.GameServices.IsAvailable() && NPBinding.GameServices.LocalUser.IsAuthenticated)
        {
            // Stays in use when no country code is set or the upper-cased code is not a key in the
            // country table.
            var countryCode = "000";
            if (StaticManager.Instance.countryCode != null
                && CountryManager.Instance.Countries.ContainsKey(StaticManager.Instance.countryCode.ToUpper()))
            {
                countryCode =
                    CountryManager.Instance.Countries.GetIfAvailable<string>(StaticManager.Instance.countryCode.ToUpper());
            }

            var score = GetHighScore();
            // The score digits and the country code are joined as text and then parsed, so a best
            // of 42 with the default code gives 42000.
            var gpssScore = long.Parse(score + countryCode);

            NPBinding.GameServices.ReportScoreWithGlobalID("WorldRanking", gpssScore,
                (_success, _error) =>
                {
                    if (_success) Debug.Log(string.Format("New score= {0}.", score));
                    else
                    {
                        Debug.Log(string.Format("Error= {0}.", _error.GetPrintableString()));
                    }
                });
        }
    }
}
