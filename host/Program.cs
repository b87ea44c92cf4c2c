// The start: does the Unity player's part. Sets the plug-ins' settings, loads the first scene, then runs the player's commands from stdin.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Facebook.Unity;
using GoogleMobileAds.Api;
using LitJson;
using UnityEngine;
using VoxelBusters.NativePlugins;

public static class Program
{
    /// <summary>
    /// The first argument picks the start scene, defaulting to "Splash". Each stdin line is echoed
    /// with "&gt; " before it runs. PlayerPrefs are saved and 0 is returned whether the loop ends
    /// by quit or end of input.
    /// </summary>
    public static int Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Splash");
        string line;
        while (!HostPlayer.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Run(line);
        }
        PlayerPrefs.Save();
        Console.WriteLine(HostPlayer.QuitRequested ? "quit" : "end of input");
        return 0;
    }

    /// <summary>
    /// Reads settings.json from the executable's folder. The three IAP names are paired by index
    /// with billingProducts entries 0 to 2, and each achievement needs "id" and "steps". Assets
    /// must register before Scenes because scene builders read the Assets fields. One frame runs
    /// before the scene name is printed.
    /// </summary>
    public static void Start(string scene)
    {
        var settings = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));
        var products = new List<BillingProduct>();
        string[] names = { GameConfig.IAP_COIN_PACKAGE_1, GameConfig.IAP_COIN_PACKAGE_2, GameConfig.IAP_COIN_PACKAGE_3 };
        for (int i = 0; i < names.Length; i++)
            products.Add(new BillingProduct { Name = names[i], ProductIdentifier = (string)settings["billingProducts"][i] });
        NPSettings.Billing.Products = products.ToArray();
        var achievements = new List<AchievementMetadata>();
        foreach (JsonData achievement in settings["achievements"])
            achievements.Add(new AchievementMetadata { GlobalID = (string)achievement["id"], NoOfSteps = (int)achievement["steps"] });
        NPSettings.GameServicesSettings.AchievementMetadataCollection = achievements.ToArray();
        FacebookHost.AppId = (string)settings["facebookAppId"];
        MobileAdsHost.RewardType = (string)settings["adReward"]["type"];
        MobileAdsHost.RewardAmount = (int)settings["adReward"]["amount"];
        Assets.Register();
        Scenes.Register();
        HostPlayer.LoadScene(scene);
        HostPlayer.Frame();
        Console.WriteLine("scene " + HostPlayer.SceneName);
    }

    public static void Run(string line)
    {
        // Splits at the first space only: "drag Scroll -200" gives "drag" and "Scroll -200".
        var parts = line.Trim().Split(new[] { ' ' }, 2);
        var argument = parts.Length > 1 ? parts[1].Trim() : "";
        var scene = HostPlayer.SceneName;
        switch (parts[0])
        {
            case "wait":
                float seconds;
                // Invariant culture makes "0.5" parse the same under any locale.
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { Console.WriteLine("usage: wait SECONDS"); return; }
                // Runs round(seconds / Step) frames, stopping early on quit. Math.Round rounds
                // halves to even, so a ratio of 2.5 gives 2 frames.
                for (int i = 0; i < Math.Round(seconds / HostPlayer.Step) && !HostPlayer.QuitRequested; i++) HostPlayer.Frame();
                break;
            case "click":
                if (!HostPlayer.Click(argument)) Console.WriteLine("no active button " + argument);
                // A frame runs even when no active button has that name.
                HostPlayer.Frame();
                break;
            case "key":
                KeyCode key;
                if (!Enum.TryParse(argument, true, out key)) { Console.WriteLine("unknown key " + argument); return; }
                // Key names are matched without regard to case, and two frames follow the press.
                HostPlayer.PressKey(key);
                HostPlayer.Frame();
                HostPlayer.Frame();
                break;
            case "drag":
                Drag(argument);
                break;
            case "gui":
                HostPlayer.PressGui(argument);
                HostPlayer.Frame();
                break;
            case "answer":
                if (!NativePluginsHost.Answer(argument)) Console.WriteLine("no open dialog with " + argument);
                HostPlayer.Frame();
                break;
            case "show":
                foreach (var shown in HostPlayer.Show()) Console.WriteLine(shown);
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: wait SECONDS, click NAME, key KEY, drag NAME DX, gui LABEL, answer BUTTON, show");
                break;
        }
        // Any command that changes the scene prints the new scene name.
        if (HostPlayer.SceneName != scene) Console.WriteLine("scene " + HostPlayer.SceneName);
    }

    // A finger on the scroll view moves it DX over ten frames, holds still, and lets go.
    static void Drag(string argument)
    {
        var parts = argument.Split(' ');
        float dx = 0;
        // Both exactly two parts and a valid number are required before the scroll view is looked
        // up.
        var scroll = parts.Length == 2 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dx) ? HostPlayer.FindActive<UnityEngine.UI.ScrollRect>(parts[0]) : null;
        if (scroll == null) { Console.WriteLine("usage: drag NAME DX, NAME an active scroll view"); return; }
        // A single PointerEventData serves begin, every drag and end; only its delta changes.
        var data = new UnityEngine.EventSystems.PointerEventData();
        HostPlayer.Run(() => scroll.OnBeginDrag(data));
        for (int i = 0; i <= 10; i++)
        {
            // With DX 300, passes 0 to 9 each move 30 and pass 10 moves 0.
            data.delta = new Vector2(i < 10 ? dx / 10 : 0, 0);
            HostPlayer.Run(() => scroll.OnDrag(data));
            HostPlayer.Frame();
        }
        HostPlayer.Run(() => scroll.OnEndDrag(data));
    }
}
