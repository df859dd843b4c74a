// Stand-in for DOTween (not the real library): core tween types, easing and the tween manager driven by the frame loop.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using DG.Tweening.Plugins.Core;

namespace DG.Tweening
{
    /// <summary>
    /// Only four of DOTween's many ease types exist in this stub, so no other ease can be chosen.
    /// </summary>
    public enum Ease { Unset, Linear, OutQuad, OutQuint }

    public enum SpiralMode { Expand, ExpandThenContract }

    public delegate void TweenCallback();

    /// <summary>
    /// A tween in this stub has no delay, loops, id, pause state or OnKill callback, unlike
    /// DOTween's; it plays at most once, from its first update to its end.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal float duration, elapsed;
        internal bool started, active = true;

        internal Tween() { }

        internal abstract void CaptureStart();
        internal abstract void Apply(float eased);
        internal abstract void ApplyEnd();
    }

    public abstract class Tweener : Tween
    {
        internal Tweener() { }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public TPlugOptions plugOptions;
        internal readonly ABSTweenPlugin<T1, T2, TPlugOptions> plugin;
        internal readonly DOGetter<T1> getter;
        internal readonly DOSetter<T1> setter;
        internal readonly T2 endValue;
        internal T1 startValue;

        internal TweenerCore(ABSTweenPlugin<T1, T2, TPlugOptions> plugin, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration)
        {
            this.plugin = plugin ?? throw new ArgumentNullException(nameof(plugin));
            this.getter = getter ?? throw new ArgumentNullException(nameof(getter));
            this.setter = setter ?? throw new ArgumentNullException(nameof(setter));
            this.endValue = endValue;
            this.duration = Math.Max(0f, duration);
        }

        internal override void CaptureStart() { startValue = getter(); }
        internal override void Apply(float eased) { setter(plugin.Evaluate(plugOptions, startValue, endValue, duration, elapsed, eased)); }
        internal override void ApplyEnd() { setter(plugin.Evaluate(plugOptions, startValue, endValue, duration, duration, 1f)); }
    }

    internal static class EaseMath
    {
        // The eases that the code and the engine database name; Unset is DOTween's default, OutQuad.
        public static float Evaluate(Ease ease, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutQuint: return 1f - MathF.Pow(1f - t, 5f);
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t) { tweens.Add(t); }

        internal static List<Tween> Snapshot() { return new List<Tween>(tweens); }

        internal static void Update(float deltaTime)
        {
            ExceptionDispatchInfo firstError = null;
            foreach (Tween t in Snapshot())
            {
                if (!t.active) continue;
                // Like DOTween's safe mode: a tween whose target object was destroyed just stops.
                if (t.target is UnityEngine.Object o && o == null) { Stop(t); continue; }
                try
                {
                    if (!t.started) { t.started = true; t.CaptureStart(); }
                    t.elapsed += deltaTime;
                    if (t.elapsed >= t.duration) Finish(t);
                    else t.Apply(EaseMath.Evaluate(t.ease, t.elapsed / t.duration));
                }
                catch (Exception e)
                {
                    // A throwing tween is killed; the others still run, then the first error is rethrown.
                    Stop(t);
                    firstError ??= ExceptionDispatchInfo.Capture(e);
                }
            }
            firstError?.Throw();
        }

        internal static void Reset()
        {
            foreach (Tween t in tweens) t.active = false;
            tweens.Clear();
        }

        internal static void Stop(Tween t)
        {
            t.active = false;
            tweens.Remove(t);
        }

        // Sets the end value, deactivates and removes the tween, then fires OnComplete.
        internal static void Finish(Tween t)
        {
            if (!t.active) return;
            if (!t.started) { t.started = true; t.CaptureStart(); }
            Stop(t);
            t.elapsed = t.duration;
            t.ApplyEnd();
            t.onComplete?.Invoke();
        }
    }
}
