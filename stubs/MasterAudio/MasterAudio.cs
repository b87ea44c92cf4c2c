// Stand-in for Master Audio (DarkTonic.MasterAudio): nothing is heard; keeps the buses' mute state and logs each call.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        static readonly HashSet<string> mutedBuses = new HashSet<string>();

        public static void PlaySound(string sType)
        {
            string bus = sType.EndsWith("-loop") || sType == "hero-loop1" || sType == "pac-bot" ? "Music" : "Sound";
            Debug.Log("[audio] play " + sType + (mutedBuses.Contains(bus) ? " (muted)" : ""));
        }

        public static void StopEverything() => Debug.Log("[audio] stop everything");

        public static void MuteBus(string busName)
        {
            mutedBuses.Add(busName);
            Debug.Log("[audio] mute bus " + busName);
        }

        // The flag matters only to a real mixer; unmuting is the same here.
        public static void UnmuteBus(string busName, bool checkMute = true)
        {
            mutedBuses.Remove(busName);
            Debug.Log("[audio] unmute bus " + busName);
        }
    }
}
