// Stand-in for DOTween (not the real library): DOTween.To/Kill, tween settings/control extensions and the UI module shortcuts.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly FloatPlugin floatPlugin = new FloatPlugin();
        static readonly Vector3Plugin vector3Plugin = new Vector3Plugin();

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return To(floatPlugin, getter, setter, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return To(vector3Plugin, getter, setter, endValue, duration);
        }

        public static TweenerCore<T1, T2, TPlugOptions> To<T1, T2, TPlugOptions>(ABSTweenPlugin<T1, T2, TPlugOptions> plugin, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration) where TPlugOptions : struct
        {
            var t = new TweenerCore<T1, T2, TPlugOptions>(plugin, getter, setter, endValue, duration);
            TweenManager.Add(t);
            return t;
        }

        /// <summary>
        /// Kill matches tweens only by the target set through SetTarget, unlike DOTween, where Kill
        /// also finds tweens by an id given with SetId; this stub has no id at all.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            int count = 0;
            foreach (Tween t in TweenManager.Snapshot())
            {
                if (!t.active || !Equals(t.target, targetOrId)) continue;
                t.Kill(complete);
                count++;
            }
            return count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) TweenManager.Finish(t);
            else TweenManager.Stop(t);
        }

        public static bool IsActive(this Tween t) { return t != null && t.active; }
    }

    public static class DOTweenModuleUI
    {
        static readonly ColorPlugin colorPlugin = new ColorPlugin();

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this UnityEngine.UI.Graphic target, float endValue, float duration)
        {
            var t = DOTween.To(colorPlugin, () => target.color, x => target.color = x, new Color(0f, 0f, 0f, endValue), duration).SetTarget(target);
            t.plugOptions.alphaOnly = true;
            return t;
        }
    }
}
