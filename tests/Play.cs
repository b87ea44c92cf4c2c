using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the built host as a player would: a fresh save folder, commands on stdin, what it prints.
static class Play
{
    public static string NewSaveFolder()
    {
        var path = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        return path;
    }

    // A fresh save folder holding one save file, as a player's phone would after earlier games.
    public static string SaveWith(string file, string content)
    {
        var save = NewSaveFolder();
        File.WriteAllText(Path.Combine(save, file), content);
        return save;
    }

    public static string SaveWithBank(int coins) { return SaveWith("GAME_SAVE_BANK.txt", "{\"Coins\":" + coins + ",\"TotalAccumulatedCoins\":0,\"versionCode\":3}"); }

    public static string SaveWithHighScore(int score) { return SaveWith("PlayerPrefs.txt", KeyConfig.HIGH_SCORE + "=" + score + "\n"); }

    public static string Run(string commands, string saveFolder = null, string scene = "Game", string location = null, string httpBase = null)
    {
        var start = new ProcessStartInfo("dotnet", "exec \"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" " + scene)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        start.Environment["GAME_DATA_PATH"] = saveFolder ?? NewSaveFolder();
        if (location != null) start.Environment["GAME_LOCATION"] = location;
        if (httpBase != null) start.Environment["GAME_HTTP_BASE"] = httpBase;
        using (var host = Process.Start(start))
        {
            var output = host.StandardOutput.ReadToEndAsync();
            host.StandardInput.Write(commands.Replace(";", "\n") + "\n");
            host.StandardInput.Close();
            Assert.True(host.WaitForExit(120000), "the host did not finish");
            var text = output.Result;
            Assert.DoesNotContain("[exception]", text);
            return text;
        }
    }

    // The lines a `show` printed after the given command count of ">" echoes.
    public static string Shown(string output, int show = -1)
    {
        var parts = output.Split("> show\n");
        var part = parts[show < 0 ? parts.Length + show : show + 1];
        var end = part.IndexOf("\n> ");
        return end < 0 ? part : part.Substring(0, end);
    }
}
