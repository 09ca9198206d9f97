using System;
using UnityEngine;
using DG.Tweening;

public class AUtils {
    private static System.Random random = new System.Random();

    public static bool IS_DEBUG {
        get { return Debug.isDebugBuild; }
    }

    public static void print(object message) {
        Debug.Log(message);
    }

    /// <summary>
    /// Like Unity's Random.Range: max is exclusive, and min comes back when max is not above it.
    /// </summary>
    public static int randInt(int min, int max) {
        return max <= min ? min : random.Next(min, max);
    }

    /// <summary>
    /// Whole seconds as m:ss, e.g. 75.5 gives "1:15".
    /// </summary>
    public static string floatToTimeString(float seconds) {
        int whole = (int)seconds;
        return whole / 60 + ":" + (whole % 60).ToString("00");
    }

    public static long millis() {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public static long timeSinceMillis(long since) {
        return millis() - since;
    }

    public static GameObject setButtonCallback(GameObject target, string objName, string functionName) {
        return setButtonCallback(target, GameObject.Find(objName).transform, functionName);
    }

    public static GameObject setButtonCallback(GameObject target, Transform parent, string childName, string functionName) {
        return setButtonCallback(target, parent.FindChild(childName), functionName);
    }

    public static GameObject setButtonCallback(GameObject target, Transform obj, string functionName) {
        UIButtonMessage msg = obj.GetComponent<UIButtonMessage>();
        msg.target = target;
        msg.functionName = functionName;
        return obj.gameObject;
    }

    /// <summary>
    /// Scales the object up by amount and back, in seconds in all.
    /// </summary>
    public static void addPopAnimation(Transform transform, float amount, float seconds) {
        Vector3 scale = transform.localScale;
        Sequence s = DOTween.Sequence();
        s.Append(transform.DOScale(scale + new Vector3(amount, amount, 0), seconds / 2));
        s.Append(transform.DOScale(scale, seconds / 2));
    }

    /// <summary>
    /// Half the visible world: the top right corner of the screen in world units.
    /// </summary>
    public static Vector2 getWorldScreenSize() {
        Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        return new Vector2(corner.x, corner.y);
    }

    /// <summary>
    /// A random point of the field, inside the margins the hero keeps: 0.5 at the sides, 1 at the
    /// top and bottom.
    /// </summary>
    public static Vector3 randomPosInField() {
        Vector2 size = getWorldScreenSize();
        int maxX = (int)((size.x - 0.5f) * 100);
        int maxY = (int)((size.y - 1f) * 100);
        return new Vector3(randInt(-maxX, maxX) / 100f, randInt(-maxY, maxY) / 100f, 1);
    }

    /// <summary>
    /// The Android back key quits the game.
    /// </summary>
    public static void processBack() {
        new GameObject("backKey").AddComponent<BackKey>();
    }

    private class BackKey : MonoBehaviour {
        void Update() {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                Application.Quit();
            }
        }
    }
}
