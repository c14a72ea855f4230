namespace Util
{
    using System;
    using SimpleJson;
    using UnityEngine;

    /// <summary>
    /// Turns the request and answer classes (their fields, as Unity serializes them) into SimpleJson objects and
    /// back.
    /// </summary>
    public class JsonSerializer
    {
        public static readonly JsonSerializer s_JsonSerializer = new JsonSerializer();

        public JsonObject SerializeToJson(object inObject)
        {
            return (JsonObject)SimpleJson.DeserializeObject(JsonUtility.ToJson(inObject));
        }

        /// <summary>
        /// null when the JSON gives no T.
        /// </summary>
        public T Deserialize<T>(JsonObject inJson) where T : class
        {
            if (inJson == null)
                return null;
            try
            {
                return JsonUtility.FromJson<T>(inJson.ToString());
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
