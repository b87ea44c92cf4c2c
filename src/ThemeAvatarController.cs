/// <summary>
/// Finds the sprite for a theme avatar row id by searching the five inspector-filled lists themeA
/// through themeE in order, and returns the first match or null.
/// </summary>
public class ThemeAvatarController : UnityEngine.MonoBehaviour {
    public System.Collections.Generic.List<AvatarSpriteIdModel> themeA;

    public System.Collections.Generic.List<AvatarSpriteIdModel> themeB;

    public System.Collections.Generic.List<AvatarSpriteIdModel> themeC;

    public System.Collections.Generic.List<AvatarSpriteIdModel> themeD;

    public System.Collections.Generic.List<AvatarSpriteIdModel> themeE;
    public UnityEngine.Sprite GetThemeAvatarSpriteByType(Google2u.ThemeAvatar.rowIds rowId) {
        // If a row id appears in more than one list, the earlier list wins. All five lists must be
        // assigned, because foreach over a null list throws.
        foreach (AvatarSpriteIdModel current in this.themeA) {
            if (current.rowId == rowId) {
                return current.sprite;
            }
        }
        foreach (AvatarSpriteIdModel current in this.themeB) {
            if (current.rowId == rowId) {
                return current.sprite;
            }
        }
        foreach (AvatarSpriteIdModel current in this.themeC) {
            if (current.rowId == rowId) {
                return current.sprite;
            }
        }
        foreach (AvatarSpriteIdModel current in this.themeD) {
            if (current.rowId == rowId) {
                return current.sprite;
            }
        }
        foreach (AvatarSpriteIdModel current in this.themeE) {
            if (current.rowId == rowId) {
                return current.sprite;
            }
        }
        // No list held the row id.
        return null;
    }
}
