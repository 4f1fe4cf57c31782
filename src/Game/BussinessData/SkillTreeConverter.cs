/*
 * Turns a JSON object of skill tree nodes into a Dictionary<int, SkillTreeNodeInfo>. Each property
 * name becomes the int key, and each node's id, class name, child ids and params are read by
 * JSONPath. The "range" param is parsed into a RangeInfo and wrapped in DynamicValueInfo; every
 * other param is built directly from its token. Nothing is caught here, so any malformed node
 * fails the whole read.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Game.BussinessData
{
    public class SkillTreeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Claims every type; the result is always this dictionary whatever objectType is
            // requested.
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObj = JObject.Load(reader);
            Dictionary<int, SkillTreeNodeInfo> dict = new Dictionary<int, SkillTreeNodeInfo>();

            foreach (var pair in jObj)
            {
                SkillTreeNodeInfo nodeInfo = new SkillTreeNodeInfo();

                // Keys must be integer strings, or int.Parse throws a FormatException.
                int key = int.Parse(pair.Key);
                // "$.." searches the whole node, so an "id" key nested elsewhere, such as inside
                // params, makes SelectToken match twice and throw.
                var idToken = pair.Value.SelectToken("$..id");
                nodeInfo.id = idToken.ToObject<int>();

                var classToken = pair.Value.SelectToken("$..class");
                nodeInfo.className = classToken.ToObject<string>();

                var childsToken = pair.Value.SelectToken("$..childs");
                nodeInfo.childs = childsToken.ToObject<int[]>();

                var paramToken = pair.Value.SelectToken("$..params");

                var propertyDict = new Dictionary<string, DynamicValueInfo>();
                // The params token must be a JSON object; a missing or non-object params fails
                // this cast.
                foreach (var param in (JObject)paramToken)
                {
                    if (param.Key == "range")
                    {
                        // 技能范围需要解析出类型
                        RangeInfo rangeInfo = ConverterUtils.ConvertRange(param.Value, null);
                        // Null is passed as ConvertRange's second argument.
                        propertyDict.Add(param.Key, new DynamicValueInfo(rangeInfo));
                    }
                    else
                    {
                        DynamicValueInfo dynamicValueInfo = DynamicValueInfo.BuildFromToken(param.Value);
                        propertyDict.Add(param.Key, dynamicValueInfo);
                    }
                }

                nodeInfo.param = propertyDict;
                // Indexer assignment, so a key read again replaces the earlier node.
                dict[key] = nodeInfo;
            }
            return dict;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writing is unsupported and throws.
            throw new NotSupportedException();
        }
    }
}
