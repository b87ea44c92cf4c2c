/*
 * Recolours the player's two particle renderers to match the selected avatar variant, picking one
 * of six textures assigned in the inspector. RefreshTheme overrides the base controller's hook,
 * and PlayerController calls it whenever the particles are updated.
 */
using UnityEngine;
using Google2u;

public class ParticlePlayerThemeEController : BaseParticlePlayerController
{
    public Texture2D spriteParticlePlayerA;
    public Texture2D spriteParticlePlayerB;
    public Texture2D spriteParticlePlayerC;
    public Texture2D spriteParticlePlayerD;
    public Texture2D spriteParticlePlayerE;
    public Texture2D spriteParticlePlayerF;

    public ParticleSystemRenderer particleA;
    public ParticleSystemRenderer particleB;

    #region implemented abstract members of BaseParticlePlayerController

    /// <summary>
    /// Refreshs the theme.
    /// </summary>
    public override void RefreshTheme ()
    {
        // Any variant without its own case falls through to the default, which uses texture A.
        // Reading Renderer.material gives each renderer its own material instance, so only these
        // two renderers change.
        switch (ThemeManager.Instance.playerThemeTypes)
        {
        case ThemeAvatar.rowIds.ID_CHAR_E_A:
        default:
            particleA.material.mainTexture = spriteParticlePlayerA;
            particleB.material.mainTexture = spriteParticlePlayerA;
            break;
        case ThemeAvatar.rowIds.ID_CHAR_E_B:
            particleA.material.mainTexture = spriteParticlePlayerB;
            particleB.material.mainTexture = spriteParticlePlayerB;
            break;
        case ThemeAvatar.rowIds.ID_CHAR_E_C:
            particleA.material.mainTexture = spriteParticlePlayerC;
            particleB.material.mainTexture = spriteParticlePlayerC;
            break;
        case ThemeAvatar.rowIds.ID_CHAR_E_D:
            particleA.material.mainTexture = spriteParticlePlayerD;
            particleB.material.mainTexture = spriteParticlePlayerD;
            break;
        case ThemeAvatar.rowIds.ID_CHAR_E_E:
            particleA.material.mainTexture = spriteParticlePlayerE;
            particleB.material.mainTexture = spriteParticlePlayerE;
            break;
        case ThemeAvatar.rowIds.ID_CHAR_E_F:
            particleA.material.mainTexture = spriteParticlePlayerF;
            particleB.material.mainTexture = spriteParticlePlayerF;
            break;
        }
    }

    #endregion
}
