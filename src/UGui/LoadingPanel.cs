/*
 * Drives the loading screen. A LoadingParam picks which parts are shown and whether the curtain
 * fades in (leaving a scene) or out (entering one). Refresh applies the param and restarts the
 * fade coroutine, which calls OnTransitionEnterDone at its end.
 */
namespace UGui
{
    using System;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public enum ETransition
    {
        EnterScene,
        LeaveScene,
    }

    /// <summary>
    /// What the loading panel shows, and its transition; OnTransitionEnterDone runs when the transition is done.
    /// </summary>
    public class LoadingParam
    {
        public bool ShowLoading;
        public bool ShowLoadingAni;
        public bool ShowTips;
        public bool ShowLoadingBar;
        public bool ShowBackground;
        public ETransition Transition;
        /// <summary>
        /// Despite the name, this is called at the end of both transitions, not only on enter.
        /// </summary>
        public Action OnTransitionEnterDone;

        /// <summary>
        /// These two instances are shared, so a callback set on one stays for every later caller
        /// that uses it.
        /// </summary>
        public static LoadingParam LeaveSceneParam = new LoadingParam { Transition = ETransition.LeaveScene };
        public static LoadingParam EnterSceneParam = new LoadingParam { Transition = ETransition.EnterScene };
    }

    /// <summary>
    /// The scene transition: leaving fades the curtain in over the screen, entering fades it out and takes it away.
    /// </summary>
    public class LoadingPanel : BaseUiPanel
    {
        public const string Name = "UGuiPrefabs/LoadingPanel";

        /// <summary>
        /// At zero or less, the fade loop is skipped and the curtain goes straight to its final
        /// alpha.
        /// </summary>
        public float TransitionTime = 0.5f;
        public Image Curtain;
        public GameObject Loading;
        public GameObject LoadingAni;
        public GameObject Tips;
        public GameObject LoadingBar;
        public GameObject Background;

        public void Refresh(LoadingParam inParam)
        {
            UIHelper.SetActive(Loading, inParam.ShowLoading);
            UIHelper.SetActive(LoadingAni, inParam.ShowLoadingAni);
            UIHelper.SetActive(Tips, inParam.ShowTips);
            UIHelper.SetActive(LoadingBar, inParam.ShowLoadingBar);
            UIHelper.SetActive(Background, inParam.ShowBackground);

            // A second Refresh cancels a fade still running, and that fade's callback is then
            // never called.
            StopAllCoroutines();
            StartCoroutine(PlayTransition(inParam));
        }

        private IEnumerator PlayTransition(LoadingParam inParam)
        {
            bool enter = inParam.Transition == ETransition.EnterScene;
            UIHelper.SetActive(Curtain, true);
            // Unscaled time keeps the fade running when Time.timeScale is 0. For example, with
            // TransitionTime 0.5 and an enter transition, at 0.2 s the alpha is 1 - 0.4 = 0.6.
            for (float time = 0; time < TransitionTime; time += Time.unscaledDeltaTime)
            {
                SetCurtainAlpha(enter ? 1 - time / TransitionTime : time / TransitionTime);
                yield return null;
            }
            // The loop exits before reaching the end value, so the exact final alpha is set here.
            SetCurtainAlpha(enter ? 0 : 1);
            // Only entering hides the curtain. After leaving, it stays opaque over the screen
            // until the next Refresh.
            if (enter)
                UIHelper.SetActive(Curtain, false);

            if (inParam.OnTransitionEnterDone != null)
                inParam.OnTransitionEnterDone();
        }

        private void SetCurtainAlpha(float inAlpha)
        {
            Color color = Curtain.color;
            color.a = inAlpha;
            Curtain.color = color;
        }
    }
}
