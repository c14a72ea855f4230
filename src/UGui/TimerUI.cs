namespace UGui
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using Util;

    /// <summary>
    /// A countdown to a time ("hh:mm:ss"); its callback runs once when the time is reached.
    /// </summary>
    public class TimerUI : MonoBehaviour
    {
        public Text TextTime;

        private DateTime _endTime;
        private Action _onEnd;
        private bool _running;

        public void SetCountdownDateTime(DateTime inEndTime, Action inOnEnd)
        {
            _endTime = inEndTime;
            _onEnd = inOnEnd;
            _running = true;
            ShowTime();
        }

        void Update()
        {
            if (!_running)
                return;
            ShowTime();
            if (DateTimeHelper.DateTimeNow < _endTime)
                return;
            _running = false;
            if (_onEnd != null)
                _onEnd();
        }

        private void ShowTime()
        {
            // Whole seconds, rounded up: it reads 00:00:00 only once the time is reached.
            TimeSpan left = TimeSpan.FromSeconds(Math.Ceiling(Math.Max(0, (_endTime - DateTimeHelper.DateTimeNow).TotalSeconds)));
            UIHelper.SetText(TextTime, string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds));
        }
    }

    /// <summary>
    /// A bar filled with the part of a countdown of inTotalSeconds that is left.
    /// </summary>
    public class TimerProgressUI : MonoBehaviour
    {
        public Image ImageFill;

        private DateTime _endTime;
        private float _totalSeconds;

        public void SetCountdownDateTime(DateTime inEndTime, float inTotalSeconds)
        {
            _endTime = inEndTime;
            _totalSeconds = inTotalSeconds;
            ShowProgress();
        }

        void Update()
        {
            if (_totalSeconds > 0)
                ShowProgress();
        }

        private void ShowProgress()
        {
            float left = (float)(_endTime - DateTimeHelper.DateTimeNow).TotalSeconds;
            UIHelper.SetFillAmount(ImageFill, Mathf.Clamp01(left / _totalSeconds));
        }
    }
}
