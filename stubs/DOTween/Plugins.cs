// Stand-in for DOTween (not the real library): plugin base class, plugin options and the float/vector/color/spiral plugins.
using System;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { public bool snapping; }
    public struct VectorOptions { public bool snapping; }
    public struct ColorOptions { public bool alphaOnly; }
    public struct SpiralOptions { public SpiralMode mode; public float speed, frequency, depth; public bool snapping; }
}

namespace DG.Tweening.Plugins.Core
{
    public abstract class ABSTweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct
    {
        // Value at elapsed seconds (0..duration) and eased fraction, from the start value captured when the tween started.
        // Called with elapsed == duration and easedFraction == 1 to get the final value.
        public abstract T1 Evaluate(TPlugOptions options, T1 startValue, T2 endValue, float duration, float elapsed, float easedFraction);
    }
}

namespace DG.Tweening.Plugins
{
    public class FloatPlugin : ABSTweenPlugin<float, float, FloatOptions>
    {
        public override float Evaluate(FloatOptions o, float start, float end, float duration, float elapsed, float f)
        {
            float v = f == 1f ? end : start + (end - start) * f;
            return o.snapping ? MathF.Round(v) : v;
        }
    }

    public class Vector3Plugin : ABSTweenPlugin<Vector3, Vector3, VectorOptions>
    {
        public override Vector3 Evaluate(VectorOptions o, Vector3 start, Vector3 end, float duration, float elapsed, float f)
        {
            Vector3 v = f == 1f ? end : new Vector3(start.x + (end.x - start.x) * f, start.y + (end.y - start.y) * f, start.z + (end.z - start.z) * f);
            return o.snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v;
        }
    }

    public class ColorPlugin : ABSTweenPlugin<Color, Color, ColorOptions>
    {
        public override Color Evaluate(ColorOptions o, Color start, Color end, float duration, float elapsed, float f)
        {
            float a = f == 1f ? end.a : start.a + (end.a - start.a) * f;
            if (o.alphaOnly) return new Color(start.r, start.g, start.b, a);
            if (f == 1f) return end;
            return new Color(start.r + (end.r - start.r) * f, start.g + (end.g - start.g) * f, start.b + (end.b - start.b) * f, a);
        }
    }

    // End value = spiral axis. Rotates around the axis line through the start point at `frequency` turns per second,
    // radius grows by `speed` per second (or grows then shrinks back to 0), and moves `depth` along the axis over the tween.
    public class SpiralPlugin : ABSTweenPlugin<Vector3, Vector3, SpiralOptions>
    {
        static readonly SpiralPlugin shared = new SpiralPlugin();

        public SpiralPlugin() { }

        public static ABSTweenPlugin<Vector3, Vector3, SpiralOptions> Get() { return shared; }

        public override Vector3 Evaluate(SpiralOptions o, Vector3 start, Vector3 axis, float duration, float elapsed, float f)
        {
            Vector3 n = axis.magnitude > 1e-6f ? axis.normalized : Vector3.forward;
            Vector3 u = Vector3.Cross(n, Vector3.up);
            if (u.magnitude < 1e-3f) u = Vector3.Cross(n, Vector3.right);
            u = u.normalized;
            Vector3 v = Vector3.Cross(n, u);

            float radius = o.mode == SpiralMode.Expand ? o.speed * elapsed : o.speed * (duration / 2f - MathF.Abs(elapsed - duration / 2f));
            float angle = 2f * MathF.PI * o.frequency * elapsed;
            Vector3 p = start + (u * MathF.Cos(angle) + v * MathF.Sin(angle)) * radius + n * (o.depth * f);
            return o.snapping ? new Vector3(MathF.Round(p.x), MathF.Round(p.y), MathF.Round(p.z)) : p;
        }
    }
}
