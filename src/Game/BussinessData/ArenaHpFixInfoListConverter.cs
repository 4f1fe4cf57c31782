/*
 * Deserializes a JSON object into a List<ArenaHpFixInfo> for fields marked with this converter.
 * Each property value is converted by ConverterUtils.ConvertArenaHpFixInfo and added in document
 * order, and the property names are dropped. Writing is not supported.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Game.BussinessData
{
    public class ArenaHpFixInfoListConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }
        
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // JObject.Load needs the reader on the start of an object; a JSON array here makes it
            // throw.
            var jsonObj = JObject.Load(reader);

            var list = new List<ArenaHpFixInfo>();
            foreach (var kv in jsonObj)
            {
                // The key is not kept, so only property order in the JSON decides list positions.
                var key = kv.Key;
                var arrayWithDefault = ConverterUtils.ConvertArenaHpFixInfo(kv.Value);
                list.Add(arrayWithDefault);
            }
            return list;
                
        }
        
        
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Serializing a field that uses this converter throws NotImplementedException.
            throw new NotImplementedException();
        }
        
    }
}
