/*
 * Retextures two particle renderers for the theme C avatar selected in ThemeManager. Each avatar
 * id maps to one of six textures, and both renderers always receive the same one. Ids outside the
 * C set use texture A.
 */
using Google2u;
using UnityEngine;

public class ParticlePlayerThemeCController : BaseParticlePlayerController {


    public Texture2D spriteParticlePlayerA;
    public Texture2D spriteParticlePlayerB;
    public Texture2D spriteParticlePlayerC;
    public Texture2D spriteParticlePlayerD;
    public Texture2D spriteParticlePlayerE;
    public Texture2D spriteParticlePlayerF;
    /// <summary>
    /// Both renderers must be assigned, since every branch writes to both.
    /// </summary>
    public ParticleSystemRenderer particleA;
    public ParticleSystemRenderer particleB;

    /// <summary>
    /// Nothing is reset beforehand, because each branch overwrites both textures.
    /// </summary>
    public override void RefreshTheme()
    {
        switch (ThemeManager.Instance.playerThemeTypes)
        {
            default:
                {
                    // Reading renderer.material gives that renderer its own material copy, so the
                    // new texture does not reach the shared material asset or other renderers that
                    // use it.
                    particleA.material.mainTexture = spriteParticlePlayerA;
                    particleB.material.mainTexture = spriteParticlePlayerA;
                    break;
                }
            case ThemeAvatar.rowIds.ID_CHAR_C_A:
                {
                    particleA.material.mainTexture = spriteParticlePlayerA;
                    particleB.material.mainTexture = spriteParticlePlayerA;
                    break;
                }

            case ThemeAvatar.rowIds.ID_CHAR_C_B:
                {
                    particleA.material.mainTexture = spriteParticlePlayerB;
                    particleB.material.mainTexture = spriteParticlePlayerB;
                    break;
                }
            case ThemeAvatar.rowIds.ID_CHAR_C_C:
                {
                    particleA.material.mainTexture = spriteParticlePlayerC;
                    particleB.material.mainTexture = spriteParticlePlayerC;
                    break;
                }
            case ThemeAvatar.rowIds.ID_CHAR_C_D:
                {
                    particleA.material.mainTexture = spriteParticlePlayerD;
                    particleB.material.mainTexture = spriteParticlePlayerD;
                    break;
                }
            case ThemeAvatar.rowIds.ID_CHAR_C_E:
                {
                    particleA.material.mainTexture = spriteParticlePlayerE;
                    particleB.material.mainTexture = spriteParticlePlayerE;
                    break;
                }
            case ThemeAvatar.rowIds.ID_CHAR_C_F:
                {
                    particleA.material.mainTexture = spriteParticlePlayerF;
                    particleB.material.mainTexture = spriteParticlePlayerF;
                    break;
                }
        }
    }
}
