public class ThemeAvatarController : UnityEngine.MonoBehaviour {
    public System.Collections.Generic.List<AvatarSpriteIdModel> themeA;

    public System.Collections.Generic.List<AvatarSpriteIdModel> themeB;

    public System.Collections.Generic.List<AvatarSpriteIdModel> themeC;

    public System.Collections.Generic.List<AvatarSpriteIdModel> themeD;

    public System.Collections.Generic.List<AvatarSpriteIdModel> themeE;
    public ThemeAvatarController() {
    }
    public UnityEngine.Sprite GetThemeAvatarSpriteByType(Google2u.ThemeAvatar.rowIds rowId) {
        System.Collections.Generic.List<AvatarSpriteIdModel>.Enumerator enumerator = this.themeA.GetEnumerator();
        
        while (enumerator.MoveNext()) {
            AvatarSpriteIdModel current = enumerator.Current;
            if (current.rowId == rowId) {
                return current.sprite;
            }
        }
        System.Collections.Generic.List<AvatarSpriteIdModel>.Enumerator enumerator2 = this.themeB.GetEnumerator();
        
        while (enumerator2.MoveNext()) {
            AvatarSpriteIdModel current2 = enumerator2.Current;
            if (current2.rowId == rowId) {
                return current2.sprite;
            }
        }
        System.Collections.Generic.List<AvatarSpriteIdModel>.Enumerator enumerator3 = this.themeC.GetEnumerator();
        
        while (enumerator3.MoveNext()) {
            AvatarSpriteIdModel current3 = enumerator3.Current;
            if (current3.rowId == rowId) {
                return current3.sprite;
            }
        }
        System.Collections.Generic.List<AvatarSpriteIdModel>.Enumerator enumerator4 = this.themeD.GetEnumerator();
        
        while (enumerator4.MoveNext()) {
            AvatarSpriteIdModel current4 = enumerator4.Current;
            if (current4.rowId == rowId) {
                return current4.sprite;
            }
        }
        System.Collections.Generic.List<AvatarSpriteIdModel>.Enumerator enumerator5 = this.themeE.GetEnumerator();
        
        while (enumerator5.MoveNext()) {
            AvatarSpriteIdModel current5 = enumerator5.Current;
            if (current5.rowId == rowId) {
                return current5.sprite;
            }
        }
        return null;
    }
}
