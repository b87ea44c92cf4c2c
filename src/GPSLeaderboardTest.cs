/*
 * Drives a test menu built with immediate-mode GUI for Facebook login and score queries and for
 * the native game-services leaderboard. Facebook login first asks for publish permission, then
 * posts the local score, asks for read permissions and loads the user's own score into the local
 * high score. The app-wide score query rebuilds a list of profile prefabs and loads each friend's
 * picture asynchronously, tying each image to its row by index. Leaderboard scores pack a
 * three-digit country code into their last digits, which are split off and looked up in
 * CountryManager's table.
 */
using Facebook.Unity;
using Facebook.Unity.Example;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

/// <summary>
/// mostly adopted from demo code
/// </summary>
internal class GPSLeaderboardTest : MenuBase
{
    /// <summary>
    /// Rows for the app-wide Facebook score list; a row's position here is the index passed to its
    /// image load.
    /// </summary>
    private List<GameObject> profiles;

    public ContentSizeFitter contentSizeFilter;
    public VerticalLayoutGroup verticalLayoutGroup;
    public GameObject profilePrefab;

    private Leaderboard m_curLeaderboard;

    public RawImage flag;

    private void Start()
    {
        this.profiles = new List<GameObject>();
        // Reads the country code CountryManager found; that lookup runs asynchronously, so it may
        // still be null here and the flag stays empty.
        flag.texture = CountryManager.Instance.GetCountryMiniFlagByIsoCode(StaticManager.Instance.countryCode);
    }

    protected override bool ShowBackButton()
    {
        return false;
    }

    /// <summary>
    /// Rebuilt on every GUI pass, so each button's branch runs only on the pass where that button
    /// is clicked.
    /// </summary>
    protected override void GetGui()
    {
        GUILayout.BeginVertical();

        if (Button("Main Menu")) {
            SceneManager.LoadScene("Menu");
        }

        if (!FB.IsLoggedIn)
        {
            if (Button("Login Facebook")) {
                List<string> permissionScope = new List<string>();
                // Publish permission comes first; HandleLoginResult then asks for read permissions
                // in a second login.
                permissionScope.Add("publish_actions");
                FB.LogInWithPublishPermissions(permissionScope, HandleLoginResult);
            }
        }
        else {
            if (Button("Logout Facebook")) {
                FB.LogOut();
            }
        }

        if (Button("Show GPS Leaderboard")) {
            NPBinding.GameServices.ShowLeaderboardUIWithGlobalID("WorldRanking", VoxelBusters.NativePlugins.eLeaderboardTimeScope.ALL_TIME, (string _error) => {
                Debug.Log(string.Format("Error= {0}.", _error.GetPrintableString()));
            });
        }

        if (Button("Retrive FB Me Scores")) {
            FB.API("/me/scores", HttpMethod.GET, HandleMeScoreResult);
        }

        if (Button("Retrive FB Scores")) {
            FB.API("/" + FB.AppId + "/scores?fields=score,user", HttpMethod.GET, HandleResult);
        }

        if (Button("Load GPS Scores")) {
            m_curLeaderboard = NPBinding.GameServices.CreateLeaderboardWithGlobalID("WorldRanking");
            // Caps one load at 100 top entries.
            m_curLeaderboard.MaxResults = 100;
            m_curLeaderboard.LoadTopScores((Score[] _scores, Score _localUserScore, string _error) => {              
                Debug.Log(string.Format("Error= {0}.", _error.GetPrintableString()));
                if (_scores != null) {
                    var leaderboardScoreList = new List<GPSUserScoreModel>();
                    int _entryCount = _scores.Length;
                    Debug.Log(string.Format("Totally {0} score entries were loaded.", _entryCount));
                    Debug.Log(string.Format("Local user score= {0}.", _localUserScore == null ? "NULL" : _localUserScore.ToString()));
                    for (int _iter = 0; _iter < _entryCount; _iter++) {
                        int rank = _scores[_iter].Rank;
                        string username = _scores[_iter].User.Alias;
                        long _value = _scores[_iter].Value;

                        // Pads to at least four digits so a score part always remains, e.g. 123840
                        // gives code 840 and score 123, while 56 becomes 0056, giving code 056 and
                        // score 0.
                        string strValue = _value.ToString("D4");
                        string isoCode = strValue.Substring(strValue.Length - 3);
                        string scoreStr = strValue.Substring(0, strValue.Length - 3);
                        // Looks up the key whose value is the three-digit code; the table's values
                        // are zero-padded, which is why the code is cut as a three-character
                        // string.
                        string countryName = CountryManager.Instance.Countries.GetKey<string>(isoCode);
                        int score = int.Parse(scoreStr);

                        leaderboardScoreList.Add(new GPSUserScoreModel(score, username, countryName, rank));

                        Debug.Log(string.Format("[Index {0}]: {1}, {2}, {3}, {4}.", _iter, username, score, countryName, rank));
                    }
                }
            });
        }

        GUILayout.EndVertical();
    }

