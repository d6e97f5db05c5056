// Stand-in for DragonBones' Animation and AnimationState: no skeleton data, every run of an animation lasts 1 second.
namespace DragonBones
{
    public class Animation
    {
        AnimationState last;

        // The name of the animation played last, or "" before any.
        public string lastAnimationName => last != null ? last.name : "";

        // A null name plays the last animation again. playTimes 0 or -1 loops forever.
        public AnimationState Play(string animationName = null, int playTimes = -1)
            => last = new AnimationState(animationName ?? last?.name ?? "", playTimes);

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
}
