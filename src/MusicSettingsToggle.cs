/// <summary>
/// Holds music and sound on/off flags and shows each one as an on or off sprite on its button.
/// MusicToggle and SoundToggle flip a flag, and the Set methods force a given value.
/// </summary>
public class MusicSettingsToggle : UnityEngine.MonoBehaviour {
    public UnityEngine.UI.Button btnMusicSwitch;

    public UnityEngine.UI.Button btnSoundSwitch;

    public UnityEngine.Sprite switchOn;

    public UnityEngine.Sprite switchOff;

    private bool musicOn = true;

    private bool soundOn = true;
    /// <summary>
    /// Paints both buttons from the current flags, which are true unless a Set method ran before
    /// Start.
    /// </summary>
    private void Start() {
        this.btnMusicSwitch.image.sprite = ((!this.musicOn) ? this.switchOff : this.switchOn);
        this.btnSoundSwitch.image.sprite = ((!this.soundOn) ? this.switchOff : this.switchOn);
    }
    public void SetMusicToggle(bool on) {
        // Stores the inverse so that the toggle call flips it back and refreshes the sprite.
        // SetMusicToggle(true) therefore ends with musicOn true and the on sprite.
        this.musicOn = !on;
        this.MusicToggle();
    }
    public void SetSoundToggle(bool on) {
        this.soundOn = !on;
        this.SoundToggle();
    }
    public void MusicToggle() {
        this.musicOn = !this.musicOn;
        this.btnMusicSwitch.image.sprite = ((!this.musicOn) ? this.switchOff : this.switchOn);
    }
    public void SoundToggle() {
        this.soundOn = !this.soundOn;
        this.btnSoundSwitch.image.sprite = ((!this.soundOn) ? this.switchOff : this.switchOn);
    }
    public bool MusicOn {
        get {
            return this.musicOn;
        }
    }
    public bool SoundOn {
        get {
            return this.soundOn;
        }
    }
}
