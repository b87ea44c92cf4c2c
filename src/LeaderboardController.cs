/*
 * Shows two score lists on one screen: Facebook friend scores and a Game Services world top list,
 * with a tab bar to switch between them and a header row for the local player's own entry. Start
 * builds the lists, selects the friend tab, then checks both logins and fetches whatever is
 * reachable. Facebook data comes through a chain of callbacks: login with publish rights, then
 * read rights, then the player's own score, then the app's score list, then one profile picture
 * per row. The world list is decoded in one callback. Both paths store the player's own entry in a
 * field that UpdateMyScore uses to fill the header for the visible tab.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;
using Facebook.Unity;
using UnityEngine.SceneManagement;
using Firebase.Analytics;
using DG.Tweening;

public class LeaderboardController : MonoBehaviour 
{

	public VerticalLayoutGroup verticalLayoutGroupFacebook;
	public VerticalLayoutGroup verticalLayoutGroupGoogle;

	public GameObject scrollViewFacebook;
	public GameObject scrollViewGoogle;

	/// <summary>
	/// Header row for the local player. Its uniqueId is the key OnProfileImageLoaded uses to find
	/// the player's own row in the friend list.
	/// </summary>
	public ListItemScore myScore;

	/// <summary>
	/// Rows of the friend list in arrival order. OnProfileImageLoaded finds a row by the index it
	/// was given when the row was created.
	/// </summary>
	private List<GameObject> facebookScoreItems;
	/// <summary>
	/// The player's own Facebook entry. It stays null until HandleMeScoreResult succeeds; rank and
	/// sprite are added later, when the matching friend row's picture loads.
	/// </summary>
	private FacebookScoreModel facebookMyScore;

	public GameObject prefabListItemScore;
	
	public GameObject btnFriendRank;
	public GameObject btnWorldRank;

	public Image btnFriend;
	public Image btnWorld;
	
	public Text txtFriendRank;
	public Text txtWorldRank;

	public GameObject panelLoginFacebook;
	public GameObject panelLoginGPS;

	public Color colorHighlightedButton;
	public Color colorInactiveButton;
	public Color colorHighlightedText;
	public Color colorInactiveText;

	/// <summary>
	/// Either btnFriendRank or btnWorldRank. It decides which login panel CheckLoginStatus may show
	/// and which data UpdateMyScore puts in the header.
	/// </summary>
	private GameObject selectedBtnTab;

	private Leaderboard m_curLeaderboard;

	private List<GameObject> googleScoreItems;
	/// <summary>
	/// The player's own world entry, decoded in HandleWorldScoresResult. It stays null if the
	/// service returns no local score.
	/// </summary>
	private GPSUserScoreModel gpsMyScore;

	public Sprite defaultProfileTex;

	private Vector3 btnInactiveScale = new Vector3(0.7f,0.7f,1f);
	/// <summary>
	/// Non-uniform scale applied to flag sprites so they show taller than the square profile
	/// pictures.
	/// </summary>
	private Vector2 flagScale = new Vector2(1f,1.3f);

	void Start()
	{
		facebookScoreItems = new List<GameObject>();
		googleScoreItems = new List<GameObject> ();
		// ShowFriendRank must run before CheckLoginStatus, because it sets selectedBtnTab;
		// otherwise neither login panel would match the selected tab.
		ShowFriendRank();

		CheckLoginStatus();
	}

	/// <summary>
	/// For each service, shows the login panel only when its tab is selected and the user is logged
	/// out. When logged in, it starts the score fetch whatever tab is selected. The Game Services
	/// part is skipped entirely when the service is unavailable.
	/// </summary>
	private void CheckLoginStatus()
	{
		if (!FB.IsLoggedIn)
		{
			if(selectedBtnTab == btnFriendRank) SetShowPanelLoginFacebook(true);	
		}
		else
		{
			if(selectedBtnTab == btnFriendRank) SetShowPanelLoginFacebook(false);
			GetFacebookFriendScores();
		}

		if(NPBinding.GameServices.IsAvailable())
		{
			if(!NPBinding.GameServices.LocalUser.IsAuthenticated)
			{
				if(selectedBtnTab == btnWorldRank) SetShowPanelLoginGPS(true);
			}
			else
			{
				if(selectedBtnTab == btnWorldRank) SetShowPanelLoginGPS(false);
				GetGPSWorldScores();
			}
		}
	}

	private void GetFacebookFriendScores()
	{	
		FB.API("/me/scores", HttpMethod.GET, HandleMeScoreResult);
	}
	
	private void GetGPSWorldScores()
	{
		// Creates a handle on the leaderboard with global ID "WorldRanking" and loads up to 100
		// top scores into HandleWorldScoresResult.
		m_curLeaderboard		= NPBinding.GameServices.CreateLeaderboardWithGlobalID("WorldRanking");
		m_curLeaderboard.MaxResults = 100;
		m_curLeaderboard.LoadTopScores(HandleWorldScoresResult);
	}

	public void LoginFacebook()
	{
		var perms = new List<string>(){"publish_actions"};
		// Publish rights are requested first. HandleLoginFacebookResult then asks for read rights,
		// so a user passes through two login prompts in sequence.
		FB.LogInWithPublishPermissions(perms, HandleLoginFacebookResult);
	}

	public void LoginGPS()
	{
		if(NPBinding.GameServices.IsAvailable())
		{
			if(!NPBinding.GameServices.LocalUser.IsAuthenticated)
			{
				// After a successful authentication the world scores load at once; on failure
				// nothing else happens, and the login panel stays as it is.
				NPBinding.GameServices.LocalUser.Authenticate((success, error) =>{
					Debug.Log("GPGS Success Login :"+success);
					Debug.Log("Error= "+error.GetPrintableString()+".");
					if(success) GetGPSWorldScores();
				});
			}
			else
			{
				GetGPSWorldScores();
			}
		}
	}
	
	protected void HandleLoginFacebookResult(IResult result)
	{
		if (result == null)
		{			
			return;
		}
		
		if (string.IsNullOrEmpty(result.RawResult))
		{			
			return;
		}
		else
		{
			// Once any non-empty publish login result arrives, the stored score is posted and read
			// permissions are requested. The raw result is not checked for cancellation.
			ScoreManager.Instance.PostScoreToFacebook();
			var perms = new List<string>(){"public_profile", "email", "user_friends"};
			FB.LogInWithReadPermissions(perms, HandleFacebookReadPermissions);
		}
	}

	protected void HandleFacebookReadPermissions(IResult result)
	{
		if (result == null)
		{
			return;
		}
		
		if (string.IsNullOrEmpty(result.RawResult))
		{
			return;
		}
		else
		{
			FB.API("/me/scores", HttpMethod.GET, HandleMeScoreResult);
		}
	}

	/// <summary>
	/// Takes the first entry of the /me/scores data as the player's own score. It saves that entry
	/// as the high score, fills the header and facebookMyScore, and only then asks for the app-wide
	/// score list. When there is no entry, the friend list is never requested.
	/// </summary>
	protected void HandleMeScoreResult(IResult result)
	{		
		
		if (result == null)
		{
			return;
		}
		
		if (string.IsNullOrEmpty(result.RawResult))
		{
			return;
		}
		else
		{
			Debug.Log(result.RawResult);
			FacebookScoreDataModel jsonScore = JsonUtility.FromJson<FacebookScoreDataModel>(result.RawResult);
			if(jsonScore != null && jsonScore.GetData().Count > 0)
			{
				int score = jsonScore.GetData()[0].GetScore();
				ScoreManager.Instance.SaveHighScore(score);

				//Update My Score
				myScore.txtName.text = jsonScore.GetData()[0].GetUser().GetName();
				myScore.txtScore.text = score.ToString();
				myScore.uniqueId = jsonScore.GetData()[0].GetUser().GetId();								
				facebookMyScore = new FacebookScoreModel();
				facebookMyScore.score = score;
				facebookMyScore.user = jsonScore.GetData()[0].GetUser();

				//Get Friends Ranking
				FB.API("/"+FB.AppId+"/scores?fields=score,user", HttpMethod.GET, HandleFriendScoresResult);
			}			
		}
	}

	/// <summary>
	/// Rebuilds the friend list from scratch. Each row is created empty and gets its name, score
	/// and rank only when its profile picture request calls back, so rows can fill in out of order.
	/// </summary>
	protected void HandleFriendScoresResult(IResult result)
	{		
		
		if (result != null && result.RawResult != null)
		{
			FacebookScoreDataModel jsonScores = JsonUtility.FromJson<FacebookScoreDataModel>(result.RawResult);			
			if(jsonScores != null)			
			{
				//Clear all items
				for(int i=0;i<verticalLayoutGroupFacebook.transform.childCount;++i)
				{
					// Destroy is deferred to the end of the frame, so childCount does not shrink
					// during the loop and every old row is reached.
					Destroy(verticalLayoutGroupFacebook.transform.GetChild(i).gameObject);
				}
				facebookScoreItems.Clear ();

				for(int i=0;i< jsonScores.GetData().Count;++i)
				{
					GameObject itemScore = Instantiate(prefabListItemScore);
					itemScore.transform.SetParent(verticalLayoutGroupFacebook.transform);
					itemScore.transform.localScale = Vector3.one;
					ListItemScore itemController = itemScore.GetComponent<ListItemScore>();
					// Rows alternate background color by index parity: even rows get the darker
					// blue, odd rows the lighter blue.
					if(i%2 == 0)
					{
						itemController.imageBG.color = new Color(0,106f/255,1);
					}
					else
					{
						itemController.imageBG.color = new Color(0,165f/255,1);
					}
					facebookScoreItems.Add (itemScore);
					Dictionary<string,object> param = new Dictionary<string, object>();
					FacebookScoreUserModel userProfile = jsonScores.GetData()[i].GetUser();
					// The row index travels with the image request. The callback uses it to find
					// the row and to derive the displayed rank, which is position in the returned
					// list plus one.
					param.Add(KeyConfig.PLAYER_INDEX, i);
					param.Add(KeyConfig.PLAYER_NAME, userProfile.GetName());
					param.Add(KeyConfig.PLAYER_SCORE, jsonScores.GetData()[i].GetScore().ToString());
					param.Add(KeyConfig.PLAYER_UNIQUE_ID, jsonScores.GetData()[i].GetUser().GetId());
					LeanLoader.load("https://graph.facebook.com/"+userProfile.GetId()+"/picture?type=normal&redirect=false",new LLOptions().setOnLoadParam(param).setOnLoad(OnProfileImageLoaded));
				}
				verticalLayoutGroupFacebook.CalculateLayoutInputVertical();
				SetShowPanelLoginFacebook(false);
			}
		}
		
	}
	
	/// <summary>
	/// The error string is logged before _scores is checked. A null _scores leaves the existing
	/// list and header untouched.
	/// </summary>
	protected void HandleWorldScoresResult(Score[] _scores, Score _localUserScore, string _error)
	{
		Debug.Log("Error= "+_error.GetPrintableString()+".");
		if (_scores != null)
		{
			//Clear All Items
			for(int i=0;i<verticalLayoutGroupGoogle.transform.childCount;++i)
			{
				Destroy(verticalLayoutGroupGoogle.transform.GetChild(i).gameObject);
			}
			googleScoreItems.Clear ();
			
			List<GPSUserScoreModel> googleScores = new List<GPSUserScoreModel>();
			int scoreLength = _scores.Length;
			SetShowPanelLoginGPS(false);

			Debug.Log(string.Format("Totally {0} score entries were loaded.", scoreLength));
			Debug.Log(string.Format("Local user score= {0}.", _localUserScore == null ? "NULL" : _localUserScore.ToString()));

			// The stored value packs two fields. The last three digits, after zero-padding to at
			// least four digits, are a country key resolved through CountryManager; the remaining
			// leading digits are the score. Example: 12345 gives key "345" and score 12; 42
			// becomes "0042", giving key "042" and score 0.
			if(_localUserScore != null)
			{
				int myRank = _localUserScore.Rank;
				string myName = _localUserScore.User.Alias;
				long myRawScore = _localUserScore.Value;
				string MyRawStringScore = myRawScore.ToString("D4");
				string myCountryScore = MyRawStringScore.Substring(MyRawStringScore.Length-3);
				string myScoreValue = MyRawStringScore.Substring(0,MyRawStringScore.Length-3);
				string myCountryCodeTxt = CountryManager.Instance.Countries.GetKey(myCountryScore);
				int myRealScore = int.Parse(myScoreValue);
				gpsMyScore = new GPSUserScoreModel(myRealScore,myName,myCountryCodeTxt,myRank);
			}
			// Runs even when _localUserScore is null, so the header then shows whatever gpsMyScore
			// held before, or the placeholder.
			UpdateMyScore();

			for(int i=0;i < scoreLength;++i)
			{
				int rank = _scores[i].Rank;
				string userName = _scores[i].User.Alias;
				long rawScore = _scores[i].Value;
				string rawScoreString = rawScore.ToString("D4");
				string countryScore = rawScoreString.Substring(rawScoreString.Length-3);
				string scoreValue = rawScoreString.Substring(0,rawScoreString.Length-3);
				string countryCodeTxt = CountryManager.Instance.Countries.GetKey(countryScore);
				int realScore = int.Parse(scoreValue);
				googleScores.Add(new GPSUserScoreModel(realScore,userName,countryCodeTxt,rank));
				
				GameObject itemScore = Instantiate(prefabListItemScore);
				itemScore.transform.SetParent(verticalLayoutGroupGoogle.transform);
				itemScore.transform.localScale = Vector3.one;
				ListItemScore itemController = itemScore.GetComponent<ListItemScore>();
				if(i%2 == 0)
				{
					itemController.imageBG.color = new Color(0,106f/255,1);
				}
				else
				{
					itemController.imageBG.color = new Color(0,165f/255,1);
				}

				// The displayed number is list position plus one; the service's Rank goes only
				// into the model.
				itemController.txtNumber.text = (i+1).ToString();
				itemController.txtName.text = userName;
				itemController.txtScore.text = realScore.ToString();

				Texture2D miniFlag = CountryManager.Instance.GetCountryMiniFlagByIsoCode(countryCodeTxt);
				// When no flag is found for the code, the row keeps the prefab's default image.
				if(miniFlag != null)
				{
					itemController.imageProfile.sprite = Sprite.Create ( miniFlag , new Rect( 0 , 0 , miniFlag.width , miniFlag.height ) , new Vector2( 0.5f , 0.5f ) );
					itemController.imageProfile.transform.localScale = flagScale;
				}
				googleScoreItems.Add(itemScore);
			}
			verticalLayoutGroupGoogle.CalculateLayoutInputVertical();
		}
	}

	/// <summary>
	/// Callback for one friend row's picture. An index beyond the current list, for example after a
	/// rebuild with fewer rows, is ignored. The texts are set even when tex is null, so a failed
	/// image still fills the row. When the row's id equals the header's uniqueId, its rank and
	/// sprite are copied into facebookMyScore and the header.
	/// </summary>
	private void OnProfileImageLoaded(Texture2D tex,Dictionary<string,object> param)
	{
		int index = 0;
		param.TryGetValue(KeyConfig.PLAYER_INDEX, out index);
		if(index < facebookScoreItems.Count)
		{
			ListItemScore itemController = facebookScoreItems[index].GetComponent<ListItemScore>();
			if(itemController != null)
			{
				string rank = (index + 1).ToString();
				string name = string.Empty;
				param.TryGetValue(KeyConfig.PLAYER_NAME, out name);
				string score = string.Empty;
				param.TryGetValue(KeyConfig.PLAYER_SCORE, out score);
				string playerId = string.Empty;
				param.TryGetValue(KeyConfig.PLAYER_UNIQUE_ID, out playerId);				
				itemController.txtNumber.text = rank+".";
				itemController.txtName.text = name;
				itemController.txtScore.text = score;
				if(tex != null)
				{
					itemController.imageProfile.sprite = Sprite.Create ( tex , new Rect( 0 , 0 , tex.width , tex.height ) , new Vector2( 0.5f , 0.5f ) );
				}

				if(playerId.Equals(myScore.uniqueId))
				{
					facebookMyScore.rank = index+1;
					facebookMyScore.spriteProfile = itemController.imageProfile.sprite;
					myScore.txtNumber.text = itemController.txtNumber.text;
					myScore.imageProfile.sprite = itemController.imageProfile.sprite;
				}
				
			}
		}

	}


	private void SetShowPanelLoginFacebook(bool active)
	{
		panelLoginFacebook.SetActive(active);
	}

	private void SetShowPanelLoginGPS(bool active)
	{
		panelLoginGPS.SetActive(active);
	}

	public void ShowFriendRank()
	{
		selectedBtnTab = btnFriendRank;

		SetBtnFriendRankActive(true);
		SetBtnWorldRankActive(false);
		scrollViewFacebook.SetActive(true);
		scrollViewGoogle.SetActive(false);
		UpdateMyScore();
	}

	public void ShowWorldRank()
	{
		selectedBtnTab = btnWorldRank;

		SetBtnFriendRankActive(false);
		SetBtnWorldRankActive(true);
		scrollViewFacebook.SetActive(false);
		scrollViewGoogle.SetActive(true);
		UpdateMyScore();
	}
	
	/// <summary>
	/// Fills the header from the stored entry for the selected tab, or with placeholders when that
	/// entry is null. World mode uses the stretched flag scale; friend mode resets the scale.
	/// </summary>
	private void UpdateMyScore()
	{
		if(selectedBtnTab == btnFriendRank)
		{
			myScore.imageProfile.transform.localScale = Vector2.one;
			if(facebookMyScore != null)
			{
				myScore.txtNumber.text = facebookMyScore.rank.ToString()+".";
				myScore.imageProfile.sprite = facebookMyScore.spriteProfile;
				myScore.txtName.text = facebookMyScore.GetUser().GetName();
				myScore.txtScore.text = facebookMyScore.score.ToString();
			}
			else
			{
				EmtpyMyScore();
			}
		}
		else if(selectedBtnTab == btnWorldRank)
		{
			myScore.imageProfile.transform.localScale = flagScale;
			if(gpsMyScore != null)
			{
				myScore.txtNumber.text = gpsMyScore.GetRank.ToString()+".";
				Texture2D miniFlag = CountryManager.Instance.GetCountryMiniFlagByIsoCode(gpsMyScore.GetCountryCode);
				if(miniFlag != null)
				{
					myScore.imageProfile.sprite = Sprite.Create ( miniFlag , new Rect( 0 , 0 , miniFlag.width , miniFlag.height ) , new Vector2( 0.5f , 0.5f ) );
				}
				myScore.txtName.text = gpsMyScore.GetName;
				myScore.txtScore.text = gpsMyScore.GetScore.ToString();
			}
			else
			{
				EmtpyMyScore();
			}
		}
	}

	private void EmtpyMyScore()
	{
		myScore.txtNumber.text = "?.";
		myScore.imageProfile.sprite = defaultProfileTex;
		myScore.txtName.text = "???";
		myScore.txtScore.text = "???";
	}
	
	/// <summary>
	/// The scale tweens over 0.2 seconds, between full size and the smaller inactive scale, while
	/// the colors change at once. SetBtnWorldRankActive works the same way for the other tab.
	/// </summary>
	private void SetBtnFriendRankActive(bool active)
	{
		if(active)
		{	
			DOTween.To(()=> btnFriendRank.transform.localScale, x=> btnFriendRank.transform.localScale = x, Vector3.one, 0.2f);
			btnFriend.color = colorHighlightedButton;
			txtFriendRank.color = colorHighlightedText;
		}
		else
		{
			DOTween.To(()=> btnFriendRank.transform.localScale, x=> btnFriendRank.transform.localScale = x, btnInactiveScale, 0.2f);	
			btnFriend.color = colorInactiveButton;
			txtFriendRank.color = colorInactiveText;
		}
	}
	
	private void SetBtnWorldRankActive(bool active)
	{
		if(active)
		{				
			DOTween.To(()=> btnWorldRank.transform.localScale, x=> btnWorldRank.transform.localScale = x, Vector3.one, 0.2f);
			btnWorld.color = colorHighlightedButton;
			txtWorldRank.color = colorHighlightedText;
		}else
		{
			DOTween.To(()=> btnWorldRank.transform.localScale, x=> btnWorldRank.transform.localScale = x, btnInactiveScale, 0.2f);
			btnWorld.color = colorInactiveButton;
			txtWorldRank.color = colorInactiveText;
		}
	}
	
	public void BackToMainMenu()
	{
		SceneManager.LoadScene("Game");
	}

	public void ShowNativeLeaderboard()
	{
		// Opens the platform's own leaderboard UI for "OrdinaryRanking" over all time; the close
		// callback only logs.
		NPBinding.GameServices.ShowLeaderboardUIWithGlobalID("OrdinaryRanking", eLeaderboardTimeScope.ALL_TIME, (_error)=>{
			Debug.Log("Closed leaderboard UI.");
		});
	}
	
}
