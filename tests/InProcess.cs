using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Drives the host's scenes inside the test process, for the rules a player can't reach by input alone.
// The game's singletons live as long as the process, as they would in Unity.
static class InProcess
{
    static bool started;
    public static readonly List<string> Exceptions = new List<string>();

    public static void Game()
    {
        if (!started)
        {
            started = true;
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", Play.NewSaveFolder());
            Application.logMessageReceived += (condition, stackTrace, type) => { if (type == LogType.Exception) Exceptions.Add(condition); };
            Program.Start("Game");
        }
        else HostPlayer.LoadScene("Game");
        Wait(1);
    }

    public static void Wait(float seconds, Func<bool> until = null)
    {
        for (int i = 0; i < seconds / HostPlayer.Step && (until == null || !until()); i++) HostPlayer.Frame();
        Assert.Empty(Exceptions);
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
