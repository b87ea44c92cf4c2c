/*
 * Fades the splash sprite from its starting color to transparent, waits, then tweens it back to
 * the starting color and loads the Game scene.
 */
using DG.Tweening;

public class SplashScreenController : UnityEngine.MonoBehaviour {
    public float m_fadeInSeconds;
    public float m_fadeOutSeconds;
    public float m_displayInSeconds;
    public UnityEngine.SpriteRenderer m_sprite;
    /// <summary>
    /// The sprite's starting color, saved as the target of the closing tween.
    /// </summary>
    private UnityEngine.Color coverColor;
    private void Start() {
        coverColor = this.m_sprite.color;
        UnityEngine.Color clearColor = this.m_sprite.color;
        clearColor.a = 0f;
        DOTween.To(() => m_sprite.color, x => m_sprite.color = x, clearColor, m_fadeInSeconds);
        // Starts after the fade-in and the display time. For example, fade-in 1 and display 2
        // start it at 3 seconds, and the scene loads at 3 plus m_fadeOutSeconds.
        DOTween.To(() => m_sprite.color, x => m_sprite.color = x, coverColor, m_fadeOutSeconds).SetDelay(m_fadeInSeconds + m_displayInSeconds).OnComplete(OnCompletedFadeOutListener);
    }
    private void OnCompletedFadeOutListener() {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
    }
}
