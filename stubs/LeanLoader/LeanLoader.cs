// Stand-in for LeanLoader: no picture is downloaded; a blank texture reaches the onLoad callback on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanLoader
{
    static readonly List<KeyValuePair<int, LLOptions>> pending = new List<KeyValuePair<int, LLOptions>>();
    static int frames;

    static LeanLoader() => HostPlayer.Tick += Update;

    public static void load(string url, LLOptions options)
    {
        Debug.Log("[image] load " + url);
        pending.Add(new KeyValuePair<int, LLOptions>(frames, options));
    }

    static void Update()
    {
        frames++;
        foreach (var p in pending.ToArray())
        {
            if (p.Key + 2 > frames)
            {
                continue;
            }
            pending.Remove(p);
            // The texture is always a blank 100 by 100, whatever the URL; the real loader passes
            // on the downloaded picture.
            HostPlayer.Run(() => p.Value.onLoad?.Invoke(new Texture2D(100, 100), p.Value.onLoadParam));
        }
    }
}

public class LLOptions
{
    internal Action<Texture2D, Dictionary<string, object>> onLoad;
    internal Dictionary<string, object> onLoadParam;

    public LLOptions setOnLoad(Action<Texture2D, Dictionary<string, object>> onLoad)
    {
        this.onLoad = onLoad;
        return this;
    }

    public LLOptions setOnLoadParam(Dictionary<string, object> param)
    {
        onLoadParam = param;
        return this;
    }
}
