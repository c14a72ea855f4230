namespace Util
{
    using System;
    using System.Globalization;
    using UnityEngine;

    /// <summary>
    /// The game's clock and its date texts ("yyyy/MM/dd HH:mm:ss", UTC). Now is the server's time taken when the
    /// game started, carried on by the app's own clock (Time.realtimeSinceStartup), so the device's clock can't
    /// move it.
    /// </summary>
    public static class DateTimeHelper
    {
        private static ManagerMain _main;
        private static DateTime _startTime;
        private static float _startRealtime;

        public static DateTime DateTimeNow
        {
            get
            {
                if (_main != ManagerMain.GameMain)
                {
                    _main = ManagerMain.GameMain;
                    _startTime = _main.ServerTime;
                    _startRealtime = Time.realtimeSinceStartup;
                }
                return _startTime.AddSeconds(Time.realtimeSinceStartup - _startRealtime);
            }
        }

        /// <summary>
        /// A UTC time from "yyyy/MM/dd HH:mm:ss" or a date alone.
        /// </summary>
        public static DateTime GetDateTime(string inText)
        {
            return DateTime.ParseExact(inText, new[] { "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd" }, CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
        }

        /// <summary>
        /// Today's date (UTC), "yyyy/MM/dd".
        /// </summary>
        public static string GetUtcDate()
        {
            return DateTimeNow.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
        }
    }
}
