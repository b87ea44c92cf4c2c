public class SplashScreenController : UnityEngine.MonoBehaviour {
    public float m_fadeInSeconds;
    public float m_fadeOutSeconds;
    public float m_displayInSeconds;
    public UnityEngine.SpriteRenderer m_sprite;
    private UnityEngine.Color coverColor;
    public SplashScreenController() {
    }
    private void Start() {
        coverColor = this.m_sprite.color;
        UnityEngine.Color clearColor = this.m_sprite.color;
        clearColor.a = 0f;
        DG.Tweening.DOTween.To(new DG.Tweening.Core.DOGetter<UnityEngine.Color>(() => {
            return m_sprite.color;
        }), new DG.Tweening.Core.DOSetter<UnityEngine.Color>((UnityEngine.Color x) => {
            m_sprite.color = x;
            return;
        }), clearColor, m_fadeInSeconds);
        DG.Tweening.TweenSettingsExtensions.OnComplete<DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions>>(DG.Tweening.TweenSettingsExtensions.SetDelay<DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions>>(DG.Tweening.DOTween.To(new DG.Tweening.Core.DOGetter<UnityEngine.Color>(() => {
            return m_sprite.color;
        }), new DG.Tweening.Core.DOSetter<UnityEngine.Color>((UnityEngine.Color x) => {
            m_sprite.color = x;
            return;
        }), coverColor, m_fadeOutSeconds), m_fadeInSeconds + m_displayInSeconds), new DG.Tweening.TweenCallback(OnCompletedFadeOutListener));
    }
    private void OnCompletedFadeOutListener() {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
    }
}
