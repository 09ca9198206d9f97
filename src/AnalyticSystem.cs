/*
 * Sends each named event to Unity Analytics as a custom event with an empty parameter dictionary.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

public class AnalyticSystem {

    public static void logEvent(string name) {
        Analytics.CustomEvent(name, new Dictionary<string, object>());
    }
}
