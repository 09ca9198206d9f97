// Replacement for DOTween (DG.Tweening), which can't be had here: only the members the game calls,
// doing the real work. Tweens advance by Time.deltaTime each frame, a tween reads its start value
// when it starts to play, callbacks run at their time and tweens go with the scene they were made
// in. The curve stays linear whatever the ease.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening {

    public delegate void TweenCallback();
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T value);

    /// <summary>
    /// Only Linear and InOutCirc exist in this stub, while DOTween's Ease defines many more curves.
    /// </summary>
    public enum Ease {
        Linear,
        InOutCirc
    }

    public abstract class Tween {
        internal float duration;
        internal bool killed;
        internal int loops = 1;
        private int loopsDone;
        private float elapsed;

        internal Tween() {
            DOTween.tweens.Add(this);
        }

        public void Kill() {
            killed = true;
        }

        /// <summary>
        /// Moves a playing tween on by dt; a loop of -1 repeats for ever.
        /// </summary>
        internal void update(float dt) {
            float time = elapsed + dt;
            while (!killed) {
                if (time < duration) {
                    goTo(time);
                    elapsed = time;
                    return;
                }
                goTo(duration);
                time -= duration;
                loopsDone++;
                if (killed || duration <= 0 || (loops != -1 && loopsDone >= loops)) {
                    killed = true;
                    return;
                }
                restart();
            }
        }

        /// <summary>
        /// Plays the tween to this time of the current loop.
        /// </summary>
        internal abstract void goTo(float time);

        internal virtual void restart() {
            elapsed = 0;
        }
    }

    public class Tweener : Tween {
        private Transform target;
        private Func<Action<float>> onStart;
        private Action<float> apply;

        internal Tweener(Transform target, float duration, Func<Action<float>> onStart) {
            this.target = target;
            this.duration = duration;
            this.onStart = onStart;
        }

        public Tweener SetEase(Ease ease) {
            return this;
        }

        internal override void goTo(float time) {
            if ((object)target != null && target == null) return;
            if (apply == null) apply = onStart();
            apply(duration > 0 ? Mathf.Clamp(time / duration, 0, 1) : 1);
        }
    }

    public class Sequence : Tween {
        private class Entry {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool done;
        }

        private List<Entry> entries = new List<Entry>();

        private Sequence add(float at, Tween tween, TweenCallback callback) {
            if (tween != null) DOTween.tweens.Remove(tween);
            entries.Add(new Entry { at = at, tween = tween, callback = callback });
            entries = entries.OrderBy(e => e.at).ToList();
            duration = Math.Max(duration, at + (tween == null ? 0 : tween.duration));
            return this;
        }

        public Sequence Append(Tween tween) {
            return add(duration, tween, null);
        }

        public Sequence Insert(float atPosition, Tween tween) {
            return add(atPosition, tween, null);
        }

        public Sequence AppendInterval(float interval) {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) {
            return add(duration, null, callback);
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback) {
            return add(atPosition, null, callback);
        }

        public Sequence SetLoops(int loops) {
            this.loops = loops;
            return this;
        }

        internal override void goTo(float time) {
            foreach (Entry e in entries.ToArray()) {
                if (killed) return;
                if (e.done || e.at > time) continue;
                if (e.callback != null) {
                    e.done = true;
                    e.callback();
                } else {
                    float local = Math.Min(time - e.at, e.tween.duration);
                    e.tween.goTo(local);
                    e.done = local >= e.tween.duration;
                }
            }
        }

        internal override void restart() {
            base.restart();
            foreach (Entry e in entries) {
                e.done = false;
            }
        }
    }

    public static class DOTween {
        internal static List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() {
            return new Sequence();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
            return new Tweener(null, duration, () => {
                float start = getter();
                return t => setter(start + (endValue - start) * t);
            });
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) {
            return new Tweener(null, duration, () => {
                Color start = getter();
                return t => setter(Color.Lerp(start, endValue, t));
            });
        }

        /// <summary>
        /// Called once a frame by the engine's loop.
        /// </summary>
        internal static void update(float dt) {
            foreach (Tween t in tweens.ToArray()) {
                t.update(dt);
            }
            tweens.RemoveAll(t => t.killed);
        }

        public static void KillAll() {
            foreach (Tween t in tweens) {
                t.Kill();
            }
            tweens.Clear();
        }
    }

    public static class ShortcutExtensions {
        /// <summary>
        /// Tweens the axes of a vector that the mask names, leaving the others as they are.
        /// </summary>
        private static Tweener axes(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, Vector3 mask, float duration) {
            return new Tweener(target, duration, () => {
                Vector3 start = get();
                return t => {
                    Vector3 now = get();
                    Vector3 l = Vector3.Lerp(start, end, t);
                    set(new Vector3(mask.x > 0 ? l.x : now.x, mask.y > 0 ? l.y : now.y, mask.z > 0 ? l.z : now.z));
                };
            });
        }

        private static Tweener move(Transform t, Vector3 end, Vector3 mask, float duration) {
            return axes(t, () => t.position, v => t.position = v, end, mask, duration);
        }

        private static Tweener localMove(Transform t, Vector3 end, Vector3 mask, float duration) {
            return axes(t, () => t.localPosition, v => t.localPosition = v, end, mask, duration);
        }

        private static Tweener scale(Transform t, Vector3 end, Vector3 mask, float duration) {
            return axes(t, () => t.localScale, v => t.localScale = v, end, mask, duration);
        }

        /// <summary>
        /// The snapping argument is ignored by every shortcut in this stub, whereas DOTween rounds
        /// the tweened values to whole numbers when snapping is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) {
            return move(t, endValue, Vector3.one, duration);
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) {
            return move(t, new Vector3(0, endValue, 0), new Vector3(0, 1, 0), duration);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) {
            return localMove(t, endValue, Vector3.one, duration);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) {
            return localMove(t, new Vector3(endValue, 0, 0), new Vector3(1, 0, 0), duration);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) {
            return localMove(t, new Vector3(0, endValue, 0), new Vector3(0, 1, 0), duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) {
            return scale(t, endValue, Vector3.one, duration);
        }

        public static Tweener DOScaleX(this Transform t, float endValue, float duration) {
            return scale(t, new Vector3(endValue, 0, 0), new Vector3(1, 0, 0), duration);
        }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration) {
            return scale(t, new Vector3(0, endValue, 0), new Vector3(0, 1, 0), duration);
        }
    }
}
