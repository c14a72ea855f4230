namespace Util
{
    using System;
    using SimpleJson;

    /// <summary>
    /// Turns the request and answer classes (their public fields, nested classes too) into SimpleJson objects and
    /// back.
    /// </summary>
    public class JsonSerializer
    {
        public static readonly JsonSerializer s_JsonSerializer = new JsonSerializer();

        private static readonly System.Text.Json.JsonSerializerOptions Options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };

        public JsonObject SerializeToJson(object inObject)
        {
            return (JsonObject)SimpleJson.DeserializeObject(System.Text.Json.JsonSerializer.Serialize(inObject, Options));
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
                return System.Text.Json.JsonSerializer.Deserialize<T>(inJson.ToString(), Options);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
