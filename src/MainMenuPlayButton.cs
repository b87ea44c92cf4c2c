/// <summary>
/// Shows either the locked or the unlocked visual of the play button and writes the unlock cost,
/// even when unlocked.
/// </summary>
public class MainMenuPlayButton : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject uiLocked;

    public UnityEngine.GameObject uiUnlocked;

    public UnityEngine.UI.Text tvCost;
    public void SetLock(bool locked, int unlock_cost) {
        this.uiLocked.SetActive(locked);
        this.uiUnlocked.SetActive(!locked);
        this.tvCost.text = unlock_cost.ToString();
    }
}
