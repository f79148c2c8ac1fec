// Replacement for DOTween (DG.Tweening), not the real DOTween: tweens that really move values
// frame by frame, with delay, easing, loops, sequences, OnComplete, Kill, Pause, PlayForward,
// PlayBackwards and auto-kill. A hidden MonoBehaviour, made on first use, advances them each frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad, OutSine, OutBack, OutCirc }

    public class Tween
    {
        internal object target;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 from;
        internal Vector3 to;
        internal float duration;
        internal float offset;
        internal bool started;
        internal bool killed;
        private float delay;
        private float position;
        private Ease ease = Ease.OutQuad;
        private int loops = 1;
        private int loopsDone;
        private bool playing = true;
        private bool backwards;
        private bool autoKill = true;
        private TweenCallback onComplete;

        internal Tween(float duration, Ease ease)
        {
            this.duration = duration;
            this.ease = ease;
            DOTween.Add(this);
        }

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween SetDelay(float delay) { this.delay = delay; return this; }
        public Tween SetLoops(int loops) { this.loops = loops; return this; }
        public Tween SetAutoKill(bool autoKill) { this.autoKill = autoKill; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
        /// <summary>
        /// Kill takes no argument in this stub; DOTween's Kill(true) first completes the tween and
        /// fires OnComplete.
        /// </summary>
        public void Kill() { killed = true; }
        public void Pause() { playing = false; }
        public void PlayForward() { backwards = false; playing = true; }
        public void PlayBackwards() { backwards = true; playing = true; }

        internal virtual void Startup()
        {
            if (getter != null) from = getter();
        }

        /// <summary>Puts the tween at time t of one loop.</summary>
        internal virtual void Goto(float t)
        {
            setter?.Invoke(t >= duration ? to : from + (to - from) * Evaluate(t / duration));
        }

        internal float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutBack: return 1 + 2.70158f * (t - 1) * (t - 1) * (t - 1) + 1.70158f * (t - 1) * (t - 1);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                default: return t;
            }
        }

        internal void Tick(float dt)
        {
            if (killed || !playing) return;
            if (target is UnityEngine.Object o && !o)
            {
                Kill();
                return;
            }
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return;
                dt = -delay;
                delay = 0;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            if (backwards)
            {
                position = Math.Max(0, position - dt);
                playing = position > 0;
                Goto(position);
                return;
            }
            position += dt;
            while (position >= duration)
            {
                Goto(duration);
                if (loops != -1 && ++loopsDone >= loops || duration <= 0)
                {
                    position = duration;
                    playing = false;
                    onComplete?.Invoke();
                    if (autoKill) Kill();
                    return;
                }
                position -= duration;
            }
            Goto(position);
        }
    }

    public class Sequence : Tween
    {
        private readonly List<Tween> tweens = new List<Tween>();

        internal Sequence() : base(0, Ease.Linear) { }

        public Sequence Append(Tween tween)
        {
            DOTween.Remove(tween);
            tween.offset = duration;
            duration += tween.duration;
            tweens.Add(tween);
            return this;
        }

        internal override void Goto(float t)
        {
            t = Evaluate(duration <= 0 ? 1 : t / duration) * duration;
            foreach (Tween tween in tweens)
            {
                if (t < tween.offset) break;
                if (!tween.started)
                {
                    tween.started = true;
                    tween.Startup();
                }
                tween.Goto(Math.Min(t - tween.offset, tween.duration));
            }
        }
    }

    public class DOTween
    {
        private class Runner : MonoBehaviour
        {
            public readonly List<Tween> tweens = new List<Tween>();

            void Update()
            {
                foreach (Tween tween in tweens.ToArray()) tween.Tick(Time.deltaTime);
                tweens.RemoveAll(t => t.killed);
            }
        }

        private static Runner runner;

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Add(Tween tween)
        {
            if (!runner) runner = new GameObject("[DOTween]").AddComponent<Runner>();
            runner.tweens.Add(tween);
        }

        internal static void Remove(Tween tween) { runner.tweens.Remove(tween); }

        internal static int Kill(object target)
        {
            List<Tween> found = runner ? runner.tweens.FindAll(t => t.target == target && !t.killed) : new List<Tween>();
            found.ForEach(t => t.Kill());
            return found.Count;
        }

        internal static Tween To(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 to, float duration)
        {
            return new Tween(duration, Ease.OutQuad) { target = target, getter = getter, setter = setter, to = to };
        }
    }

    public static class DOVirtual
    {
        /// <summary>
        /// This stub ignores ignoreTimeScale: the call advances by Time.deltaTime, which follows
        /// Time.timeScale, while DOTween's DelayedCall with true, its default, runs on unscaled
        /// time.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tween(delay, Ease.Linear).OnComplete(callback);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform t, float endValue, float duration)
        {
            return DOTween.To(t, () => t.localScale, v => t.localScale = v, new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// DOTween's optional snapping argument is missing here.
        /// </summary>
        public static Tween DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.To(t, () => t.position, v => t.position = v, endValue, duration);
        }

        public static Tween DOAnchorPos(this RectTransform t, Vector2 endValue, float duration)
        {
            return DOTween.To(t, () => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration);
        }

        /// <summary>The alpha rides on x.</summary>
        public static Tween DOFade(this Graphic g, float endValue, float duration)
        {
            return DOTween.To(g, () => new Vector3(g.color.a, 0), v => g.color = new Color(g.color.r, g.color.g, g.color.b, v.x), new Vector3(endValue, 0), duration);
        }

        /// <summary>
        /// DOTween's DOKill(true) completes the tweens before killing them; this stub has no such
        /// flag.
        /// </summary>
        public static int DOKill(this Component c)
        {
            return DOTween.Kill(c);
        }
    }
}
