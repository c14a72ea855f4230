// Stand-in for SimpleJson (namespace SimpleJson, as bundled with the Facebook SDK): JsonObject, a JSON object
// as a dictionary of names to values (JsonObject, JsonArray, string, double/long, bool or null), with the
// static SimpleJson.SerializeObject / DeserializeObject that turn JSON text into these and back.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJson
{
    public class JsonObject : Dictionary<string, object>
    {
        public override string ToString() { return SimpleJson.SerializeObject(this); }
    }

    public class JsonArray : List<object>
    {
        public override string ToString() { return SimpleJson.SerializeObject(this); }
    }

    public static class SimpleJson
    {
        public static string SerializeObject(object json) { return JsonSerializer.Serialize(json); }

        public static object DeserializeObject(string json)
        {
            using (var doc = JsonDocument.Parse(json)) return Value(doc.RootElement);
        }

        private static object Value(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var o = new JsonObject();
                    foreach (var p in e.EnumerateObject()) o[p.Name] = Value(p.Value);
                    return o;
                case JsonValueKind.Array:
                    var a = new JsonArray();
                    a.AddRange(e.EnumerateArray().Select(Value));
                    return a;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
