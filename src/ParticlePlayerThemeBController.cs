/*
 * Shows exactly one of six particle objects, matching the theme B avatar selected in ThemeManager.
 * RefreshTheme hides all six first and then enables the matching one, so switching avatars never
 * leaves two active.
 */
using Google2u;
using UnityEngine;

public class ParticlePlayerThemeBController : BaseParticlePlayerController {


    /// <summary>
    /// All six must be assigned, since every refresh deactivates each of them unconditionally.
    /// </summary>
    public GameObject particlePlayerA;
    public GameObject particlePlayerB;
    public GameObject particlePlayerC;
    public GameObject particlePlayerD;
    public GameObject particlePlayerE;
    public GameObject particlePlayerF;

    public override void RefreshTheme()
    {
        particlePlayerA.SetActive(false);
        particlePlayerB.SetActive(false);
        particlePlayerC.SetActive(false);
        particlePlayerD.SetActive(false);
        particlePlayerE.SetActive(false);
        particlePlayerF.SetActive(false);

        switch (ThemeManager.Instance.playerThemeTypes)
        {
            // Any avatar outside the B set, such as a theme C id, falls back to particle A; where
            // the default label sits does not affect matching.
            default:
                {
                    particlePlayerA.SetActive(true);
                    break;
                }
            case ThemeAvatar.rowIds.ID_CHAR_B_A:
                {
                    particlePlayerA.SetActive(true);
                    break;
                }

            case ThemeAvatar.rowIds.ID_CHAR_B_B:
                {
                    particlePlayerB.SetActive(true);
                    break;
                }
            case ThemeAvatar.rowIds.ID_CHAR_B_C:
                {
                    particlePlayerC.SetActive(true);
                    break;
                }
            case ThemeAvatar.rowIds.ID_CHAR_B_D:
                {
                    particlePlayerD.SetActive(true);
                    break;
                }
            case ThemeAvatar.rowIds.ID_CHAR_B_E:
                {
                    particlePlayerE.SetActive(true);
                    break;
                }
            case ThemeAvatar.rowIds.ID_CHAR_B_F:
                {
                    particlePlayerF.SetActive(true);
                    break;
                }
        }
    }
}
