// Stand-in for DragonBones' Animation, AnimationState and AnimationData: no skeleton data but play times, every run lasts 1 second.
using System.Collections.Generic;

namespace DragonBones
{
    public class Animation
    {
        AnimationState last;

        // The name of the animation played last, or "" before any.
        public string lastAnimationName => last != null ? last.name : "";

        // The armature data's animations, as the scene's asset holds them (only their play times here).
        public Dictionary<string, AnimationData> animations { get; } = new Dictionary<string, AnimationData>();

        // A null name plays the last animation again. playTimes -1 takes the animation data's play
        // times (looping when it has none), 0 loops forever.
        public AnimationState Play(string animationName = null, int playTimes = -1)
        {
            string name = animationName ?? last?.name ?? "";
            if (playTimes < 0 && animations.TryGetValue(name, out AnimationData data)) playTimes = (int)data.playTimes;
            return last = new AnimationState(name, playTimes);
        }

        public AnimationState FadeIn(string animationName, float fadeInTime = -1f, int playTimes = -1)
            => Play(animationName, playTimes);

        public void Stop(string animationName = null)
        {
            if (last != null && (animationName == null || animationName == last.name)) last.stopped = true;
        }

        // True on the step where the playing state completes its playTimes.
        internal bool Advance(float deltaTime) => last != null && last.Advance(deltaTime);
    }

    public class AnimationState
    {
        const float RunTime = 1f;
        public int playTimes;
        internal readonly string name;
        internal bool stopped;
        bool reported;
        float time;

        internal AnimationState(string name, int playTimes)
        {
            this.name = name;
            this.playTimes = playTimes;
        }

        public bool isCompleted => playTimes > 0 && time >= playTimes * RunTime;

        public bool isPlaying => !stopped && !isCompleted;

        internal bool Advance(float deltaTime)
        {
            if (stopped || reported) return false;
            if (!isCompleted) time += deltaTime;
            return reported = isCompleted;
        }
    }

    public class AnimationData
    {
        public uint playTimes;
    }
}
