// Stand-in for DOTween (DG.Tweening): linear tweens that advance with the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum LoopType
    {
        Restart
    }

    public enum Ease
    {
        Linear
    }

    public class Tween
    {
        internal float duration, elapsed;
        // Takes the start value when the tween begins and gives the setter for progress 0 to 1.
        internal Func<Action<float>> begin;
        internal Action complete;
        Action<float> set;

        /// <summary>
        /// Ignores the ease it is given, so every tween here moves linearly; in DOTween SetEase
        /// sets the easing curve that shapes the tween's progress.
        /// </summary>
        public Tween SetEase(Ease ease) => this;

        // Returns the time left over once the tween has finished, or -1 while it runs.
        internal virtual float Advance(float dt)
        {
            set ??= begin == null ? p => { } : begin();
            elapsed += dt;
            bool done = elapsed >= duration - 1e-4f;
            set(done ? 1 : elapsed / duration);
            if (!done)
            {
                return -1;
            }
            complete?.Invoke();
            return Math.Max(0, elapsed - duration);
        }

        internal void Restart()
        {
            elapsed = 0;
            set = null;
        }
    }

    public class Sequence : Tween
    {
        List<Tween> steps = new List<Tween>();
        int now, loops = 1;

        public Sequence Append(Tween tween)
        {
            DOTween.running.Remove(tween);
            steps.Add(tween);
            return this;
        }

        public Sequence SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            return this;
        }

        internal override float Advance(float dt)
        {
            while (dt >= 0 && now < steps.Count)
            {
                dt = steps[now].Advance(dt);
                if (dt >= 0 && ++now == steps.Count && loops != 1)
                {
                    loops--;
                    now = 0;
                    steps.ForEach(s => s.Restart());
                }
            }
            return dt;
        }
    }

    public static class DOTween
    {
        internal static List<Tween> running = new List<Tween>();

        public static Sequence Sequence() => Run(new Sequence());

        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return Run(new Tween { duration = duration, begin = () => { float from = getter(); return p => setter(from + (endValue - from) * p); } });
        }

        internal static T Run<T>(T tween) where T : Tween
        {
            running.Add(tween);
            return tween;
        }

        internal static void Tick(float dt)
        {
            foreach (var tween in running.ToArray())
            {
                if (tween.Advance(dt) >= 0)
                {
                    running.Remove(tween);
                }
            }
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, Action callback) => DOTween.Run(new Tween { duration = delay, complete = callback });
    }

    public static class ShortcutExtensions
    {
        public static Tween DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.Run(new Tween { duration = duration, begin = () => { Color from = target.color; return p => target.color = Color.Lerp(from, endValue, p); } });
        }

        public static Tween DOFillAmount(this Image target, float endValue, float duration) => DOTween.To(() => target.fillAmount, v => target.fillAmount = v, endValue, duration);
    }
}
