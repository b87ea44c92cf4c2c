// Stand-in for Firebase Analytics (Firebase.Analytics): events are only logged.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventPostScore = "post_score";
        public const string ParameterScore = "score";

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Debug.Log("[analytics] " + name + " " + parameterName + "=" + parameterValue);
        }

        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
            Debug.Log("[analytics] " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
