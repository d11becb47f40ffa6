// Replacement for DOTween (DG.Tweening): sequences, value tweens with eases, ids, unscaled updates
// and the two shortcuts the game uses, driven once a frame by a hidden updater object.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    /// <summary>The hidden object whose Update advances every running tween.</summary>
    public class TweenRunner : MonoBehaviour
    {
        void Update() => DOTween.Tick();
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only five eases exist in this stub, while DOTween's Ease also has Linear and many more.
    /// </summary>
    public enum Ease { InQuad, OutQuad, OutCubic, OutExpo, OutBounce }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal bool unscaled, done, nested;
        internal object id;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;

        internal abstract void Goto(float time);

        internal void Finish()
        {
            done = true;
            onComplete?.Invoke();
        }

        public void Kill()
        {
            // DOTween's Kill takes an optional complete flag; this stub's has none, so it cannot
            // complete the tween before stopping it.
            done = true;
        }

        /// <summary>Runs to the end: fires what has not fired yet, then OnComplete.</summary>
        public void Complete()
        {
            if (done)
            {
                return;
            }
            elapsed = duration;
            Goto(duration);
            Finish();
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void SwapForFrom();
    }

    public sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        T start, end;
        bool captured;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void SwapForFrom()
        {
            captured = true;
            start = end;
            end = getter();
            setter(start);
        }

        internal override void Goto(float time)
        {
            if (!captured)
            {
                captured = true;
                start = getter();
            }
            setter(lerp(start, end, duration <= 0 ? 1 : Easing.Evaluate(ease, time / duration)));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        readonly HashSet<int> fired = new HashSet<int>();

        public Sequence Append(Tween t) => Insert(duration, t);
        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }
        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add((duration, null, callback));
            return this;
        }
        public Sequence Insert(float at, Tween t)
        {
            t.nested = true;
            items.Add((at, t, null));
            duration = Math.Max(duration, at + t.duration);
            return this;
        }

        internal override void Goto(float time)
        {
            for (int i = 0; i < items.Count; i++)
            {
                var (at, tween, callback) = items[i];
                if (at > time || done)
                {
                    continue;
                }
                if (callback != null)
                {
                    if (fired.Add(i))
                    {
                        callback();
                    }
                }
                else if (!tween.done)
                {
                    float local = time >= duration ? tween.duration : Math.Min(time - at, tween.duration);
                    tween.Goto(local);
                    if (local >= tween.duration)
                    {
                        tween.Finish();
                    }
                }
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();
        static TweenRunner updater;

        static T Add<T>(T tween) where T : Tween
        {
            if (!updater)
            {
                running.Clear();
                var go = new GameObject("Tween Runner");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<TweenRunner>();
            }
            running.Add(tween);
            return tween;
        }

        internal static void Tick()
        {
            foreach (Tween t in running.ToList())
            {
                if (t.done || t.nested)
                {
                    continue;
                }
                t.elapsed = Math.Min(t.elapsed + (t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime), t.duration);
                Engine.Guard(() =>
                {
                    t.Goto(t.elapsed);
                    if (t.elapsed >= t.duration && !t.done)
                    {
                        t.Finish();
                    }
                });
            }
            running.RemoveAll(t => t.done);
        }

        public static Sequence Sequence() => Add(new Sequence());

        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k));

        public static TweenerCore<Vector2> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
            => Add(new TweenerCore<Vector2>(getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k));

        /// <summary>The running tweens with that id, or null when there are none.</summary>
        public static List<Tween> TweensById(object id, bool playingOnly = false)
        {
            // playingOnly is ignored in this stub, while DOTween given true keeps only playing
            // tweens; both give null when nothing matches.
            var found = running.Where(t => !t.done && Equals(t.id, id)).ToList();
            return found.Count > 0 ? found : null;
        }
    }

    public static class TweenSettings
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool unscaled) where T : Tween
        {
            t.unscaled = unscaled;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Jumps to the given value now and tweens back to the value the target had.</summary>
        public static T From<T>(this T t) where T : Tweener
        {
            t.SwapForFrom();
            return t;
        }
    }

    public static class TweenShortcuts
    {
        public static TweenerCore<float> DOFade(this SpriteRenderer target, float endValue, float duration)
            => DOTween.To(() => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);

        /// <summary>
        /// The start value is read from localScale.x alone and every axis is set to it, so a
        /// non-uniform scale snaps to uniform on the first step; DOTween's DOScale(float) tweens
        /// the whole Vector3 from its current value.
        /// </summary>
        public static TweenerCore<float> DOScale(this Transform target, float endValue, float duration)
            => DOTween.To(() => target.localScale.x, s => target.localScale = new Vector3(s, s, s), endValue, duration);
    }

    static class Easing
    {
        internal static float Evaluate(Ease ease, float t)
        {
            t = Mathf.Clamp01(t);
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
                case Ease.OutExpo: return t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.OutBounce: return Bounce(t);
                default: return t * (2 - t);
            }
        }

        static float Bounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d)
            {
                return n * t * t;
            }
            if (t < 2 / d)
            {
                return n * (t -= 1.5f / d) * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                return n * (t -= 2.25f / d) * t + 0.9375f;
            }
            return n * (t -= 2.625f / d) * t + 0.984375f;
        }
    }
}
