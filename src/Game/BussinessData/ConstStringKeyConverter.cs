using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Game.BussinessData
{
    /// <summary>
    /// Reads a constant table keyed by name, whose entries carry their value in "val" (an entry
    /// without "val" is the value itself), into a map from name to value holder.
    /// </summary>
    public class ConstStringKeyConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Dictionary<string, DynamicValueInfo>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var result = new Dictionary<string, DynamicValueInfo>();
            var token = JToken.Load(reader);
            if (token.Type != JTokenType.Object)
            {
                return result;
            }
            foreach (var kv in (JObject)token)
            {
                result[kv.Key] = ConstIntKeyConverter.ConstValue(kv.Value);
            }
            return result;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
