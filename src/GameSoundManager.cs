/*
 * Plays one looping background track per theme through Master Audio; the first instance becomes
 * the shared Instance and persists across scenes.
 */
using DarkTonic.MasterAudio;
using Google2u;
using UnityEngine;

public class GameSoundManager : MonoBehaviour
{
    public static GameSoundManager Instance;

    public AudioClip THEME_A_MUSIC;
    public AudioClip THEME_B_MUSIC;
    public AudioClip THEME_C_MUSIC;
    public AudioClip THEME_D_MUSIC;
    public AudioClip THEME_E_MUSIC;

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

    public void Init()
    {
    }

    public void PlayThemeMusic(Theme.rowIds rowId)
    {
        // Stopping every Master Audio sound first keeps the previous theme's loop from playing
        // beside the new one; a theme with no case below leaves everything silent.
        MasterAudio.StopEverything();
        switch (rowId)
        {
            case Theme.rowIds.ID_THEME_A: { MasterAudio.PlaySound("water-loop"); break; }
            case Theme.rowIds.ID_THEME_B: { MasterAudio.PlaySound("galaxy-loop"); break; }
            case Theme.rowIds.ID_THEME_C: { MasterAudio.PlaySound("desert-loop"); break; }
            case Theme.rowIds.ID_THEME_D: { MasterAudio.PlaySound("hero-loop1"); break; }
            case Theme.rowIds.ID_THEME_E: { MasterAudio.PlaySound("pac-bot"); break; }
        }
    }
}
