/*
 * Shows an int on a Text. SetNumber writes it at once. UpdateNumber starts a count from the last
 * target, which Update steps each frame until Duration has passed.
 */
namespace UGui
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// A number on a text: set at once, or counted to over Duration seconds.
    /// </summary>
    public class CountNumberUI : MonoBehaviour
    {
        public Text TextNumber;
        public float Duration = 0.5f;

        private float _from;
        private float _to;
        /// <summary>
        /// A negative value means no count is running.
        /// </summary>
        private float _time = -1;

        public void SetNumber(int inNumber)
        {
            _time = -1;
            _to = inNumber;
            UIHelper.SetText(TextNumber, inNumber.ToString());
        }

        public void UpdateNumber(int inNumber)
        {
            // The count starts from the previous target, not from the number on screen. If 0 to
            // 100 is interrupted at 50 by UpdateNumber(200), the text jumps back to 100 and counts
            // up from there.
            _from = _to;
            _to = inNumber;
            _time = 0;
        }

        void Update()
        {
            if (_time < 0)
                return;
            _time += Time.deltaTime;
            if (_time >= Duration)
            {
                SetNumber((int)_to);
                return;
            }
            // Counting from 0 to 100 over 0.5 s, after 0.2 s the text shows Lerp(0, 100, 0.4) =
            // 40.
            UIHelper.SetText(TextNumber, Mathf.RoundToInt(Mathf.Lerp(_from, _to, _time / Duration)).ToString());
        }
    }
}
