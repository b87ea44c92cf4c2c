/*
 * Runs from a scene's loader object and creates each persistent manager from its prefab only when
 * that manager has no instance yet.
 */
using UnityEngine;

public class GameLoader : MonoBehaviour {
    public GameManager gameManager;
    public ScoreManager scoreManager;
    public CountryManager countryManager;
    public GameSaveManager gameSaveManager;
    public GameSoundManager gameSoundManager;
    public AdMobManager admobManager;

    void Awake() {
        // Each manager's Awake sets its static Instance, so reloading this scene finds them set
        // and creates no duplicates.
        if (GameManager.Instance == null) {
            Instantiate(gameManager);
        }

        if (CountryManager.Instance == null) {
            Instantiate(countryManager);
        }

        if (ScoreManager.Instance == null) {
            Instantiate(scoreManager);
        }

        if (GameSaveManager.Instance == null) {
            Instantiate(gameSaveManager);
        }

        if (GameSoundManager.Instance == null) {
            Instantiate(gameSoundManager);
        }

        if (AdMobManager.Instance == null) {
            Instantiate(admobManager);
        }
    }
}
