/// <summary>
/// Keeps a single world particle object under this transform that matches the current theme.
/// RefreshTheme asks ThemeManager for the theme's prefab path and swaps the instance only when that
/// path has changed.
/// </summary>
public class WorldParticleController : UnityEngine.MonoBehaviour {
    private UnityEngine.GameObject worldPfxObj;

    private string worldPfxUri = string.Empty;
    public void RefreshTheme() {
        string uri = ThemeManager.Instance.GetCurrentSelectedThemeWorldParticle();
        // An unchanged path returns without doing anything. The path is stored even when it is
        // empty, so a later call with the same path does nothing.
        if (!uri.Equals(this.worldPfxUri)) {
            if (this.worldPfxObj != null) {
                UnityEngine.Object.Destroy(this.worldPfxObj);
            }
            this.worldPfxUri = uri;
            // An empty path leaves no particle object after the old one is destroyed.
            if (uri != string.Empty) {
                UnityEngine.GameObject worldPfx = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(uri, typeof(UnityEngine.GameObject)) as UnityEngine.GameObject);
                // Parented with its local position and scale reset, so the effect follows this
                // object.
                worldPfx.transform.parent = this.transform;
                worldPfx.transform.localScale = UnityEngine.Vector3.one;
                worldPfx.transform.localPosition = UnityEngine.Vector3.zero;
                this.worldPfxObj = worldPfx;
            }
        }
    }
}
