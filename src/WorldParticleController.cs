public class WorldParticleController : UnityEngine.MonoBehaviour {
    private UnityEngine.GameObject worldPfxObj;

    private string worldPfxUri = string.Empty;
    public WorldParticleController() {
    }
    public void RefreshTheme() {
        string a = ThemeManager.Instance.GetCurrentSelectedThemeWorldParticle();
        if (!a.Equals(this.worldPfxUri)) {
            if (this.worldPfxObj != null) {
                UnityEngine.Object.Destroy(this.worldPfxObj);
            }
            this.worldPfxUri = a;
            if (a != string.Empty) {
                UnityEngine.GameObject b = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(a, typeof(UnityEngine.GameObject)) as UnityEngine.GameObject) as UnityEngine.GameObject;
                b.transform.parent = this.transform;
                b.transform.localScale = UnityEngine.Vector3.one;
                b.transform.localPosition = UnityEngine.Vector3.zero;
                this.worldPfxObj = b;
            }
        }
    }
}
