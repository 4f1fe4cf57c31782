using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Game.BussinessData
{
    /// <summary>
    /// Reads a constant table, a JSON object keyed by integer strings whose entries carry their
    /// value in "val" (an entry without "val" is the value itself), into a map from int to
    /// value holder.
    /// </summary>
    public class ConstIntKeyConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Dictionary<int, DynamicValueInfo>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var result = new Dictionary<int, DynamicValueInfo>();
            var token = JToken.Load(reader);
            if (token.Type != JTokenType.Object)
            {
                return result;
            }
            foreach (var kv in (JObject)token)
            {
                result[int.Parse(kv.Key)] = ConstValue(kv.Value);
            }
            return result;
        }

        internal static DynamicValueInfo ConstValue(JToken entry)
        {
            if (entry.Type == JTokenType.Object && ((JObject)entry).Property("val") != null)
            {
                entry = entry["val"];
            }
            return DynamicValueInfo.BuildFromToken(entry);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
