// Stand-in for the Facebook SDK (Facebook.Unity): sign-in as a local user; the Graph's scores kept in memory.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LitJson;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST }

    public interface IResult
    {
        string RawResult { get; }
        string Error { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    class Result : ILoginResult, IGraphResult
    {
        public string RawResult { get; set; }
        public string Error { get; set; }
    }

    public static class FB
    {
        const string UserId = "10001", UserName = "Player";
        static readonly Dictionary<string, int> scores = new Dictionary<string, int>();

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }
        public static string AppId => FacebookHost.AppId;

        /// <summary>
        /// Initialisation finishes at once and onHideUnity is never called; the SDK initialises
        /// asynchronously and calls onHideUnity when its dialogs cover the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            Debug.Log("[facebook] init app " + AppId);
            onInitComplete?.Invoke();
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) => LogIn(permissions, callback);

        /// <summary>
        /// No dialog appears, and login always succeeds as the same local user whatever permissions
        /// are asked; the SDK lets the player refuse or cancel.
        /// </summary>
        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            IsLoggedIn = true;
            Debug.Log("[facebook] logged in as " + UserName + " (" + string.Join(", ", permissions) + ")");
            callback?.Invoke(new Result
            {
                RawResult = "{\"user_id\":\"" + UserId + "\",\"access_token\":\"local\",\"granted_permissions\":" + JsonMapper.ToJson(permissions.ToArray()) + "}"
            });
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
            Debug.Log("[facebook] logged out");
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            var fields = new Dictionary<string, string>();
            foreach (string pair in Encoding.UTF8.GetString(formData.data).Split('&').Where(p => p.Length > 0))
            {
                string[] kv = pair.Split('=');
                fields[WWWDecode(kv[0])] = kv.Length > 1 ? WWWDecode(kv[1]) : "";
            }
            API(query, method, callback, fields);
        }

        // The Graph: POST /me/scores keeps the user's score; GET /me/scores and /{app-id}/scores list them, best first.
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            string path = query.Split('?')[0];
            var result = new Result();
            if (path == "/me/scores" && !IsLoggedIn)
            {
                result.Error = "An active access token must be used to query information about the current user.";
            }
            else if (path == "/me/scores" && method == HttpMethod.POST)
            {
                if (formData != null && formData.TryGetValue("score", out string text) && int.TryParse(text, out int score))
                {
                    scores[UserId] = score;
                    result.RawResult = "{\"success\":true}";
                }
                else
                {
                    result.Error = "(#100) The score parameter is required.";
                }
            }
            else if (method == HttpMethod.GET && (path == "/me/scores" || path == "/" + AppId + "/scores"))
            {
                // Every entry carries the local player's name, since only that player's id is ever
                // stored; the real Graph also lists other players under their own names.
                var entries = scores.Where(s => path != "/me/scores" || s.Key == UserId).OrderByDescending(s => s.Value)
                    .Select(s => "{\"score\":" + s.Value + ",\"user\":{\"name\":\"" + UserName + "\",\"id\":\"" + s.Key + "\"}}");
                result.RawResult = "{\"data\":[" + string.Join(",", entries) + "]}";
            }
            else
            {
                result.Error = "Unknown path " + method + " " + query;
            }
            Debug.Log("[facebook] " + method + " " + query + " -> " + (result.Error ?? result.RawResult));
            // The callback runs before API returns; the SDK answers later, once the request
            // completes.
            callback?.Invoke(result);
        }

        static string WWWDecode(string s) => System.Uri.UnescapeDataString(s.Replace('+', ' '));
    }

    public static class Utilities
    {
        public static bool TryGetValue<T>(this IDictionary<string, object> dictionary, string key, out T value)
        {
            if (dictionary.TryGetValue(key, out object found) && found is T typed)
            {
                value = typed;
                return true;
            }
            value = default(T);
            return false;
        }
    }

    // Set by the host from its settings.
    public static class FacebookHost
    {
        public static string AppId = "";
    }
}
