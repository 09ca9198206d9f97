// Stand-ins for Unity's modules that the game names: SceneManagement (LoadScene swaps the scene at
// the end of the frame), an empty UI, Advertisements (the ad service: an ad is always ready and
// always watched to the end) and Analytics (an event is written to the log).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {

    public static class SceneManager {
        public static void LoadScene(string sceneName) {
            Engine.loadSceneAtEndOfFrame(sceneName);
        }
    }
}

namespace UnityEngine.UI {
}

namespace UnityEngine.Advertisements {

    public enum ShowResult {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {
        public static bool IsReady(string placementId) {
            return true;
        }

        public static void Show(string placementId, ShowOptions options) {
            Debug.Log("ad: " + placementId + " played to the end");
            options.resultCallback(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Analytics {

    public static class Analytics {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
            Debug.Log("analytics: " + customEventName);
        }
    }
}
