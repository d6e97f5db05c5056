// Stand-in for DOTween's DOTweenAnimation: one tween of its own object, described by Inspector fields.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType { LocalMove, LocalRotate, Scale, Fade }
}

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public Vector3 endValueV3;
        public float endValueFloat;
        public float duration = 1;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public bool autoPlay = true;

        Tweener tween;

        // The tween is made on Awake and kept after it completes, so DORestart can play it again.
        void Awake()
        {
            switch (animationType)
            {
                case DOTweenAnimationType.LocalMove: tween = transform.DOLocalMove(endValueV3, duration); break;
                case DOTweenAnimationType.LocalRotate: tween = transform.DOLocalRotate(endValueV3, duration); break;
                case DOTweenAnimationType.Scale: tween = transform.DOScale(endValueV3, duration); break;
                default: tween = GetComponent<SpriteRenderer>().DOFade(endValueFloat, duration); break;
            }
            tween.SetEase(easeType).SetLoops(loops, loopType);
            tween.autoKill = false;
            tween.paused = !autoPlay;
        }

        public void DOPlay() { if (tween != null) tween.paused = false; }

        public void DOPause() { if (tween != null) tween.paused = true; }

        public void DORestart() => tween?.Restart();
    }
}
