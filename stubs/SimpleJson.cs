// Stand-in for the SimpleJson library (no registry serves it): JsonObject keeps the file's key order,
// JsonArray is a list, and DeserializeObject hands the parsing on to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJson
{
    public class JsonObject : IEnumerable<KeyValuePair<string, object>>
    {
        readonly List<KeyValuePair<string, object>> pairs = new List<KeyValuePair<string, object>>();

        /// <summary>
        /// A missing key throws InvalidOperationException from First in this stub, where
        /// SimpleJson's dictionary-backed indexer throws KeyNotFoundException.
        /// </summary>
        public object this[string key] => pairs.First(p => p.Key == key).Value;
        public bool ContainsKey(string key) => pairs.Any(p => p.Key == key);
        public void Add(string key, object value) => pairs.Add(new KeyValuePair<string, object>(key, value));
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => pairs.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class JsonArray : List<object> { }

    public static class SimpleJson
    {
        public static T DeserializeObject<T>(string json)
        {
            using var doc = JsonDocument.Parse(json);
            return (T)Convert(doc.RootElement);
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var o = new JsonObject();
                    foreach (var p in e.EnumerateObject()) o.Add(p.Name, Convert(p.Value));
                    return o;
                case JsonValueKind.Array:
                    var a = new JsonArray();
                    a.AddRange(e.EnumerateArray().Select(Convert));
                    return a;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out var l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
