// Plain stand-ins for the services the game reaches through plug-ins, which are not rebuilt:
// SocialController (Facebook sign-in and sharing), AndroidUtils (Android intents),
// LocalNotification (the notification plug-in) and AppStore (the app store that BillingController
// buys through). Each prints what it would do.
using System.Collections.Generic;
using UnityEngine;

public class SocialController {
    public static SocialController Instance = new SocialController();

    public void Login() {
        Debug.Log("facebook: login");
    }

    public void Share(string title, string heroName) {
        Debug.Log("facebook: share " + title + " (" + heroName + ")");
    }
}

public static class AndroidUtils {
    public static void shareNewEvo(string title, string heroName) {
        Debug.Log("vk: share " + title + " (" + heroName + ")");
    }

    public static void rate() {
        Debug.Log("store: open the game's page to rate it");
    }
}

public static class LocalNotification {
    /// <summary>
    /// What is scheduled under each id, as "title: message every N s".
    /// </summary>
    public static Dictionary<int, string> scheduled = new Dictionary<int, string>();

    public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color32 bgColor,
            bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "") {
        scheduled[id] = title + ": " + message + " every " + timeout + " s";
        Debug.Log("notification " + id + ": " + scheduled[id]);
    }
}

/// <summary>
/// The app store answers unpaid; only a test's own call to answerPaid makes it answer paid.
/// </summary>
public static class AppStore {
    private static bool paid;

    public static void answerPaid(bool value) {
        paid = value;
    }

    public static bool purchase(string productId) {
        Debug.Log("store: " + productId + (paid ? " paid" : " not paid"));
        return paid;
    }
}
