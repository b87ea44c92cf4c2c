/*
 * Checks the menu through the built host: the splash handing over to the game scene's menu, theme
 * browsing, buying a locked theme with the bank, and choosing, buying or refusing avatars by
 * dragging the avatar list. Purchases are checked both in the printed screen and in the save files
 * written to the same folder.
 */
using System.IO;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashFadesThenTheMenuShowsBankAndTheme()
    {
        // One second into the splash no menu shows yet. Two seconds later the Game scene has
        // loaded with its menu.
        var output = Play.Run("wait 1;show;wait 2;show", scene: "Splash");
        Assert.DoesNotContain("CoinBank", Play.Shown(output, 0));
        Assert.Contains("scene Game", output);
        Assert.Contains("CoinBank: 000000", Play.Shown(output, 1));
        Assert.Contains("ThemeName: GALAXY", Play.Shown(output, 1));
    }

    [Fact]
    public void NextAndPrevCycleTheFiveThemesWithWrapAround()
    {
        // Starting from GALAXY, one Next gives RAINBOW and four give AQUARIUM. The fifth wraps to
        // GALAXY, and Prev from there wraps back to AQUARIUM. That makes five themes in all.
        var output = Play.Run("click Next;show;click Next;click Next;click Next;show;click Next;show;click Prev;show");
        Assert.Contains("ThemeName: RAINBOW", Play.Shown(output, 0));
        Assert.Contains("Play/Locked/Cost: 4000", Play.Shown(output, 0));
        // Each theme brings its own background and music track.
        Assert.Contains("Background [themeC_bg01]", Play.Shown(output, 0));
        Assert.Contains("play desert-loop", output);
        Assert.Contains("ThemeName: AQUARIUM", Play.Shown(output, 1));
        Assert.Contains("Play/Locked/Cost: 9000", Play.Shown(output, 1));
        Assert.Contains("ThemeName: GALAXY", Play.Shown(output, 2));
        // GALAXY is unlocked by default, so it shows no price.
        Assert.DoesNotContain("Locked/Cost", Play.Shown(output, 2));
        Assert.Contains("ThemeName: AQUARIUM", Play.Shown(output, 3));
    }

    [Fact]
    public void PlayOnALockedThemeBuysItWhenTheBankHoldsItsCost()
    {
        // Bank 5000 and RAINBOW costs 4000, so 1000 is left after buying.
        var save = Play.SaveWithBank(5000);
        var output = Play.Run("click Next;click Play;wait 1;show;click Achievements", save);
        Assert.Contains("CoinBank: 001000", Play.Shown(output));
        Assert.DoesNotContain("Locked/Cost", Play.Shown(output));
        // The unlock is reported as an achievement and listed again when Achievements is opened.
        Assert.Contains("achievement RAINBOW_DONUT_THEME 100%", output);
        Assert.Contains("achievements: RAINBOW_DONUT_THEME 100%", output);
        // RAINBOW is theme row 2, now saved as unlocked.
        Assert.Contains("{\"RowId\":2,\"Locked\":false}", File.ReadAllText(Path.Combine(save, "GAME_SAVE_THEME_INFO.txt")));

        // Same save folder: the third theme costs more than the 1000 left, so Play offers more
        // coins and the bank is untouched.
        output = Play.Run("click Next;click Next;click Play;wait 1;show;click GetMore;wait 1;show", save);
        Assert.Contains("CoinBank: 001000", Play.Shown(output, 0));
        Assert.Contains("PopupMoreCoins(Clone)/Main/GetMore", Play.Shown(output, 0));
        Assert.Contains("PopupShop(Clone)/Main/Package1", Play.Shown(output, 1));
        Assert.Contains("\"Coins\":1000", File.ReadAllText(Path.Combine(save, "GAME_SAVE_BANK.txt")));
    }

    [Fact]
    public void DraggingSelectsAnAvatarThatIsBoughtOrPlayed()
    {
        // Bank 500. Dragging the list by -150 brings up the next avatar, which costs 400, so
        // buying it leaves 100.
        var save = Play.SaveWithBank(500);
        // Show 0 is the locked avatar and show 1 its unlock popup. Show 2 is the next avatar, too
        // dear at 100 coins. Show 3 is the bought avatar played after dragging back.
        var output = Play.Run("click Play;wait 1;drag Scroll -150;wait 1;show;click AvatarSelection/Play;wait 2;show;"
            + "click Close;wait 1;drag Scroll -150;wait 1;click AvatarSelection/Play;wait 1;show;"
            + "click Close;wait 1;drag Scroll 150;wait 1;click AvatarSelection/Play;wait 1;show", save);
        Assert.Contains("AvatarSelection/Play/Locked/Cost: 400", Play.Shown(output, 0));
        Assert.Contains("Content/avatar1 [PlayerThemeBB]", Play.Shown(output, 0));
        Assert.Contains("PopupUnlockItem(Clone)/Main/Item [PlayerThemeBB]", Play.Shown(output, 1));
        Assert.DoesNotContain("AvatarSelection/Play/Locked", Play.Shown(output, 1));
        Assert.Contains("achievement GALAXY_COLLECTIONS 20%", output);
        // The avatar bought is row 7, now saved as unlocked.
        Assert.Contains("{\"Locked\":false,\"RowId\":7}", File.ReadAllText(Path.Combine(save, "GAME_SAVE_THEME_AVATAR_INFO.txt")));
        Assert.Contains("PopupMoreCoins(Clone)/Main/GetMore", Play.Shown(output, 2));
        Assert.Contains("\"Coins\":100", File.ReadAllText(Path.Combine(save, "GAME_SAVE_BANK.txt")));
        Assert.Contains("PopupPower(Clone)/Main/Start", Play.Shown(output, 3));
        // The round uses the sprite of the avatar selected.
        Assert.Contains("Player(Clone)/Sprite: PlayerThemeBB-Idle", Play.Shown(output, 3));
    }
}
