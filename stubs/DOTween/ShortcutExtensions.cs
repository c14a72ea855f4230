// Stand-in for DOTween (DG.Tweening): the shortcut tweens on transforms and UI graphics that the game calls.
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOLocal(target, () => target.localScale, x => target.localScale = x, endValue, duration);
        }

        /// <summary>
        /// In DOTween these moves take an optional snapping argument that rounds values to whole
        /// numbers; in this stub they take none, so they never snap.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOLocal(target, () => target.position, x => target.position = x, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOLocal(target, () => target.localPosition, x => target.localPosition = x, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOAxis(target, () => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOAxis(target, () => target.localPosition.y, y => { var p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration);
        }

        /// <summary>Fast turns the shortest way to the end angles; FastBeyond360 turns through every degree asked.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(new TweenerCore<Vector3>(() => target.localEulerAngles, x => target.localEulerAngles = x, endValue, duration,
                Vector3.LerpUnclamped, (a, b) => a + b,
                mode == RotateMode.Fast ? (s, e) => s + new Vector3(Turn(s.x, e.x), Turn(s.y, e.y), Turn(s.z, e.z)) : null), target);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOAxis(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration);
        }

        private static Tweener DOLocal(Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b), target);
        }

        private static Tweener DOAxis(Object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<float>(getter, setter, endValue, duration, Mathf.LerpUnclamped, (a, b) => a + b), target);
        }

        private static float Turn(float from, float to) { return ((to - from) % 360f + 540f) % 360f - 180f; }
    }
}
