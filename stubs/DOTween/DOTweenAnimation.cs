// Stand-in for DOTween Pro (DG.Tweening): the DOTweenAnimation component, a tween set up in the inspector
// on its own object, made in Awake; it plays at once if autoPlay and is killed at its end if autoKill.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum DOTweenAnimationType { None, LocalMove, LocalRotate, Scale, Fade }

    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public float delay;
        public float duration = 1;
        public Ease easeType = Ease.OutQuad;
        public LoopType loopType;
        public int loops = 1;
        public bool isRelative;
        public bool autoPlay = true;
        public bool autoKill = true;
        public float endValueFloat;
        public Vector3 endValueV3;
        [NonSerialized] public Tween tween;

        void Awake() { CreateTween(); }

        public void CreateTween()
        {
            var graphic = GetComponent<Graphic>();
            switch (animationType)
            {
                case DOTweenAnimationType.LocalMove: tween = transform.DOLocalMove(endValueV3, duration); break;
                case DOTweenAnimationType.LocalRotate: tween = transform.DOLocalRotate(endValueV3, duration); break;
                case DOTweenAnimationType.Scale: tween = transform.DOScale(endValueV3, duration); break;
                case DOTweenAnimationType.Fade: if (graphic != null) tween = graphic.DOFade(endValueFloat, duration); break;
            }
            if (tween == null) return;
            tween.SetDelay(delay).SetEase(easeType).SetLoops(loops, loopType).SetAutoKill(autoKill).OnKill(() => tween = null);
            if (isRelative) tween.SetRelative();
            if (!autoPlay) tween.Pause();
        }

        public void DOPlay() { tween.Play(); }
        public void DOPause() { tween.Pause(); }
        public void DORestart() { tween.Restart(); }
    }
}