    protected void HandleLoginResult(IResult result) {
        if (result == null) {
            return;
        }

        if (!string.IsNullOrEmpty(result.RawResult)) {
            // Posts the local score as soon as the publish login returns any raw result, before
            // read permissions are requested.
            ScoreManager.Instance.PostScoreToFacebook();

            List<string> permissionScope = new List<string>();
            permissionScope.Add("public_profile");
            permissionScope.Add("email");
            permissionScope.Add("user_friends");
            FB.LogInWithReadPermissions(permissionScope, HandleReadPermissions);
        }
    }

    protected void HandleReadPermissions(IResult result) {
        if (result == null) {
            return;
        }

        if (!string.IsNullOrEmpty(result.RawResult)) {
            FB.API("/me/scores", HttpMethod.GET, HandleMeScoreResult);
        }
    }

    protected void HandleMeScoreResult(IResult result) {
        // Lets the base class handle the result before it is checked for null here.
        base.HandleResult(result);

        if (result == null) {
            return;
        }

        if (!string.IsNullOrEmpty(result.RawResult)) {
            Debug.Log(result.RawResult);
            var facebookUserScore = JsonUtility.FromJson<FacebookScoreDataModel>(result.RawResult);
            // Only the first data entry is used as the user's score and saved as the local high
            // score.
            if (facebookUserScore != null && facebookUserScore.GetData().Count > 0) {
                int fbUserScore = facebookUserScore.GetData()[0].GetScore();
                Debug.Log("facebook loaded score : " + fbUserScore);
                ScoreManager.Instance.SaveHighScore(fbUserScore);
            }
        }
    }

    protected void HandleResult(IResult result) {
        base.HandleResult(result);

        var fbScoreModel = JsonUtility.FromJson<FacebookScoreDataModel>(result.RawResult);

        if (fbScoreModel != null) {
            //remove all of the profile objects
            for (int i = 0; i < profiles.Count; i++) {
                Destroy(profiles[i]);
            }
            profiles.Clear();

            //create some new profile objects
            for (int i = 0; i < fbScoreModel.GetData().Count; i++) {
                GameObject targetProfile = Instantiate(profilePrefab);
                targetProfile.transform.SetParent(contentSizeFilter.transform);
                targetProfile.transform.localScale = new Vector3(1, 1, 1);
                profiles.Add(targetProfile);

                Dictionary<string, object> param = new Dictionary<string, object>();
                // The index travels with the image request so onImageLoaded can find the row it
                // belongs to.
                param.Add("index", i);

                var fbUserModel = fbScoreModel.GetData()[i].GetUser();
                param.Add("label", fbUserModel.GetName() + ":" + fbScoreModel.GetData()[i].GetScore().ToString());

                var paramLeanLoader = new LLOptions();
                paramLeanLoader.setOnLoadParam(param);
                paramLeanLoader.setOnLoad(onImageLoaded);

                //do load the facebook user from the Graph
                LeanLoader.load(string.Format("https://graph.facebook.com/{0}/picture?type=normal&redirect=false", fbUserModel.GetId()), paramLeanLoader);
            }

            // Recomputes vertical layout after adding rows so the list size matches the new
            // children.
            verticalLayoutGroup.CalculateLayoutInputVertical();
        }
    }

    private void onImageLoaded(Texture2D tex, Dictionary<string, object> param) {
        Debug.Log("Your image texture ready to use! :" + tex);
        int index = 0;
        // If the index is missing, index stays 0 and the first row is updated.
        Utilities.TryGetValue<int>(param, "index", out index);

        // Ignores images whose row is gone because a later refresh shortened the list.
        if (index < profiles.Count) {
            ProfileUI profileUI = profiles[index].GetComponent<ProfileUI>();
            if (profileUI != null) {
                string label = string.Empty;
                Utilities.TryGetValue(param, "label", out label);

                profileUI.label.text = label;
                profileUI.texture.texture = tex;
            }
        }
    }
}
