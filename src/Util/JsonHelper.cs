namespace Util
{
    using UnityEngine;

    /// <summary>
    /// Server JSON to the game's data classes (their fields, as Unity serializes them).
    /// </summary>
    public static class JsonHelper
    {
        public static T JSONObjectToObject<T>(JSONObject inJson)
        {
            return JsonUtility.FromJson<T>(inJson.ToString());
        }
    }
}
