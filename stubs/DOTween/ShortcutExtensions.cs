// Stand-in for DOTween's shortcuts (DOMove, DORotate, DOScale, DOAnchorPos, DOFade ...) that the game calls.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // snapping is never true in the game and is not done here.
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
            => V3(t, duration, () => t.position, v => t.position = v, a => endValue - a);

        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false)
            => F(t, duration, () => t.position.x, x => { Vector3 p = t.position; p.x = x; t.position = p; }, endValue);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
            => F(t, duration, () => t.position.y, y => { Vector3 p = t.position; p.y = y; t.position = p; }, endValue);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
            => V3(t, duration, () => t.localPosition, v => t.localPosition = v, a => endValue - a);

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
            => F(t, duration, () => t.localPosition.x, x => { Vector3 p = t.localPosition; p.x = x; t.localPosition = p; }, endValue);

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
            => F(t, duration, () => t.localPosition.y, y => { Vector3 p = t.localPosition; p.y = y; t.localPosition = p; }, endValue);

        /// <summary>
        /// Here mode is ignored both by this method and by DOLocalRotate, so each always turns
        /// every axis the short way; in DOTween, FastBeyond360 allows turns past 360 degrees and
        /// the axis-add modes add the value to the current rotation.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => V3(t, duration, () => t.eulerAngles, v => t.eulerAngles = v, a => Shortest(endValue - a));

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => V3(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, a => Shortest(endValue - a));

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
            => V3(t, duration, () => t.localScale, v => t.localScale = v, a => endValue - a);

        public static Tweener DOScale(this Transform t, float endValue, float duration)
            => t.DOScale(Vector3.one * endValue, duration);

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
            => F(t, duration, () => t.localScale.y, y => { Vector3 s = t.localScale; s.y = y; t.localScale = s; }, endValue);

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
            => V3(t, duration, () => t.anchoredPosition, v => t.anchoredPosition = v, a => (Vector3)endValue - a);

        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false)
            => F(t, duration, () => t.anchoredPosition.y, y => { Vector2 p = t.anchoredPosition; p.y = y; t.anchoredPosition = p; }, endValue);

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
            => F(r, duration, () => r.color.a, a => { Color c = r.color; c.a = a; r.color = c; }, endValue);

        // A tween from the value read at its start by change(start) times the eased progress.
        static Tweener V3(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> change)
            => new Tweener(target, duration, () => { Vector3 a = get(), c = change(a); return k => set(a + c * k); });

        static Tweener F(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float endValue)
            => new Tweener(target, duration, () => { float a = get(); return k => set(a + (endValue - a) * k); });

        // Turns each axis the short way round, as RotateMode.Fast does.
        static Vector3 Shortest(Vector3 d) => new Vector3(Angle(d.x), Angle(d.y), Angle(d.z));

        static float Angle(float d)
        {
            d %= 360;
            return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
        }
    }
}
