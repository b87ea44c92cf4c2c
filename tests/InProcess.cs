using System;
using System.Collections.Generic;
using Popup;
using UnityEngine;
using Xunit;

// Drives the host's scenes inside the test process, for the rules a player can't reach by input alone.
// The game's singletons live as long as the process, as they would in Unity.
static class InProcess
{
    static bool started;
    public static readonly List<string> Exceptions = new List<string>(), Log = new List<string>();

    public static void Game()
    {
        if (!started)
        {
            started = true;
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", Play.NewSaveFolder());
            Application.logMessageReceived += (condition, stackTrace, type) => { Log.Add(condition); if (type == LogType.Exception) Exceptions.Add(condition + "\n" + stackTrace); };
            Program.Start("Game");
        }
        else
        {
            PopupSystem.Instance.TerminateAllPop();
            HostPlayer.LoadScene("Game");
        }
        StaticManager.Instance.SELECTED_POWER_TYPES.Clear();
        // The same draws each round, so a test plays the same game on every run.
        UnityEngine.Random.InitState(1);
        Log.Clear();
        Exceptions.Clear();
        Wait(1);
    }

    public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    public static bool GameOver() { return Find<PopupGameOver>() != null; }

    public static string Text(string name) { return Find<UnityEngine.UI.Text>(name).text; }

    // Plays as a player who taps to start each ring (and refuses a revive if asked to), until done says so.
    public static void PlayUntil(Func<bool> done, bool refuseRevive = false, float maxSeconds = 120)
    {
        var player = Find<PlayerController>();
        for (float t = 0; t < maxSeconds && !done(); t += 0.25f)
        {
            if (refuseRevive && Find<PopupWatchAds>() != null) Click("PopupWatchAds(Clone)/Main/No");
            if (!player.isStarted && !PopupSystem.Instance.HasAnyPopAppear()) HostPlayer.PressKey(KeyCode.Space);
            Wait(0.25f, done);
        }
        Assert.True(done(), "the round did not come to that");
    }

    // Clears the first ring with the missiles held back.
    public static void ClearRing()
    {
        Find<MissileController>().RecycleAllMissles();
        HostPlayer.PressKey(KeyCode.Space);
        Wait(10, () => Text("Game/Level") == "002");
        Assert.Equal("002", Text("Game/Level"));
    }

    public static void Wait(float seconds, Func<bool> until = null)
    {
        for (int i = 0; i < seconds / HostPlayer.Step && (until == null || !until()); i++) HostPlayer.Frame();
        Assert.True(Exceptions.Count == 0, string.Join("\n", Exceptions));
    }

    public static void Click(string name) { Assert.True(HostPlayer.Click(name), "no active button " + name); }

    public static T Find<T>(string name) where T : Component
    {
        foreach (var found in HostPlayer.Find<T>(name)) return found;
        throw new Exception("not found: " + name);
    }

    public static void StartRound(params string[] powerups)
    {
        Click("PlayPanel/Play");
        Wait(0.5f);
        Click("AvatarSelection/Play");
        Wait(0.5f);
        foreach (var powerup in powerups) Click(powerup);
        Click("PopupPower(Clone)/Main/Start");
        Wait(1);
    }
}
