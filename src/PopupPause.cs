/*
 * In-game pause menu that toggles music and sound and can quit to the game menu. Each time it
 * opens, ReadyThePop loads the saved music and sound flags into the toggle. Each switch flips the
 * toggle, mutes or unmutes the matching MasterAudio bus, and saves both flags together.
 */
using DarkTonic.MasterAudio;
using UnityEngine.UI;
using Popup;

public class PopupPause : PopupMain
{
    public Button btnMusicSwitch;
    public Button btnSoundSwitch;

    public MusicSettingsToggle musicSettingToggle;

    public override void Init()
    {
        base.Init();

        btnMusicSwitch.onClick.AddListener(MusicSwitch);
        btnSoundSwitch.onClick.AddListener(SoundSwitch);
    }

    public void Quit()
    {
        // Ignored while IsAllowInteract is false; otherwise it closes the popup and returns to the
        // game menu.
        if (IsAllowInteract)
        {
            CloseThePop();

            StaticManager.Instance.GetGameMenuTransitionController().GameMenu();
        }
    }

    private void MusicSwitch()
    {
        // The toggle is flipped first, so the bus state and the saved pair both follow its new
        // value.
        musicSettingToggle.MusicToggle();

        if (!musicSettingToggle.MusicOn)
            MasterAudio.MuteBus("Music");
        else
            MasterAudio.UnmuteBus("Music", true);

        GameSaveManager.Instance.AppInfo.SaveMusicSoundSettings(musicSettingToggle.MusicOn, musicSettingToggle.SoundOn);
    }

    private void SoundSwitch()
    {
        musicSettingToggle.SoundToggle();

        if (!musicSettingToggle.SoundOn)
            MasterAudio.MuteBus("Sound");
        else
            MasterAudio.UnmuteBus("Sound", true);

        GameSaveManager.Instance.AppInfo.SaveMusicSoundSettings(musicSettingToggle.MusicOn, musicSettingToggle.SoundOn);
    }

    public override void ReadyThePop()
    {
        base.ReadyThePop();

        // The toggle is re-synced from saved settings on every opening, not only at Init.
        musicSettingToggle.SetMusicToggle(GameSaveManager.Instance.AppInfo.MUSIC);
        musicSettingToggle.SetSoundToggle(GameSaveManager.Instance.AppInfo.SOUND);
    }
}
