// Stand-in for the Unity player's loop, which is not rebuilt: the scene's objects, Unity's message
// calls (Awake, Start, Update, SendMessage), the frame and the swap of scenes. The console player
// (player/) and the tests drive it a frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using DG.Tweening;

namespace UnityEngine {

    public static class Engine {
        internal static List<GameObject> objects = new List<GameObject>();
        private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static string nextScene;

        /// <summary>
        /// Set once Application.Quit has run; the player then exits.
        /// </summary>
        public static bool quitting;

        public static IEnumerable<GameObject> allObjects {
            get { return objects.ToArray(); }
        }

        /// <summary>
        /// The components of an object, read without adding any.
        /// </summary>
        public static IEnumerable<Component> componentsOf(GameObject o) {
            return o.components.ToArray();
        }

        public static void registerScene(string sceneName, Action builder) {
            scenes[sceneName] = builder;
        }

        /// <summary>
        /// Every object and tween goes, then the scene's builder runs.
        /// </summary>
        public static void loadScene(string sceneName) {
            foreach (GameObject o in objects.ToArray()) {
                if (!o.destroyed) Object.Destroy(o);
            }
            DOTween.KillAll();
            scenes[sceneName]();
        }

        internal static void loadSceneAtEndOfFrame(string sceneName) {
            nextScene = sceneName;
        }

        /// <summary>
        /// One frame: Start on the enabled behaviours of active objects that have not started, the
        /// input of the frame, Update on them, the tweens, then a scene asked for during the frame.
        /// </summary>
        public static void frame(Action input = null) {
            foreach (MonoBehaviour b in liveBehaviours()) {
                if (!b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) {
                    b.started = true;
                    invoke(b, "Start");
                }
            }
            input?.Invoke();
            foreach (MonoBehaviour b in liveBehaviours()) {
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) {
                    invoke(b, "Update");
                }
            }
            DOTween.update(Time.deltaTime);
            Input.keysDown.Clear();
            if (nextScene != null) {
                string sceneName = nextScene;
                nextScene = null;
                loadScene(sceneName);
            }
        }

        private static MonoBehaviour[] liveBehaviours() {
            return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        /// <summary>
        /// Sends a message to every component of every active object, as Unity does with
        /// OnApplicationPause and OnApplicationQuit.
        /// </summary>
        public static void broadcast(string methodName, params object[] args) {
            foreach (GameObject o in objects.ToArray()) {
                if (o.activeInHierarchy) send(o, methodName, args);
            }
        }

        /// <summary>
        /// Calls the most derived method of that name, public or not, on every component of the
        /// object; false when none has one.
        /// </summary>
        public static bool send(GameObject target, string methodName, params object[] args) {
            bool received = false;
            foreach (Component c in target.components.ToArray()) {
                received |= invoke(c, methodName, args);
            }
            return received;
        }

        internal static bool invoke(Component c, string methodName, params object[] args) {
            MethodInfo m = findMethod(c.GetType(), methodName, args.Length);
            if (m == null) return false;
            try {
                m.Invoke(c, args);
            } catch (TargetInvocationException e) {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        private static MethodInfo findMethod(Type type, string methodName, int argCount) {
            var key = (type, methodName, argCount);
            if (!methods.TryGetValue(key, out MethodInfo found)) {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; found == null && t != null && t != typeof(Component); t = t.BaseType) {
                    found = t.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == argCount);
                }
                methods[key] = found;
            }
            return found;
        }

        internal static void quit() {
            broadcast("OnApplicationQuit");
            quitting = true;
        }
    }
}
