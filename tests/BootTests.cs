/*
 * Checks the save files a first run writes into an empty folder, and how a second run in that
 * folder loads them back. The first run writes defaults for themes, avatars, bank, app settings
 * and achievements. The second run reads a bank written by hand, keeps its coins and rewrites it
 * in the current shape.
 */
using System.IO;
using Xunit;

public class BootTests
{
    [Fact]
    public void FirstRunCreatesTheSavesWithDefaultsAndALaterRunLoadsThem()
    {
        var save = Play.NewSaveFolder();
        Play.Run("wait 1", save);
        Assert.Contains("{\"RowId\":1,\"Locked\":false}", File.ReadAllText(Path.Combine(save, "GAME_SAVE_THEME_INFO.txt")));
        // By default theme row 1 is unlocked and row 0 stays locked.
        Assert.Contains("{\"RowId\":0,\"Locked\":true}", File.ReadAllText(Path.Combine(save, "GAME_SAVE_THEME_INFO.txt")));
        Assert.Contains("{\"Locked\":false,\"RowId\":6}", File.ReadAllText(Path.Combine(save, "GAME_SAVE_THEME_AVATAR_INFO.txt")));
        Assert.Contains("\"Coins\":0", File.ReadAllText(Path.Combine(save, "GAME_SAVE_BANK.txt")));
        Assert.Contains("\"MUSIC\":true,\"SOUND\":true", File.ReadAllText(Path.Combine(save, "GAME_SAVE_APP_INFO.txt")));
        Assert.Contains("I_AM_MULTI_THOUSANDAIRE", File.ReadAllText(Path.Combine(save, "GAME_SAVE_ACHIEVEMENT_INFO.txt")));

        File.WriteAllText(Path.Combine(save, "GAME_SAVE_BANK.txt"), "{\"Coins\":1234,\"TotalAccumulatedCoins\":99,\"versionCode\":2}");
        var output = Play.Run("wait 1;show", save);
        // A save file that exists must be read, not replaced by defaults.
        Assert.DoesNotContain("Save file not found", output);
        Assert.Contains("CoinBank: 001234", output);
        Assert.Contains("\"Coins\":1234,\"TotalAccumulatedCoins\":0,\"versionCode\":3", File.ReadAllText(Path.Combine(save, "GAME_SAVE_BANK.txt")));
        Assert.Contains("signed in", output);
        Assert.Contains("IsInitialized='True'", output);
        // The ad unit ids come from GameConfig, so this follows any change to those constants.
        Assert.Contains("[ads] interstitial " + GameConfig.ADMOB_STANDARD_ID + " loaded", output);
        Assert.Contains("[ads] rewarded video " + GameConfig.ADMOB_REWARD_ID + " loaded", output);
    }
}
