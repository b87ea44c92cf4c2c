/*
 * Keeps the single theme D player particle object on for every avatar. RefreshTheme hides it, and
 * every branch, including the default for other ids, enables it again.
 */
using Google2u;
using UnityEngine;

public class ParticlePlayerThemeDController : BaseParticlePlayerController {


    public GameObject particlePlayerA;

    public override void RefreshTheme()
    {

        // Deactivating and then reactivating in the same call makes Unity run the object's
        // OnEnable handlers again, even if it was already active.
        particlePlayerA.SetActive(false);

        switch(ThemeManager.Instance.playerThemeTypes) {
            default: {
                particlePlayerA.SetActive(true);
                    break;

                }
            case ThemeAvatar.rowIds.ID_CHAR_D_A:
                {
                    particlePlayerA.SetActive(true);
                    break;
                }

            case ThemeAvatar.rowIds.ID_CHAR_D_B:
                {
                    particlePlayerA.SetActive(true);
                    break;
                }
            case ThemeAvatar.rowIds.ID_CHAR_D_C:
                {
                    particlePlayerA.SetActive(true);
                    break;
                }
            case ThemeAvatar.rowIds.ID_CHAR_D_D:
                {
                    particlePlayerA.SetActive(true);
                    break;
                }
            case ThemeAvatar.rowIds.ID_CHAR_D_E:
                {
                    particlePlayerA.SetActive(true);
                    break;
                }
            case ThemeAvatar.rowIds.ID_CHAR_D_F:
                {
                    particlePlayerA.SetActive(true);
                    break;
                }
        }
    }
}
