/*
 * Shows a message, then hides it after a delay: ShowRemind sets the deadline and activates the
 * banner, and Update, which runs only while it is active, deactivates it once the deadline passes.
 */
namespace UGui
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The base's reminder banner: it shows a message for ShowSeconds.
    /// </summary>
    public class MainGameRemind : MonoBehaviour
    {
        public Text TextRemind;
        public float ShowSeconds = 3f;

        private float _hideTime;

        public void ShowRemind(string inMessage)
        {
            UIHelper.SetText(TextRemind, inMessage);
            // Called at time 10 with 3 seconds, the banner hides at 13; a new call while it is
            // shown restarts the countdown.
            _hideTime = Time.time + ShowSeconds;
            gameObject.SetActive(true);
        }

        void Update()
        {
            if (Time.time >= _hideTime)
                gameObject.SetActive(false);
        }
    }
}
