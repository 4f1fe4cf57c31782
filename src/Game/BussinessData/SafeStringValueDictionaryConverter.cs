/*
 * Reads a JSON object into a string-to-string dictionary and logs bad input instead of letting it
 * abort the whole deserialization.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Game.BussinessData
{
    public class SafeStringValueDictionaryConverter : JsonConverter<Dictionary<string, string>>
    {
        public override Dictionary<string, string> ReadJson(JsonReader reader, Type objectType, Dictionary<string, string> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // The result is created up front, so every path returns a dictionary and never null.
            Dictionary<string, string> result = new Dictionary<string, string>();

            JToken token = JToken.Load(reader);
            // A JSON null gives back an empty dictionary.
            if(token.Type != JTokenType.Null)
            {
                // If the token is not an object, or a value cannot convert to string, the token
                // and the exception are logged and the pairs read before the failure are returned.
                try
                {
                    foreach (var kvp in (JObject)token)
                    {
                        string key = kvp.Key;
                        JToken value = kvp.Value;
                        // Indexer assignment, so setting a key again overwrites it instead of
                        // throwing.
                        result[key] = value.ToObject<string>();
                    }
                }
                catch(Exception e)
                {
                    Debug.LogError(token);
                    Debug.LogException(e);
                }
            }

            return result;
        }

        public override void WriteJson(JsonWriter writer, Dictionary<string, string> value, JsonSerializer serializer)
        {
            // Serialization back to JSON is unsupported, and any write through this converter
            // throws.
            throw new NotSupportedException();
        }
    }
}
