/*
 * Settings menu with audio switches, sharing, rating, an external page link, and a combined
 * sign-in/sign-out button for Facebook and native game services. Init binds each button, and
 * ReadyThePop refreshes the sign-in label and loads the saved audio flags into the toggle. The
 * audio switches follow the pause menu's steps and also log the new state to Firebase Analytics.
 * The sign-in label is recomputed after each login change, including inside the asynchronous game
 * services callbacks.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using Google2u;
using Popup;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using GoogleMobileAds.Api;
using Firebase.Analytics;

public class PopupSettings : PopupMain
{
    public Button btnVisitUs;
    public Button btnRate;
    public Button btnSignout;
    public Button btnMusicSwitch;
    public Button btnSoundSwitch;
    public Button btnShare;

    public MusicSettingsToggle musicSettingToggle;

    public Text txtSignInOrOut;
    public Image imageSignout;

    public override void Init()
    {
        base.Init();

        btnVisitUs.onClick.AddListener(VisitUs);
        btnRate.onClick.AddListener(Rate);
        btnSignout.onClick.AddListener(SignInOrOut);
        btnMusicSwitch.onClick.AddListener(MusicSwitch);
        btnSoundSwitch.onClick.AddListener(SoundSwitch);
        btnShare.onClick.AddListener(SocialShare);
    }

    void SocialShare()
    {
        // Builds a native share sheet with a fixed message and link and places its popover at the
        // last touch. The share result is only logged.
        SocialShareSheet _shareView = new SocialShareSheet();
        _shareView.Text = "Try to beat me!";
        _shareView.URL = "http://www.studio.example/theorbitrace.html?appstore=true";

        NPBinding.UI.SetPopoverPointAtLastTouchPosition();
        NPBinding.Sharing.ShowView(_shareView, FinishedSharing);
    }

    private void FinishedSharing(eShareResult _result)
    {
        Debug.Log("Finished sharing");
        Debug.Log("Share Result = " + _result);
    }

    private void MusicSwitch()
    {
        // Flips the toggle, mutes or unmutes the Music bus, saves both flags, then logs "on" or
        // "off".
        musicSettingToggle.MusicToggle();

        if (!musicSettingToggle.MusicOn)
            MasterAudio.MuteBus("Music");
        else
            MasterAudio.UnmuteBus("Music", true);

        GameSaveManager.Instance.AppInfo.SaveMusicSoundSettings(musicSettingToggle.MusicOn, musicSettingToggle.SoundOn);
        Firebase.Analytics.FirebaseAnalytics.LogEvent("game_setting", "music", musicSettingToggle.MusicOn ? "on" : "off");
    }

    private void SoundSwitch()
    {
        musicSettingToggle.SoundToggle();

        if (!musicSettingToggle.SoundOn)
            MasterAudio.MuteBus("Sound");
        else
            MasterAudio.UnmuteBus("Sound", true);

        GameSaveManager.Instance.AppInfo.SaveMusicSoundSettings(musicSettingToggle.MusicOn, musicSettingToggle.SoundOn);
        Firebase.Analytics.FirebaseAnalytics.LogEvent("game_setting", "sound", musicSettingToggle.SoundOn ? "on" : "off");
    }

    public override void ReadyThePop()
    {
        base.ReadyThePop();

        RefreshSignInOrOut();

        musicSettingToggle.SetMusicToggle(GameSaveManager.Instance.AppInfo.MUSIC);
        musicSettingToggle.SetSoundToggle(GameSaveManager.Instance.AppInfo.SOUND);
    }

    void RefreshSignInOrOut()
    {
        // The label offers sign out when either Facebook or the game services user is signed in,
        // and sign in only when neither is.
        var isAuthenticated = NPBinding.GameServices.LocalUser.IsAuthenticated;
        var isLoggedIn = Facebook.Unity.FB.IsLoggedIn;

        if (isAuthenticated || isLoggedIn)
        {
            txtSignInOrOut.text = StringTable.Instance.GetRow(StringTable.rowIds.ID_SIGN_OUT).GetStringData(GameConfig.APP_LOCALE);
        }
        else
        {
            txtSignInOrOut.text = StringTable.Instance.GetRow(StringTable.rowIds.ID_SIGN_IN).GetStringData(GameConfig.APP_LOCALE);
        }
    }

    void VisitUs()
    {
        // Logs the tap, then hands a fixed page to Application.OpenURL.
        Firebase.Analytics.FirebaseAnalytics.LogEvent("game_setting", "button", "visit_us");
        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }

    void Rate()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("game_setting", "button", "rate_us");
        NPBinding.Utility.RateMyApp.AskForReviewNow();
    }

    void SignInOrOut()
    {
        // Facebook is logged out first, if it is logged in. Game services are then checked on
        // their own: a signed-in user is signed out, and sign-in is tried only when neither
        // account was signed in. A user logged into Facebook only is logged out of Facebook by one
        // tap, and no game services sign-in starts.
        var isLoggedIn = Facebook.Unity.FB.IsLoggedIn;
        if (isLoggedIn)
        {
            Facebook.Unity.FB.LogOut();
            RefreshSignInOrOut();
        }

        var isAuthenticated = NPBinding.GameServices.LocalUser.IsAuthenticated;

        if (isAuthenticated)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("game_setting", "button", "sign_out");
            // Sign-out finishes asynchronously, so the label is refreshed again inside the
            // callback whatever the outcome.
            NPBinding.GameServices.LocalUser.SignOut((bool _success, string _error) =>
            {
                if (_success)
                    Debug.LogWarning("Local user is signed out successfully");
                else
                    Debug.LogError("Request to signout local user failed");

                RefreshSignInOrOut();
            });
        }
        else if (!isLoggedIn)
        {
            NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) =>
            {
                if (_success)
                    Debug.LogWarning("Local user is sign-in successfully");
                else
                    Debug.LogError("Request to sign-in local user failed");

                RefreshSignInOrOut();
            });
        }
    }
}
