/*
 * Full-screen colour overlay that fades an image's alpha with DOTween and fires callbacks at set
 * points. The callback form of Play fades in, runs the fading callback, fades out, runs the
 * completion callback and hides the panel, so the whole run takes twice the duration.
 * PlayAndyChoko replaces the fade-out with a character run across the screen while the background
 * slides. The overload taking a fade flag only tweens alpha and leaves hiding to the caller. Each
 * callback is cleared after it runs, so it fires at most once per play.
 */
namespace UGui
{
    using DG.Tweening;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public class FullScreenPanel : BaseUiPanel
    {
        public const string Name = "UGuiPrefabs/FullScreenPanel";

        public Image MyImage;
        public EnumColor BgColor;
        public RectTransform AndyChokoTran;
        /// <summary>
        /// Colour used only by PlayAndyChoko.
        /// </summary>
        public eFullScreenColor AndyColor;
        public float AndyRunTime = 2.0f;
        public Ease AndyRunEase = Ease.InOutQuad;

        /// <summary>
        /// Target alpha for the visible state: 1.0, or 0.3 when half alpha is requested.
        /// </summary>
        private float mFadeValue;

        System.Action FadeCallback;
        System.Action CompleteCallback;

        /// <summary>
        /// Cast to int for BgColor.SetColor, so the order of the members is significant.
        /// </summary>
        public enum eFullScreenColor
        {
            Black = 0,
            White,
            Red,
            Green,
            Blue,
            Yellow,
        }

        void OnDestroy()
        {
            FadeCallback = null;
            CompleteCallback = null;
        }

        /// <summary>
        /// Keeps the overlay as the last sibling, drawn above a panel shown after it.
        /// </summary>
        public override void AfterOtherPanelShow()
        {
            transform.SetAsLastSibling();
            CanvasControl.Instance.ResortingPanel();
        }

        public void Play(float duration, System.Action inFading = null, System.Action inComplete = null, eFullScreenColor inColor = eFullScreenColor.Black, bool bHalfAlpha = false)
        {
            mFadeValue = bHalfAlpha ? 0.3f : 1.0f;

            ResetBackgroundTransform();
            ShowAndyChoko(false);

            FadeCallback = inFading;
            CompleteCallback = inComplete;
            SetColor(inColor);
            StartCoroutine(ProcessFade(duration));
        }

        /// <summary>
        /// Starts at alpha 1 and tweens to 0 when fading in; otherwise starts at 0 and tweens to
        /// mFadeValue. It sets no callbacks and does not hide the panel.
        /// </summary>
        public void Play(bool bFadeIn, float duration, eFullScreenColor inColor = eFullScreenColor.Black, bool bHalfAlpha = false)
        {
            mFadeValue = bHalfAlpha ? 0.3f : 1.0f;

            ResetBackgroundTransform();
            ShowAndyChoko(false);

            SetColor(inColor);
            SetAlpha(bFadeIn ? 1.0f : 0.0f);

            FadeIn(bFadeIn, duration);
        }

        public void PlayAndyChoko(float duration, System.Action inFading = null, System.Action inComplete = null)
        {
            mFadeValue = 1.0f;

            ResetBackgroundTransform();
            ResetAndyChokoPosition();

            SetColor(AndyColor);

            FadeCallback = inFading;
            CompleteCallback = inComplete;
            StartCoroutine(ProcessAndyChoko(duration, AndyRunTime));
        }

        public void SetColor(eFullScreenColor inColor)
        {
            BgColor.SetColor((int)inColor);
        }

        public void SetAlpha(float alpha)
        {
            Color resColor = MyImage.color;
            resColor.a = alpha;

            MyImage.color = resColor;
        }

        IEnumerator ProcessFade(float duration)
        {
            FadeIn(false, duration);
            yield return new WaitForSeconds(duration);

            if (FadeCallback != null)
            {
                FadeCallback();
                FadeCallback = null;
            }

            FadeIn(true, duration);
            yield return new WaitForSeconds(duration);

            if (CompleteCallback != null)
            {
                CompleteCallback();
                CompleteCallback = null;
            }

            CanvasControl.Instance.HidePanel<FullScreenPanel>();
        }

        IEnumerator ProcessAndyChoko(float duration, float andyRun)
        {
            FadeIn(false, duration);
            yield return new WaitForSeconds(duration);

            if (FadeCallback != null)
            {
                FadeCallback();
                FadeCallback = null;
            }

            ShowAndyChoko(true);
            AndyChokoRun(andyRun, AndyRunEase);
            // With AndyRunTime = 2, the background starts moving at 1 s and reaches x = 1140 at 2
            // s, when the run ends.
            MoveBackground(1140f, andyRun / 2f, andyRun / 2f);
            yield return new WaitForSeconds(andyRun);

            ShowAndyChoko(false);

            if (CompleteCallback != null)
            {
                CompleteCallback();
                CompleteCallback = null;
            }

            CanvasControl.Instance.HidePanel<FullScreenPanel>();
        }


        /// <summary>
        /// The name is inverted: fadeIn true tweens alpha to 0 (overlay clears), false tweens it to
        /// mFadeValue. A negative duration is clamped to 0.
        /// </summary>
        void FadeIn(bool fadeIn, float duration, Ease inEase = Ease.Linear)
        {
            duration = Mathf.Max(duration, 0.0f);

            DOTween.ToAlpha(() => MyImage.color, x => MyImage.color = x, fadeIn ? 0.0f : mFadeValue, duration)
                .SetEase(inEase);
        }

        void AndyChokoRun(float duration, Ease inEase)
        {
            if (AndyChokoTran != null)
            {
                // The move is relative to the position reset in PlayAndyChoko, so from -800 the
                // character ends at x = 900.
                AndyChokoTran.DOLocalMoveX(1700f, duration)
                    .SetRelative()
                    .SetEase(inEase);
            }
        }


        void ShowAndyChoko(bool bShow)
        {
            AndyChokoTran.SetActive(bShow);
        }

        void ResetAndyChokoPosition()
        {
            if (AndyChokoTran == null)
            {
                return;
            }

            Vector3 temp = AndyChokoTran.localPosition;
            temp.x = -800.0f;
            AndyChokoTran.localPosition = temp;
        }

        /// <summary>
        /// Empty on purpose, so the back button does nothing while the overlay is playing.
        /// </summary>
        public override void OnBackButtonClicked()
        {
        }

        void ResetBackgroundTransform()
        {
            if (MyImage == null)
            {
                return;
            }

            MyImage.transform.localPosition = Vector3.zero;
        }

        void MoveBackground(float moveOffect, float duration, float delay)
        {
            if (MyImage == null)
            {
                return;
            }

            MyImage.transform.DOLocalMoveX(moveOffect, duration)
                .SetEase(Ease.Linear).SetDelay(delay);
        }
    }
}
