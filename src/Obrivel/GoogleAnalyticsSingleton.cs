/*
 * Puts one GoogleAnalyticsV4 tracker behind the game's singleton. Every Log call goes through
 * Tracker, which on first use creates a GameObject that survives scene loads and adds the tracker
 * component to it.
 */
namespace Obrivel
{
    using UnityEngine;

    /// <summary>
    /// The game's analytics: each hit goes to the Google Analytics tracker, made when first needed.
    /// </summary>
    public class GoogleAnalyticsSingleton : Singleton<GoogleAnalyticsSingleton>
    {
        private GoogleAnalyticsV4 _tracker;

        private GoogleAnalyticsV4 Tracker
        {
            get
            {
                // Unity objects compare equal to null once destroyed, so if the tracker's
                // GameObject is destroyed, the next call builds a new one.
                if (_tracker == null)
                {
                    GameObject go = new GameObject("GAv4");
                    Object.DontDestroyOnLoad(go);
                    _tracker = go.AddComponent<GoogleAnalyticsV4>();
                }
                return _tracker;
            }
        }

        public void LogEvent(string inCategory, string inAction, string inLabel, long inValue = 0)
        {
            Tracker.LogEvent(inCategory, inAction, inLabel, inValue);
        }

        public void LogException(string inDescription)
        {
            // Exceptions are always reported as non-fatal.
            Tracker.LogException(inDescription, false);
        }

        public void LogItem(ItemHitBuilder inBuilder)
        {
            Tracker.LogItem(inBuilder);
        }

        public void LogTransaction(TransactionHitBuilder inBuilder)
        {
            Tracker.LogTransaction(inBuilder);
        }
    }
}
