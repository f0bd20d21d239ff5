// A plain stand-in for Firebase Analytics, an outside service that no registry serves for this engine:
// collection is on or off, and while it is on each event is printed as a line.
using System;

namespace Firebase.Analytics {
    public static class FirebaseAnalytics {
        public const string EventScreenView = "screen_view";
        public const string ParameterScreenName = "screen_name";
        static bool collecting;

        public static void SetAnalyticsCollectionEnabled(bool enabled) => collecting = enabled;

        public static void LogEvent(string name, string parameterName, string parameterValue) {
            if (collecting) Console.WriteLine($"analytics: {name} {parameterName}={parameterValue}");
        }
    }
}
