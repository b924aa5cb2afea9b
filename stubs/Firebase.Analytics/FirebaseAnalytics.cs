// A plain stand-in for the Firebase Analytics service (not the real package): each event is
// printed with its parameters.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string text;
        public Parameter(string name, long value) { text = name + "=" + value; }
    }

    public static class FirebaseAnalytics
    {
        public const string EventLevelStart = "level_start";
        public const string EventLevelEnd = "level_end";
        public const string ParameterLevel = "level";
        public const string ParameterSuccess = "success";

        public static void LogEvent(string name, string parameterName, int parameterValue) => LogEvent(name, new Parameter(parameterName, parameterValue));

        public static void LogEvent(string name, params Parameter[] parameters) =>
            EngineHost.Print("analytics: " + name + " " + string.Join(" ", parameters.Select(p => p.text)));
    }
}
