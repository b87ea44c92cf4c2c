/*
 * Boots the app-wide services once. The first GameManager to wake becomes the shared Instance and
 * survives scene loads. It keeps the screen awake, caps the frame rate, signs the player into the
 * native game services if needed and starts the Facebook SDK, whose completion is only logged.
 * Later copies destroy their own object instead of running Init again.
 */
using Facebook.Unity;
using UnityEngine;
using VoxelBusters.Utility;
using NPBinding = VoxelBusters.NativePlugins.NPBinding;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            Init();
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    public void Init()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        InitGame();
        InitGameServices();
        InitFacebook();
    }

    private void InitGame()
    {
        Application.targetFrameRate = 80;
    }

    private void InitFacebook()
    {
        Facebook.Unity.FB.Init(OnFacebookInitComplete, null);
    }

    private void OnFacebookInitComplete()
    {
        var sFbInitMessage = string.Format("OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
          Facebook.Unity.FB.IsLoggedIn,
          Facebook.Unity.FB.IsInitialized);
        Debug.Log(sFbInitMessage);
    }

    private void InitGameServices()
    {
        if (NPBinding.GameServices.IsAvailable() && !NPBinding.GameServices.LocalUser.IsAuthenticated)
        {
            // Runs only when the service exists and no user is signed in yet; success and failure
            // are both only logged.
            NPBinding.GameServices.LocalUser.Authenticate((_success, _error) =>
            {
                Debug.Log("GPGS Success Login :" + _success);

                Debug.Log(string.Format("Error= {0}.", _error.GetPrintableString()));
            });
        }
    }
}
