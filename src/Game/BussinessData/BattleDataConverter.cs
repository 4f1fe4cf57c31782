/*
 * Turns configuration JSON into DynamicValueInfo maps for battle data. BuffParamsConverter reads
 * an object of named buff parameters. It routes a few known keys to special parsers and sends
 * every other key to DynamicValueInfo.BuildFromToken. For the grid-range key it uses
 * ConverterUtils.ConvertRange. BattleDataConverter reads an object keyed by numeric strings and
 * pulls one named value out of each entry. Neither converter can serialize, because both WriteJson
 * methods throw NotSupportedException.
 */
using System.Collections.Generic;
using Game.Bussiness;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Game.BussinessData
{
    public class BuffParamsConverter : JsonConverter<Dictionary<string, DynamicValueInfo>>
    {
        /// <summary>
        /// existingValue is ignored and a fresh dictionary is always returned, so a target that
        /// already holds entries is replaced rather than merged.
        /// </summary>
        public override Dictionary<string, DynamicValueInfo> ReadJson(JsonReader reader, System.Type objectType, Dictionary<string, DynamicValueInfo> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {

            var parms = new Dictionary<string, DynamicValueInfo>();
            // Loading a JToken instead of a JObject lets a JSON null through, and for null the
            // method returns the empty dictionary.
            var jsonObject = JToken.Load(reader);

            if (jsonObject.Type != JTokenType.Null)
            {
                // Any exception in the loop is logged together with the JSON and then swallowed,
                // so the caller gets whatever entries were parsed before the failure. For example,
                // an array root fails the JObject cast and yields an empty dictionary.
                try
                {
                    foreach (var kvp in (JObject)jsonObject)
                    {
                        var key = kvp.Key;
                        var token = kvp.Value;

                        if (key == "格子范围")
                        {
                            // The range is parsed into a RangeInfo and wrapped, rather than stored
                            // as a raw dynamic value like most keys.
                            var rangeInfo = ConverterUtils.ConvertRange(token);
                            parms[key] = new DynamicValueInfo(rangeInfo);
                        }
                        else if (key == "上限" || key == "吸收上限")
                        {
                            // These keys must hold a JSON object, or the cast below throws into
                            // the catch. Each member is unwrapped with GetValue, so the dictionary
                            // stores plain values and not nested DynamicValueInfo objects.
                            var dd = new Dictionary<string, object>();
                            var d = new DynamicValueInfo();
                            d.SetDictionary(dd);
                            foreach (var kvp2 in (JObject)token)
                            {
                                var key2 = kvp2.Key;
                                object v2 = DynamicValueInfo.BuildFromToken(kvp2.Value).GetValue();
                                dd[key2] = v2;
                            }
                            parms[key] = d;
                        }
                        else if (key == "参数")
                        {
                            if (token.Type == JTokenType.Object)
                            {
                                //参数会复杂对象，台词类型的目标类型是string类型，因为只是做组装，所以不做检查
                                JObject jo = (JObject)token;
                                //数值千分比条件, 使用梯度配置表示数值千分比                              
                                if (jo.Property("数值千分比条件") != null)
                                {
                                    // The value is expected as an array of arrays of objects, that
                                    // is, groups of rows.
                                    var t = jo.SelectToken("数值千分比条件");

                                    // Deserializing into object leaves nested objects and arrays
                                    // as JToken, while Newtonsoft usually yields long for integers
                                    // and double for decimals; the type chain below maps each case
                                    // to a DynamicValueInfo.
                                    Dictionary<string, object>[][] temp = t.ToObject<Dictionary<string, object>[][]>();
                                    List<List<Dictionary<string, DynamicValueInfo>>> info = new List<List<Dictionary<string, DynamicValueInfo>>>();
                                    foreach (Dictionary<string, object>[] things in temp)
                                    {
                                        // Skipped groups shrink info, so group positions can
                                        // differ from the JSON: [[a],[],[b]] gives two groups.
                                        if (things.Length > 0) //gm修改可能会导致最大的范围小于最小范围，此时会是空的[]  
                                        {
                                            var tempList = new List<Dictionary<string, DynamicValueInfo>>();
                                            foreach (Dictionary<string, object> tempwgt in things)
                                            {
                                                var one = new Dictionary<string, DynamicValueInfo>();

                                                foreach (var v in tempwgt)
                                                {
                                                    if (v.Value is JToken)
                                                    {
                                                        one[v.Key] = DynamicValueInfo.BuildFromToken((JToken)v.Value);
                                                    }
                                                    else if (v.Value is int)
                                                    {
                                                        one[v.Key] = new DynamicValueInfo((int)v.Value);
                                                    }
                                                    else if (v.Value is long)
                                                    {
                                                        // A long outside the int range makes Convert.ToInt32
                                                        // throw OverflowException, which the outer catch
                                                        // logs, leaving a partial result.
                                                        one[v.Key] = new DynamicValueInfo(System.Convert.ToInt32(v.Value));
                                                    }
                                                    else if (v.Value is float)
                                                    {
                                                        one[v.Key] = new DynamicValueInfo((float)v.Value);
                                                    }
                                                    else if (v.Value is double)
                                                    {
                                                        // Doubles are narrowed to float, so digits beyond
                                                        // about seven significant places are lost.
                                                        one[v.Key] = new DynamicValueInfo((float)(double)v.Value);
                                                    }
                                                    else if (v.Value is bool)
                                                    {
                                                        one[v.Key] = new DynamicValueInfo((bool)v.Value);
                                                    }
                                                    else if (v.Value is string)
                                                    {
                                                        one[v.Key] = new DynamicValueInfo((string)v.Value);
                                                    }
                                                    else
                                                    {
                                                        // Values of any other type are logged and left out of
                                                        // that entry.
                                                        PrintUtils.LogErrorFormat("未知类型,key:{0},value:{1},type:{2}", v.Key, v.Value, v.Value.GetType());
                                                    }
                                                }
                                                tempList.Add(one);
                                            }
                                            info.Add(tempList);
                                        }
                                    }
                                    // The stored value is a mixed dictionary: the condition groups
                                    // under their own key and, when present, the 数值千分比 value read
                                    // as int.
                                    Dictionary<string, object> _dv = new Dictionary<string, object>();
                                    _dv["数值千分比条件"] = info;
                                    if (jo.Property("数值千分比") != null)
                                    {
                                        _dv["数值千分比"] = jo.Value<int>("数值千分比");
                                    }

                                    DynamicValueInfo dv = new DynamicValueInfo();
                                    dv.SetMixListListDictionary(_dv);
                                    parms[key] = dv;
                                }
                                //使用权重的随机目标
                                else if (jo.Property("权重") != null && jo.Property("目标类型") != null)
                                {
                                    var t = jo.SelectToken("权重");

                                    foreach (JToken item in (JArray)t)
                                    {
                                        JObject j = (JObject)item;
                                    }

                                    // Each weight entry becomes a plain dictionary, stored
                                    // alongside the target-type string.
                                    var temp = t.ToObject<List<Dictionary<string, object>>>();
                                    Dictionary<string, object> _dv = new Dictionary<string, object>();
                                    _dv["权重"] = temp;
                                    _dv["目标类型"] = jo.Value<string>("目标类型");
                                    DynamicValueInfo dv = new DynamicValueInfo();
                                    dv.SetDictionary(_dv);

                                    parms[key] = dv;
                                }
                                else
                                {
                                    //复杂对象的随机参数目标
                                    parms[key] = DynamicValueInfo.BuildFromToken(token);
                                }
                                
                            }
                            else
                            {
                                //单一的随机参数目标
                                parms[key] = DynamicValueInfo.BuildFromToken(token);
                            }
                        }
                        else
                        {
                            // All remaining keys, including unrecognized ones, take the generic
                            // BuildFromToken path.
                            parms[key] = DynamicValueInfo.BuildFromToken(token);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    UnityEngine.Debug.LogError(jsonObject);
                    UnityEngine.Debug.LogException(ex);
                }
            }

            return parms;
        }

        public override void WriteJson(JsonWriter writer, Dictionary<string, DynamicValueInfo> value, JsonSerializer serializer)
        {
            throw new System.NotSupportedException();
        }
    }

    /// <summary>
    /// ReadJson ignores objectType and always returns a Dictionary&lt;int, DynamicValueInfo&gt;,
    /// while CanConvert accepts every type.
    /// </summary>
    public class BattleDataConverter : JsonConverter
    {
        /// <summary>
        /// Name of the member pulled out of each entry; it defaults to val.
        /// </summary>
        private string valueName = "val";
        public BattleDataConverter() { }
        public BattleDataConverter(string valueName) { this.valueName = valueName; }
        public override bool CanConvert(System.Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jsonObject = JObject.Load(reader);
            var parms = new Dictionary<int, DynamicValueInfo>();
            foreach (var kvp in jsonObject)
            {
                // int.Parse throws FormatException on a non-numeric key, outside any catch, so the
                // whole read fails. Keys such as 05 and 5 both become 5, and the later entry wins.
                int key = int.Parse(kvp.Key);
                // The recursive-descent path finds valueName at any depth, so
                // {"7":{"a":{"val":3}}} gives entry 7 the value 3. No match passes null on to the
                // builder, and more than one match makes SelectToken throw.
                var token = kvp.Value.SelectToken("$.." + valueName);
                DynamicValueInfo info = null;
                // Only key 212 is parsed as a three-level float array; every other key uses the
                // generic builder.
                if (key == 212)
                {
                    info = DynamicValueInfo.BuildArrayArrayArrayFloatFromToken(token);
                }
                else
                {
                    info = DynamicValueInfo.BuildFromToken(token);
                }
                parms[key] = info;
            }
            return parms;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new System.NotSupportedException();
        }
    }
}
