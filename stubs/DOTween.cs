// Stand-in for DOTween (DG.Tweening), which no registry here serves: not DOTween, only the
// members this project calls, written from its callers. Tweens really interpolate (linearly) from
// the target's value when made to the end value, advanced by UnityEngine.Engine.Frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal TweenCallback onStepComplete;
        internal int loops = 1;
        internal bool unscaled;
        readonly float duration;
        readonly Action<float> apply;
        float elapsed;
        int cycles;
        bool killed;

        internal Tween(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            DOTween.tweens.Add(this);
        }

        /// <summary>
        /// Stops the tween where it is; it fires nothing more.
        /// </summary>
        public void Kill()
        {
            killed = true;
            DOTween.tweens.Remove(this);
        }

        internal void Update(float deltaTime)
        {
            if (killed)
            {
                return;
            }
            elapsed += deltaTime;
            while (elapsed >= duration)
            {
                apply(1f);
                onStepComplete?.Invoke();
                if (killed)
                {
                    return;
                }
                if (loops >= 0 && ++cycles >= loops)
                {
                    Kill();
                    onComplete?.Invoke();
                    return;
                }
                elapsed -= duration;
            }
            apply(elapsed / duration);
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(float duration, Action<float> apply) : base(duration, apply)
        {
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return To(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        internal static Tweener To<T>(Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            // The start value is read when the tween is made. DOTween reads it when the tween
            // starts up, which is normally its first update.
            T startValue = getter();
            // Progress maps linearly to the value, and the last step sets the end value exactly.
            // DOTween's default ease is OutQuad, so values before the end differ from the real
            // library.
            return new Tweener(duration, t => setter(t >= 1f ? endValue : lerp(startValue, endValue, t)));
        }

        internal static void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                tween.Update(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        /// <summary>
        /// Fires at the end of every cycle, the last one included.
        /// </summary>
        public static T OnStepComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onStepComplete = action;
            return tween;
        }

        /// <summary>
        /// -1 repeats forever; each cycle restarts from the start value.
        /// </summary>
        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween.loops = loops;
            return tween;
        }

        /// <summary>
        /// true runs the tween on unscaled time.
        /// </summary>
        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
        {
            tween.unscaled = isIndependentUpdate;
            return tween;
        }
    }

    public static class TransformShortcuts
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration, Lerp);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.position, v => target.position = v, endValue, duration, Lerp);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp);
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.To(() => target.color, c => target.color = c, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t));
        }
    }
}
