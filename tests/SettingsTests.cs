/*
 * Checks settings through the host. Music and sound switches are saved and applied at the next
 * start and shown in the pause popup. Sign-in follows game services and Facebook, and the visit,
 * rate and share buttons reach the phone. Escape closes popups, pauses play and asks before
 * quitting.
 */
using System.IO;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void AMusicSwitchIsSavedAndAppliedAtTheNextStart()
    {
        var save = Play.NewSaveFolder();
        // Music starts on, and one click turns it off, mutes its bus and saves the setting.
        var output = Play.Run("click Settings;wait 1;show;click Music;show", save);
        Assert.Contains("PopupSettings(Clone)/Main/Music [on]", Play.Shown(output, 0));
        Assert.Contains("PopupSettings(Clone)/Main/Music [off]", Play.Shown(output, 1));
        Assert.Contains("[audio] mute bus Music", output);
        Assert.Contains("\"MUSIC\":false,\"SOUND\":true", File.ReadAllText(Path.Combine(save, "GAME_SAVE_APP_INFO.txt")));

        // A second run on the same save applies the saved settings at start. Music is muted again,
        // and sound is unmuted.
        output = Play.Run("click Play;wait 1;click AvatarSelection/Play;wait 1;click Start;wait 1;click Pause;wait 1;show;click Sound;click Quit;wait 1;show", save);
        Assert.Contains("[audio] mute bus Music", output);
        Assert.Contains("[audio] unmute bus Sound", output);
        Assert.Contains("PopupPause(Clone)/Main/Music [off]", Play.Shown(output, 0));
        Assert.Contains("PopupPause(Clone)/Main/Sound [on]", Play.Shown(output, 0));
        // Sound switched off from the pause popup is saved like a switch in settings.
        Assert.Contains("[audio] mute bus Sound", output);
        Assert.Contains("Menu/ThemeName: GALAXY", Play.Shown(output, 1));
        Assert.Contains("\"MUSIC\":false,\"SOUND\":false", File.ReadAllText(Path.Combine(save, "GAME_SAVE_APP_INFO.txt")));
    }

    [Fact]
    public void SignInOrOutFollowsTheGameServicesAndVisitRateShareReachThePhone()
    {
        // A fresh run starts signed in, so the label reads SIGN OUT and each click flips it.
        var output = Play.Run("click Settings;wait 1;show;click SignInOut;show;click SignInOut;show;click VisitUs;click Rate;click Share");
        Assert.Contains("SignInOut/Label: SIGN OUT", Play.Shown(output, 0));
        Assert.Contains("SignInOut/Label: SIGN IN", Play.Shown(output, 1));
        Assert.Contains("SignInOut/Label: SIGN OUT", Play.Shown(output, 2));
        Assert.Contains("[url] open https://www.facebook.com/examplestudio/", output);
        Assert.Contains("[rate] asked for a review", output);
        Assert.Contains("[share] Try to beat me! http://www.studio.example/theorbitrace.html?appstore=true", output);

        // Signed in through Facebook alone, the button signs out and starts no sign-in.
        output = Play.Run("click Settings;wait 1;click SignInOut;click PopupSettings(Clone)/Main/Close;wait 1;click Leaderboard;wait 1;click FacebookLogin/Login;wait 1;"
            + "click Back;wait 1;click Settings;wait 1;show;click SignInOut;show");
        // A Facebook login alone is enough for the button to read SIGN OUT.
        Assert.Contains("SignInOut/Label: SIGN OUT", Play.Shown(output, 0));
        Assert.Contains("SignInOut/Label: SIGN IN", Play.Shown(output, 1));
        Assert.Contains("[facebook] logged out", output);
        // Looks only at the output after the last click, so the sign-in at startup is not counted.
        Assert.DoesNotContain("[gameservices] signed in", output.Substring(output.LastIndexOf("> click SignInOut")));
    }

    [Fact]
    public void EscapeClosesThePopupPausesPlayAndAsksBeforeQuitting()
    {
        // Escape closes the shop, then asks to exit at the menu, where No stays. In a round it
        // opens the pause popup and closes it again. From the menu after Quit, Yes ends the host.
        var output = Play.Run("click Shop;wait 1;key Escape;wait 1;show;key Escape;answer No;wait 1;show;"
            + "click Play;wait 1;click AvatarSelection/Play;wait 1;click Start;wait 1;key Escape;wait 1;show;key Escape;wait 1;show;"
            + "click Pause;wait 1;click Quit;wait 1;key Escape;answer Yes;wait 1;show");
        Assert.DoesNotContain("PopupShop", Play.Shown(output, 0));
        Assert.Contains("[dialog] Close Game: Do you really want to exit? [Yes/No]", output);
        Assert.Contains("Menu/ThemeName: GALAXY", Play.Shown(output, 1));
        Assert.Contains("PopupPause(Clone)/Main/Quit", Play.Shown(output, 2));
        Assert.DoesNotContain("PopupPause", Play.Shown(output, 3));
        Assert.Contains("Game/Level: 001", Play.Shown(output, 3));
        Assert.EndsWith("quit\n", output);
        // The host exits on Yes, so the show queued after it never runs.
        Assert.DoesNotContain("> show", output.Substring(output.IndexOf("answer Yes")));
    }
}
