/*
 * Swaps the in-game background sprite and material to match the selected theme.
 * UpdateGameBackground loads the sprite from Resources and, only if it loads, calls
 * UpdateMaterial. UpdateMaterial builds a new material from one of three shaders for themes A, B
 * and E, or falls back to the inspector's default material. For theme E, a self-restarting
 * coroutine keeps raising the shader's _Magnitude and triggers a particle controller, and
 * UpdateMaterial stops that coroutine before switching.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    public SpriteRenderer gamebackgroundImage;
    /// <summary>
    /// Material created on each theme change; it is destroyed at the start of the next
    /// UpdateMaterial.
    /// </summary>
    private Material backgroundMaterial;
    public Material defaultMaterial;
    public Shader waterAnimatedShader;
    public Shader galaxyBloomShader;
    public Shader breadboardAnimatedShader;

    [SerializeField]
    private AnimationCurve themeEAnimationCurve;

    private ParticleWorldThemeEController themeEWorldPfx;
    /// <summary>
    /// Current _Magnitude for theme E, reset to 0.01 at the start of each animation cycle.
    /// </summary>
    private float themeEMagnitude = 0.01f;

    /// <summary>
    /// Updates the game background based on theme ids.
    /// </summary>
    public void UpdateGameBackground()
    {
        string path = ThemeManager.Instance.GetCurrentSelectedThemeBackground();
        Sprite sprite = (Sprite)Resources.Load(path, typeof(Sprite));

        // If the sprite fails to load, both the sprite and the material are left as they were.
        if (sprite != null)
        {
            gamebackgroundImage.sprite = sprite;
            UpdateMaterial();
        }
    }

    /// <summary>
    /// update materials 
    /// </summary>
    private void UpdateMaterial()
    {
        // Stopping coroutines first ends any theme E loop, which would otherwise keep writing
        // _Magnitude into the material being replaced.
        StopAllCoroutines();
        Destroy(this.backgroundMaterial);
        
        switch (ThemeManager.Instance.backgroundThemeTypes)
        {
            case Google2u.Theme.rowIds.ID_THEME_A:
                {
                    this.backgroundMaterial = new Material(waterAnimatedShader);
                    this.gamebackgroundImage.material = this.backgroundMaterial;
                    Texture2D displaceTex = (Texture2D)Resources.Load("Textures/Displacements/WaterAnimatedDisplacement", typeof(Texture2D));
                    this.gamebackgroundImage.material.SetTexture("_DisplaceTex", displaceTex);
                    this.gamebackgroundImage.material.SetFloat("_Magnitude", 0.01f);
                }
                break;

            case Google2u.Theme.rowIds.ID_THEME_B:
                {
                    this.backgroundMaterial = new Material(galaxyBloomShader);
                    this.gamebackgroundImage.material = this.backgroundMaterial;
                    this.gamebackgroundImage.material.SetColor("_SelColor", new Color(0f, 0.3921569f, 0.509804f, 1f));
                    this.gamebackgroundImage.material.SetColor("_TargetColor", new Color(0.6901961f, 1f, 1f, 1f));
                }
                break;

            case Google2u.Theme.rowIds.ID_THEME_E:
                {
                    this.backgroundMaterial = new Material(breadboardAnimatedShader);
                    this.gamebackgroundImage.material = this.backgroundMaterial;
                    Texture2D displaceTex = (Texture2D)Resources.Load("Textures/Displacements/themeE_bg02", typeof(Texture2D));
                    this.gamebackgroundImage.material.SetTexture("_DisplaceTex", displaceTex);
                    this.gamebackgroundImage.material.SetColor("_Color", new Color(0.2941177f, 0.3803922f, 0.972549f, 1f));
                    this.gamebackgroundImage.material.SetColor("_GlowColor", new Color(0.227451f, 0.5215687f, 1f, 1f));
                    this.gamebackgroundImage.material.SetFloat("_Magnitude", themeEMagnitude);

                    StartCoroutine(AnimationThemeE());
                }
                break;

            // Every other theme uses the inspector-assigned defaultMaterial instead of a new one.
            default:
                {
                    this.gamebackgroundImage.material = this.defaultMaterial;
                }
                break;
        }
    }

    private IEnumerator AnimationThemeE()
    {
        // The integer overload of Random.Range excludes the upper bound, so _SetCircleWave gets 0
        // or 1.
        int random = Random.Range(0, 2);

        gamebackgroundImage.material.SetFloat("_SetCircleWave", random);

        themeEMagnitude = 0.01f;

        if (GetParticle != null)
        {
            GetParticle.StartAnimation();
        }

        // t advances at 0.9 of unscaled time, so a cycle lasts about 3 / 0.9 ≈ 3.33 seconds while
        // _Magnitude rises from 0.01 to roughly 3.34. Using unscaled time keeps the animation
        // running when timeScale is 0.
        for (float t = 0f; t < 3f; t += Time.unscaledDeltaTime * 0.9f)
        {
            themeEMagnitude += Time.unscaledDeltaTime;
            gamebackgroundImage.material.SetFloat("_Magnitude", themeEMagnitude);
            yield return null;
        }

        // Restarts itself indefinitely. Only StopAllCoroutines in UpdateMaterial, or deactivating
        // the GameObject, ends the loop.
        StartCoroutine(AnimationThemeE());
    }

    /// <summary>
    /// Cached FindObjectOfType lookup. If no controller exists it stays null and is searched again
    /// each cycle.
    /// </summary>
    private ParticleWorldThemeEController GetParticle
    {
        get
        {
            if (themeEWorldPfx == null)
            {
                themeEWorldPfx = FindObjectOfType(typeof(ParticleWorldThemeEController)) as ParticleWorldThemeEController;
            }

            return themeEWorldPfx;
        }
    }
}
