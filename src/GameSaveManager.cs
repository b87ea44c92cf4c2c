/*
 * Singleton that loads the five save sections on Awake and survives scene changes. Each
 * LoadAndCreate reports back through OnLoadCompletedListener, which counts completions and, once
 * all five arrive, saves AppInfo and logs its version.
 */
using UnityEngine;
public class GameSaveManager : MonoBehaviour
{
    /// <summary>
    /// Must match the number of LoadAndCreate calls in Init, or the final step never runs.
    /// </summary>
    int mLoadingQueue;
    int mLoadingQueueCounter;
    public static GameSaveManager Instance;

    public GameSaveAppInfo AppInfo = new GameSaveAppInfo();
    public GameSaveThemeInfo ThemeInfo = new GameSaveThemeInfo();
    public GameSaveThemeAvatarInfo ThemeAvatarInfo = new GameSaveThemeAvatarInfo();
    public GameSaveBankInfo BankInfo = new GameSaveBankInfo();
    public GameSaveAchievementInfo GameAchievementInfo = new GameSaveAchievementInfo();

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            Init();
        }
        else if (Instance != this)
        {
            // A later copy removes itself so only the first instance loads saves.
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

	public void Init()
    {
        mLoadingQueue = 5;

        AppInfo.LoadAndCreate(0, OnLoadCompletedListener);
        ThemeInfo.LoadAndCreate(1, OnLoadCompletedListener);
        ThemeAvatarInfo.LoadAndCreate(2, OnLoadCompletedListener);
        BankInfo.LoadAndCreate(3, OnLoadCompletedListener);
        GameAchievementInfo.LoadAndCreate(4, OnLoadCompletedListener);
    }

    /// <summary>
    /// The id is not used; only the count matters.
    /// </summary>
    private void OnLoadCompletedListener(int id)
    {
        mLoadingQueueCounter++;

        if (mLoadingQueueCounter >= mLoadingQueue)
        {
            Debug.Log("OnLoadCompletedListener");
            AppInfo.Save();
            Debug.Log("App Version > "+ AppInfo.VERSION_CODE + ":" + AppInfo.VERSION_NAME);
        }
    }
}
