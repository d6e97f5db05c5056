// Stand-in for DOTween's Tweener: one value tween with ease, loops, delay and callbacks, run by TweenManager.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, OutBounce }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast }

    public class Tweener
    {
        public TweenCallback onComplete, onKill;
        internal readonly UnityEngine.Object target;
        internal bool paused, autoKill = true, active = true;
        readonly float duration;
        readonly Func<Action<float>> startup; // reads the start value, returns the setter of eased progress
        Action<float> apply;
        float delay, elapsed;
        int loops = 1;
        LoopType loopType;
        Ease ease = Ease.OutQuad;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            TweenManager.Add(this);
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart) { this.loops = loops; this.loopType = loopType; return this; }
        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tweener OnKill(TweenCallback action) { onKill = action; return this; }

        internal void Update(float deltaTime)
        {
            if (paused) return;
            elapsed += deltaTime;
            if (elapsed < delay) return;
            bool done = loops >= 0 && elapsed - delay >= duration * loops;
            Goto(done ? duration * loops : elapsed - delay);
            if (done) Finish();
        }

        internal void Restart()
        {
            elapsed = 0;
            paused = false;
            if (apply != null) Goto(0);
        }

        // Jumps to the end of all loops, calls OnComplete and kills the tween unless autoKill is off.
        internal void Finish()
        {
            if (!active) return;
            Goto(duration * Math.Max(loops, 1));
            paused = true;
            TweenManager.Call(onComplete);
            if (autoKill) this.Kill();
        }

        void Goto(float time)
        {
            if (apply == null) apply = startup();
            float p = duration > 0 ? time / duration : Math.Max(loops, 1);
            int run = (int)p;
            float t = p - run;
            if (run > 0 && t == 0) { run--; t = 1; }
            if (loopType == LoopType.Yoyo && run % 2 == 1) t = 1 - t;
            apply(Evaluate(t));
        }

        float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutQuad: return -t * (t - 2);
            }
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tweener t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) { t.autoKill = false; t.Finish(); }
            t.active = false;
            TweenManager.Remove(t);
            TweenManager.Call(t.onKill);
        }
    }
}
