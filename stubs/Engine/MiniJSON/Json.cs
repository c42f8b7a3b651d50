// Stand-in for MiniJSON: hands on to System.Text.Json, giving Dictionary<string, object>, List<object>,
// long, double, string, bool and null as MiniJSON does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (var doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
            }
            catch (JsonException) { return null; }
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().GroupBy(p => p.Name).ToDictionary(g => g.Key, g => Convert(g.Last().Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out var l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static string Serialize(object obj) { return JsonSerializer.Serialize(Plain(obj)); }

        static object Plain(object o)
        {
            if (o is string || o == null) return o;
            if (o is IDictionary d)
            {
                var r = new Dictionary<string, object>();
                foreach (DictionaryEntry kv in d) r[kv.Key.ToString()] = Plain(kv.Value);
                return r;
            }
            if (o is IEnumerable list) return list.Cast<object>().Select(Plain).ToList();
            // Any value that is not a string, dictionary or list goes to System.Text.Json as is,
            // so an object becomes its public properties; MiniJSON writes such a value's
            // ToString() as a string.
            return o;
        }
    }
}
