using UnityEngine;

namespace UGui
{
    /// <summary>
    /// A reward's points on the result page, counted up.
    /// </summary>
    public class PointsIcon : MonoBehaviour
    {
        public CountNumberUI Count;

        public void SetActive(bool inActive)
        {
            gameObject.SetActive(inActive);
        }

        public void ResetPoint()
        {
            Count.SetNumber(0);
        }

        /// <summary>
        /// Counts up to inPoint over inTime seconds.
        /// </summary>
        public void SetPoint(int inPoint, float inTime)
        {
            Count.Duration = inTime;
            Count.UpdateNumber(inPoint);
        }
    }
}
