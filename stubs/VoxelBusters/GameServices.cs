// Stand-in for VoxelBusters Native Plugins' game services: a local player; scores and achievement progress kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public class GameServices
    {
        const string NotSignedIn = "The local user is not authenticated.";
        readonly Dictionary<string, List<Score>> boards = new Dictionary<string, List<Score>>();
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public LocalUser LocalUser { get; } = new LocalUser();

        public bool IsAvailable() => true;

        public Leaderboard CreateLeaderboardWithGlobalID(string globalID) => new Leaderboard(this, globalID);

        // Keeps the player's best score on that leaderboard.
        public void ReportScoreWithGlobalID(string globalID, long score, Action<bool, string> onCompletion)
        {
            if (!LocalUser.IsAuthenticated)
            {
                onCompletion?.Invoke(false, NotSignedIn);
                return;
            }
            // This stub keeps scores only in memory, the best one per player; the plug-in submits
            // them to the platform's game service.
            List<Score> scores = Board(globalID);
            Score mine = scores.Find(s => s.User == LocalUser);
            if (mine == null)
            {
                scores.Add(new Score { User = LocalUser, Value = score });
            }
            else if (score > mine.Value)
            {
                mine.Value = score;
            }
            Debug.Log("[gameservices] score " + score + " on " + globalID);
            onCompletion?.Invoke(true, null);
        }

        public void ReportProgressWithGlobalID(string globalID, double percentComplete, Action<bool, string> onCompletion)
        {
            if (!LocalUser.IsAuthenticated)
            {
                onCompletion?.Invoke(false, NotSignedIn);
                return;
            }
            progress[globalID] = percentComplete;
            Debug.Log("[gameservices] achievement " + globalID + " " + percentComplete + "%");
            onCompletion?.Invoke(true, null);
        }

        public int GetNoOfStepsForCompletingAchievement(string globalID)
        {
            AchievementMetadata meta = (NPSettings.GameServicesSettings.AchievementMetadataCollection ?? new AchievementMetadata[0])
                .FirstOrDefault(m => m.GlobalID == globalID);
            return meta == null ? 0 : meta.NoOfSteps;
        }

        public void ShowAchievementsUI(Action<string> onCompletion)
        {
            // Achievements are only logged and the callback runs at once, where the plug-in opens
            // the platform's achievements view.
            var lines = (NPSettings.GameServicesSettings.AchievementMetadataCollection ?? new AchievementMetadata[0])
                .Select(m => m.GlobalID + " " + (progress.TryGetValue(m.GlobalID, out double p) ? p : 0) + "%");
            Debug.Log("[gameservices] achievements: " + string.Join(", ", lines));
            onCompletion?.Invoke(null);
        }

        public void ShowLeaderboardUIWithGlobalID(string globalID, eLeaderboardTimeScope timeScope, Action<string> onCompletion)
        {
            // Nothing is shown and the callback runs at once, where the plug-in opens the
            // platform's leaderboard view.
            Debug.Log("[gameservices] leaderboard " + globalID + ": " + string.Join(", ", Ranked(globalID)));
            onCompletion?.Invoke(null);
        }

        internal List<Score> Ranked(string globalID)
        {
            List<Score> scores = Board(globalID).OrderByDescending(s => s.Value).ToList();
            for (int i = 0; i < scores.Count; i++)
            {
                scores[i].Rank = i + 1;
            }
            return scores;
        }

        List<Score> Board(string globalID)
        {
            if (!boards.TryGetValue(globalID, out List<Score> scores))
            {
                boards[globalID] = scores = new List<Score>();
            }
            return scores;
        }
    }

    public class LocalUser : User
    {
        public bool IsAuthenticated { get; private set; }

        internal LocalUser() => Alias = "Player";

        public void Authenticate(Action<bool, string> onCompletion)
        {
            // Sign-in here succeeds at once without asking the player; the plug-in's sign-in goes
            // through the platform's game service and can fail.
            IsAuthenticated = true;
            Debug.Log("[gameservices] signed in as " + Alias);
            onCompletion?.Invoke(true, null);
        }

        public void SignOut(Action<bool, string> onCompletion)
        {
            IsAuthenticated = false;
            Debug.Log("[gameservices] signed out");
            onCompletion?.Invoke(true, null);
        }
    }

    public class Leaderboard
    {
        readonly GameServices services;
        readonly string globalID;

        public int MaxResults { get; set; }

        internal Leaderboard(GameServices services, string globalID)
        {
            this.services = services;
            this.globalID = globalID;
        }

        // Calls back with the top scores ranked, the local player's score (null if none) and an error.
        public void LoadTopScores(Action<Score[], Score, string> onCompletion)
        {
            if (!services.LocalUser.IsAuthenticated)
            {
                onCompletion?.Invoke(null, null, "The local user is not authenticated.");
                return;
            }
            List<Score> ranked = services.Ranked(globalID);
            Score mine = ranked.Find(s => s.User == services.LocalUser);
            onCompletion?.Invoke(ranked.Take(MaxResults > 0 ? MaxResults : ranked.Count).ToArray(), mine, null);
        }
    }
}
