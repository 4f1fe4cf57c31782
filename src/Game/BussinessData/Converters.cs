/*
 * Read-only Newtonsoft.Json converters that turn loosely shaped config JSON into typed arrays,
 * dictionaries and DynamicValueInfo maps. Each ReadJson first loads the current value into a
 * LINQ-to-JSON token, then branches on its shape. The array converters return an empty result for
 * a bare {}, keep null as null, and hand any other shape to ToObject. The parameter converters
 * walk object properties and build one DynamicValueInfo per value through
 * DynamicValueInfo.BuildFromToken, sending certain keys down dedicated paths. Several catch
 * exceptions during that walk, log the offending token through Unity's Debug, and return what was
 * collected before the failure.
 */
using System;
using System.Collections.Generic;
using Game.Bussiness;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Profiling;

namespace Game.BussinessData
{
    /// <summary>
    /// CanConvert only accepts closed Dictionary types whose key type is int, but ReadJson returns
    /// a Dictionary&lt;string, TValue&gt; keyed by the JSON property names exactly as written; for
    /// example {"7": v} gives the key "7".
    /// </summary>
    public class IntKeyDictionaryConverter<TValue> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // IsGenericType is tested first because GetGenericTypeDefinition throws
            // InvalidOperationException on a non-generic type.
            return objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(Dictionary<, >) && objectType.GetGenericArguments()[0] == typeof(int);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // JObject.Load needs the reader to be on an object, so an array, a primitive or null
            // here throws, and nothing in this method catches it.
            JObject jObject = JObject.Load(reader);
            var result = new Dictionary<string, TValue>();
            foreach (var property in jObject.Properties())
            {
                var key = property.Name;
                // Each value is converted with the serializer passed in, so that serializer's
                // settings and registered converters also apply to TValue.
                var value = property.Value.ToObject<TValue>(serializer);
                result[key] = value;
            }
            
            return result;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
    
    /// <summary>
    /// CanConvert returns true for every type, so registering this converter in a serializer's
    /// general converter list would make it handle every type. ReadJson always returns a
    /// List&lt;int&gt;.
    /// </summary>
    public class IntListConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The input must be an object. Only its values are kept, in property order, and the
            // keys are dropped; for example {"3": 10, "1": 20} becomes [10, 20].
            JObject jObject = JObject.Load(reader);
            var list = new List<int>();
            foreach (var property in jObject)
            {
                var key = property.Key;
                // Value<int>() throws on a value that can't be converted to int, and that
                // exception leaves ReadJson uncaught.
                var value = property.Value.Value<int>();
                list.Add(value);
            }
            return list;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
    
    /// <summary>
    /// Reads a long from the token's text. Any text containing E or e, such as 1E+20, returns
    /// long.MaxValue. Any other text goes to long.Parse, so 123 gives 123 while a decimal like 1.5
    /// makes long.Parse throw.
    /// </summary>
    public class MaxLongConverter : JsonConverter<long>
    {
        public override long ReadJson(JsonReader reader, Type objectType, long existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // For a primitive token, ToString yields the bare value without JSON quotes, so a
            // quoted "123" parses as well. Any other string containing an e also maps to
            // long.MaxValue.
            var text = JToken.Load(reader).ToString();
            if (text.IndexOf("E") > -1 || text.IndexOf("e") > -1)
            {
                return long.MaxValue;
            }
            else
            {
                return long.Parse(text);
            }
        }

        public override void WriteJson(JsonWriter writer, long value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
    
    /// <summary>
    /// Reads an array of objects into one dictionary per element, converting each property value
    /// with DynamicValueInfo.BuildFromToken.
    /// </summary>
    public class ParamsArrayConverter : JsonConverter<List<Dictionary<string, DynamicValueInfo>>>
    {
        public override List<Dictionary<string, DynamicValueInfo>> ReadJson(JsonReader reader, Type objectType, List<Dictionary<string, DynamicValueInfo>> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var list = new List<Dictionary<string, DynamicValueInfo>>();
            // JArray.Load throws outside the try when the value is not an array, so a bare {} or
            // null fails the whole read.
            var jArray = JArray.Load(reader);
            foreach (var element in jArray)
            {
                var dict = new Dictionary<string, DynamicValueInfo>();
                var jObject = element;
                try
                {
                    // An element that is not an object fails this cast. The catch below logs the
                    // whole array and skips that element, so the result can be shorter than the
                    // input.
                    foreach (var property in (JObject)jObject)
                    {
                        var key = property.Key;
                        var dynamicValueInfo = DynamicValueInfo.BuildFromToken(property.Value);
                        dict[key] = dynamicValueInfo;
                    }
                    
                    // The dictionary is added only after all its properties convert, so a failure
                    // partway through an element drops the whole element, not just the bad
                    // property.
                    list.Add(dict);
                }
                catch (Exception e)
                {
                    Debug.LogError(jArray);
                    Debug.LogException(e);
                }
            }

            return list;
        }

        public override void WriteJson(JsonWriter writer, List<Dictionary<string, DynamicValueInfo>> value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }

    public class ParamsConverter : JsonConverter<Dictionary<string, DynamicValueInfo>>
    {
        /// <summary>
        /// An array token, including an empty [], yields an empty dictionary. An object is read key
        /// by key, with a branch for each special key. Null or a primitive fails the JObject cast
        /// inside the try, which is logged, and the empty dictionary is returned.
        /// </summary>
        public override Dictionary<string, DynamicValueInfo> ReadJson(JsonReader reader, Type objectType, Dictionary<string, DynamicValueInfo> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var target = new Dictionary<string, DynamicValueInfo>();
            var jToken = JToken.Load(reader);
            if (jToken.Type != JTokenType.Array)
            {
                try
                {
                    foreach (var property in (JObject)jToken)
                    {
                        var key = property.Key;
                        var valueToken = property.Value;
                        // This key goes through ConverterUtils.ConvertRange, and its result is
                        // wrapped directly in a DynamicValueInfo rather than built by
                        // BuildFromToken.
                        if (key == "格子范围")
                        {
                            var rangeInfo = ConverterUtils.ConvertRange(valueToken);
                            target[key] = new DynamicValueInfo(rangeInfo);
                        }
                        else if (key == "上限" || key == "吸收上限")
                        {
                            var d = new Dictionary<string, object>();
                            var dynamicValueInfo = new DynamicValueInfo();
                            dynamicValueInfo.SetDictionary(d);
                            // If the value under these keys is not an object, this cast throws.
                            // The catch then ends the whole loop, so later keys of the same object
                            // are missing from the result.
                            foreach (var kv in (JObject)valueToken)
                            {
                                var key2 = kv.Key;
                                var value = DynamicValueInfo.BuildFromToken(kv.Value).GetValue();
                                d[key2] = value;
                            }
                            target[key] = dynamicValueInfo;
                        }
                        else
                        {
                            var dynamicValueInfo = DynamicValueInfo.BuildFromToken(valueToken);
                            target[key] = dynamicValueInfo;
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(jToken);
                    Debug.LogException(e);
                }
            }

            return target;
        }

        public override void WriteJson(JsonWriter writer, Dictionary<string, DynamicValueInfo> value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
    
    public class ParamsIntMixArrayConverter : JsonConverter<Dictionary<string, DynamicValueInfo>>
    {
        /// <summary>
        /// Same outer handling as ParamsConverter: an array token gives an empty dictionary, and an
        /// object is walked key by key inside one try. Any exception logs the token and ends the
        /// walk with whatever keys were already stored.
        /// </summary>
        public override Dictionary<string, DynamicValueInfo> ReadJson(JsonReader reader, Type objectType, Dictionary<string, DynamicValueInfo> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var target = new Dictionary<string, DynamicValueInfo>();
            var jToken = JToken.Load(reader);
            if (jToken.Type != JTokenType.Array)
            {
                try
                {
                    foreach (var property in (JObject)jToken)
                    {
                        var key = property.Key;
                        var valueToken = property.Value;
                        DynamicValueInfo dynamicValueInfo = null;
                        // For these keys the value is an array of triples [int, int, int[]]; for
                        // example [[5, 2, [1, 3]]] yields one IntMixArray with first 5, second 2
                        // and third {1, 3}.
                        if (key == "个数BUFF" || key == "特殊BUFF")
                        {
                            var list = new List<IntMixArray>();
                            foreach (var item in valueToken)
                            {
                                // An item that is not an array fails this cast. A triple with
                                // fewer than three elements makes the JArray indexer throw
                                // ArgumentOutOfRangeException. Either case aborts the whole object
                                // through the outer catch.
                                var jsonArray = (JArray)item;
                                var intMixArray = new IntMixArray();
                                intMixArray.first = jsonArray[0].ToObject<int>();
                                intMixArray.second = jsonArray[1].Value<int>();
                                intMixArray.third = jsonArray[2].ToObject<int[]>();
                                list.Add(intMixArray);
                            }

                            dynamicValueInfo = new DynamicValueInfo(list);
                        }
                        else if (key == "修改参数")
                        {
                            var specMixArrayList = new List<SpecIntMixArray>();
                            foreach (var item in valueToken)
                            {
                                var specMixArray = new SpecIntMixArray();
                                var itemId = ((JArray)item)[0];
                                var itemValueToken = ((JArray)item)[1];
                                specMixArray.id = itemId.ToObject<int>();
                                specMixArray.list = new List<IntMixArray>();

                                // The second element of each pair must itself be an array of
                                // triples, read with the same [int, int, int[]] layout as the
                                // branch above.
                                foreach (var guanLianStoreItemAndIdListItem in (JArray)itemValueToken)
                                {
                                    var jsonArray = (JArray)guanLianStoreItemAndIdListItem;
                                    var intMixArray = new IntMixArray();
                                    intMixArray.first = jsonArray[0].ToObject<int>();
                                    intMixArray.second = jsonArray[1].Value<int>();
                                    intMixArray.third = jsonArray[2].ToObject<int[]>();
                                    specMixArray.list.Add(intMixArray);
                                }
                                specMixArrayList.Add(specMixArray);
                            }
                            dynamicValueInfo = new DynamicValueInfo(specMixArrayList);
                        }
                        else if(key == "条件")
                        {
                            // An object value becomes a Dictionary<string, object> of unwrapped
                            // primitives. Any other shape keeps the ordinary BuildFromToken
                            // result.
                            if (valueToken.Type == JTokenType.Object)
                            {
                                var conditionDict = new Dictionary<string, object>();
                                foreach (var propertyValue in (JObject)valueToken)
                                {
                                    var dynamicValueInfoCond = DynamicValueInfo.BuildFromToken(propertyValue.Value);
                                    // The checks run in the order int, bool, float. A value that
                                    // answers true to more than one check is stored by the first
                                    // match, and anything else falls back to GetValue.
                                    if (dynamicValueInfoCond.IsInt())
                                    {
                                        conditionDict[propertyValue.Key] = dynamicValueInfoCond.GetInt();
                                    }
                                    else if (dynamicValueInfoCond.IsBool())
                                    {
                                        conditionDict[propertyValue.Key] = dynamicValueInfoCond.GetBool();
                                    }
                                    else if (dynamicValueInfoCond.IsFloat())
                                    {
                                        conditionDict[propertyValue.Key] = dynamicValueInfoCond.GetFloat();
                                    }
                                    else
                                    {
                                        conditionDict[propertyValue.Key] = dynamicValueInfoCond.GetValue();
                                    }
                                }
                                dynamicValueInfo = new DynamicValueInfo();
                                dynamicValueInfo.SetDictionary(conditionDict);
                            }
                            else
                            {
                                dynamicValueInfo = DynamicValueInfo.BuildFromToken(valueToken);
                            }
                        }
                        else
                        {
                            dynamicValueInfo = DynamicValueInfo.BuildFromToken(valueToken);
                        }

                        // The indexer assignment means a repeated key would overwrite the earlier
                        // entry rather than throw.
                        target[key] = dynamicValueInfo;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(jToken);
                    Debug.LogException(e);
                }
            }

            return target;
        }

        public override void WriteJson(JsonWriter writer, Dictionary<string, DynamicValueInfo> value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }

    public class PassivePreConditionConverter : JsonConverter<PassivePreConditionInfo>
    {
        /// <summary>
        /// Always returns an info object with a non-null list. An object token takes the
        /// recursive-lookup path below, an array is read element by element, and null or a
        /// primitive throws from the JArray cast, which is outside any try.
        /// </summary>
        public override PassivePreConditionInfo ReadJson(JsonReader reader, Type objectType, PassivePreConditionInfo existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var info = new PassivePreConditionInfo();
            info.list = new List<Dictionary<string, DynamicValueInfo>>();
            var jToken = JToken.Load(reader);
            //U3D特殊的多条件取法
            if (jToken.Type == JTokenType.Object)
            {
                // The recursive-descent path finds a "方式" property at any depth. SelectToken
                // throws when a path matches more than one token, so the data may hold at most one
                // such property.
                var fangShiJtoken = jToken.SelectToken("$..方式");
                if (fangShiJtoken != null && fangShiJtoken.Type == JTokenType.String)
                {
                    string fangShi = fangShiJtoken.ToObject<string>();
                    // Only the value "或" fills the list. A missing, non-string or different value
                    // returns an info with an empty list and 方式 left unset.
                    if (fangShi == "或")
                    {
                        info.方式 = fangShi;
                        // Only the keys 1 to 10 are looked up, each by recursive descent. Gaps are
                        // skipped, and keys above 10 are never read; for example entries under "1"
                        // and "3" give a list of two dictionaries in that order.
                        for (int i = 1; i <= 10; i++)
                        {
                            var j = jToken.SelectToken($"$..{i.ToString()}");
                            if (j != null)
                            {
                                var dict = new Dictionary<string, DynamicValueInfo>();
                                // Each numbered entry must be an object. A primitive fails the
                                // cast here, outside any try, so the read fails.
                                foreach (var prop in (JObject)j)
                                {
                                    var key = prop.Key;
                                    var vToken = prop.Value;
                                    dict[key] = DynamicValueInfo.BuildFromToken(vToken);
                                }
                                info.list.Add(dict);
                            }
                        }
                    }
                    
                }
            }
            else
            {
                // In array form, an element that fails to convert is logged with the whole token
                // and skipped, so later elements still load.
                foreach (var element in (JArray)jToken)
                {
                    var dict = new Dictionary<string, DynamicValueInfo>();
                    var jObject = element;
                    try
                    {
                        foreach (var property in (JObject)jObject)
                        {
                            var key = property.Key;
                            var value = property.Value;
                            dict[key] = DynamicValueInfo.BuildFromToken(value);
                        }
                        info.list.Add(dict);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(jToken);
                        Debug.LogException(e);
                    }
                }
            }
            return info;
        }

        public override void WriteJson(JsonWriter writer, PassivePreConditionInfo value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }

    public class RangeInfoConverter : JsonConverter<RangeInfo>
    {
        public override RangeInfo ReadJson(JsonReader reader, Type objectType, RangeInfo existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // An array token, such as an empty [], returns a freshly constructed RangeInfo.
            // Otherwise the new instance and the token are passed to ConverterUtils.ConvertRange,
            // and that same instance is returned.
            var info = new RangeInfo();
            var jToken = JToken.Load(reader);
            if (jToken.Type != JTokenType.Array)
            {
                ConverterUtils.ConvertRange(jToken, info);
            }

            return info;
        }

        public override void WriteJson(JsonWriter writer, RangeInfo value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The new() constraint lets a bare {} come back as a fresh T. Null returns default(T), which
    /// is null for reference types.
    /// </summary>
    public class SafeArrayConverter<T> : JsonConverter<T> where T : new()
    {
        public override T ReadJson(JsonReader reader, Type objectType, T existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            //用来处理直接写{}的情况。
            var jToken = JToken.Load(reader);
            if (jToken.Type == JTokenType.Object)
            {
                return new T();
            }
            else if (jToken.Type == JTokenType.Null)
            {
                return default(T);
            }
            else
            {
                // ToObject<T> is called without the serializer passed in, so converters and
                // settings on the calling serializer don't apply inside this value.
                return jToken.ToObject<T>();
            }
        }

        public override void WriteJson(JsonWriter writer, T value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }

    }
    
    public class IntArrayConverter : JsonConverter<int[]>
    {
        /// <summary>
        /// For example [1, 2] gives {1, 2}, {} gives an empty array, and null stays null. Any other
        /// shape is handed to ToObject, which throws if it can't produce an int array.
        /// </summary>
        public override int[] ReadJson(JsonReader reader, Type objectType, int[] existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            //用来处理直接写{}的情况。
            var jToken = JToken.Load(reader);
            if (jToken.Type == JTokenType.Object)
            {
                return new int[0];
            }
            else if (jToken.Type == JTokenType.Null)
            {
                return null;
            }
            else
            {
                return jToken.ToObject<int[]>();
            }
        }

        public override void WriteJson(JsonWriter writer, int[] value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
    
    public class FloatArrayConverter : JsonConverter<float[]>
    {
        /// <summary>
        /// Same shape rules as IntArrayConverter: {} gives an empty array, null stays null, and
        /// anything else goes through ToObject&lt;float[]&gt;.
        /// </summary>
        public override float[] ReadJson(JsonReader reader, Type objectType, float[] existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            //用来处理直接写{}的情况。
            var jToken = JToken.Load(reader);
            if (jToken.Type == JTokenType.Object)
            {
                return new float[0];
            }
            else if (jToken.Type == JTokenType.Null)
            {
                return null;
            }
            else
            {
                return jToken.ToObject<float[]>();
            }
        }

        public override void WriteJson(JsonWriter writer, float[] value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
    
    public class StringArrayConverter : JsonConverter<string[]>
    {
        /// <summary>
        /// Same shape rules as IntArrayConverter: {} gives an empty array, null stays null, and
        /// anything else goes through ToObject&lt;string[]&gt;.
        /// </summary>
        public override string[] ReadJson(JsonReader reader, Type objectType, string[] existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            //用来处理直接写{}的情况。
            var jToken = JToken.Load(reader);
            if (jToken.Type == JTokenType.Object)
            {
                return new string[0];
            }
            else if (jToken.Type == JTokenType.Null)
            {
                return null;
            }
            else
            {
                return jToken.ToObject<string[]>();
            }
        }

        public override void WriteJson(JsonWriter writer, string[] value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }

    public class Int2DArrayConverter : JsonConverter<int[][]>
    {
        /// <summary>
        /// A bare {} gives an empty jagged array and null stays null. An array containing at least
        /// one object row is rebuilt row by row. Anything else goes to ToObject&lt;int[][]&gt;.
        /// </summary>
        public override int[][] ReadJson(JsonReader reader, Type objectType, int[][] existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var jToken = JToken.Load(reader);
            if (jToken.Type == JTokenType.Object)
            {
                return new int[0][];
            }
            else if (jToken.Type == JTokenType.Null)
            {
                return null;
            }
            else
            {
                // A primitive top-level token skips this scan and goes straight to ToObject, which
                // throws for it.
                if (jToken.Type == JTokenType.Array)
                {
                    var jtoken = (JArray)jToken;
                    var result = false;
                    foreach (var tempJToken in jtoken)
                    {
                        if (tempJToken.Type == JTokenType.Object)
                        {
                            result = true;
                            break;
                        }
                    }
                    // Once any row is an object, every row that isn't an array becomes an empty
                    // row, so row count and positions are kept; for example [[1, 2], {}, [3]]
                    // gives {{1, 2}, {}, {3}}.
                    if (result == true)
                    {
                        var list = new List<int[]>();
                        foreach (var tempJToken in jtoken)
                        {
                            if (tempJToken.Type == JTokenType.Array)
                            {
                                list.Add(tempJToken.ToObject<int[]>());
                            }
                            else
                            {
                                list.Add(new int[0]);
                            }
                        }

                        return list.ToArray();
                    }
                }
                // Without object rows the direct conversion is used, so a null row stays null in
                // the result.
                return jToken.ToObject<int[][]>();
            }
        }

        public override void WriteJson(JsonWriter writer, int[][] value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
    
    public class Condition2DArrayConverter : JsonConverter<List<List<Dictionary<string, DynamicValueInfo>>>>
    {
        /// <summary>
        /// A bare {} gives an empty list and null stays null. Otherwise the token is first read as
        /// Dictionary&lt;string, object&gt;[][], and each inner dictionary is then turned into
        /// DynamicValueInfo values.
        /// </summary>
        public override List<List<Dictionary<string, DynamicValueInfo>>> ReadJson(JsonReader reader, Type objectType, List<List<Dictionary<string, DynamicValueInfo>>> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var jToken = JToken.Load(reader);
            if (jToken.Type == JTokenType.Object)
            {
                return new List<List<Dictionary<string, DynamicValueInfo>>>();
            }
            else if (jToken.Type == JTokenType.Null)
            {
                return null;
            }
            else
            {
                // In this raw read, Json.NET keeps nested objects and arrays as JToken values and
                // gives primitives as CLR values. Integers arrive as long and decimals as double,
                // which is why the long and double branches below exist.
                var rawConditionGroups = jToken.ToObject<Dictionary<string, object>[][]>();
                var result = new List<List<Dictionary<string, DynamicValueInfo>>>();

                foreach (var conditionArrayTemp in rawConditionGroups)
                {
                    // Empty groups are dropped, so [[], [{"a": 1}]] yields a single group, and
                    // result indices can differ from the input's.
                    if(conditionArrayTemp.Length == 0) continue;
                    
                    var andCondition = new List<Dictionary<string, DynamicValueInfo>>();
                    foreach (var conditionDictTemp in conditionArrayTemp)
                    {
                        Dictionary<string, DynamicValueInfo> conditionDictItem = new Dictionary<string, DynamicValueInfo>();
                        foreach (KeyValuePair<string, object> item in conditionDictTemp)
                        {
                            if (item.Value is JToken jtoken)
                            {
                                conditionDictItem[item.Key] = DynamicValueInfo.BuildFromToken(jtoken);
                            }
                            else if (item.Value is int i)
                            {
                                conditionDictItem[item.Key] = new DynamicValueInfo(i);
                            }
                            else if (item.Value is long l)
                            {
                                // Convert.ToInt32 throws OverflowException for a long outside the
                                // int range, which is not caught here; for example 3 becomes
                                // DynamicValueInfo(3).
                                conditionDictItem[item.Key] = new DynamicValueInfo(Convert.ToInt32(l));
                            }
                            else if (item.Value is float f)
                            {
                                conditionDictItem[item.Key] = new DynamicValueInfo(f);
                            }
                            else if (item.Value is double d)
                            {
                                // Doubles are narrowed to float, so 0.5 becomes 0.5f, and values
                                // needing double precision are rounded.
                                conditionDictItem[item.Key] = new DynamicValueInfo((float)d);
                            }
                            else if (item.Value is bool b)
                            {
                                conditionDictItem[item.Key] = new DynamicValueInfo(b);
                            }
                            else if (item.Value is string str)
                            {
                                conditionDictItem[item.Key] = new DynamicValueInfo(str);
                            }
                            else
                            {
                                // A value of any other type is logged, and its key is left out of
                                // the dictionary.
                                PrintUtils.LogErrorFormat("未知类型,key:{0},value:{1},type:{2}", item.Key, item.Value, item.Value.GetType());
                            }
                        }
                        andCondition.Add(conditionDictItem);
                    }
                    result.Add(andCondition);
                }
                return result;
            }
        }

        public override void WriteJson(JsonWriter writer, List<List<Dictionary<string, DynamicValueInfo>>> value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }

    public class ConditionArrayConverter : JsonConverter<Dictionary<string,object>[][]>
    {
        /// <summary>
        /// Returns the raw Dictionary&lt;string, object&gt;[][] form with Json.NET's default
        /// primitive typing, the same form Condition2DArrayConverter reads before converting its
        /// values. {} gives an empty array and null stays null.
        /// </summary>
        public override Dictionary<string,object>[][] ReadJson(JsonReader reader, Type objectType, Dictionary<string,object>[][] existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var jToken = JToken.Load(reader);
            if (jToken.Type == JTokenType.Object)
            {
                return new Dictionary<string,object>[0][];
            }
            else if (jToken.Type == JTokenType.Null)
            {
                return null;
            }
            else
            {
                return jToken.ToObject<Dictionary<string,object>[][]>();
            }
        }

        public override void WriteJson(JsonWriter writer, Dictionary<string,object>[][] value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 针对list List int dynamic int需要的特殊解析器，单独分开。
    /// </summary>
    public class Int2DynamicListConverter : JsonConverter<List<int[]>>
    {
        /// <summary>
        /// A bare {} gives an empty list. Each array item becomes an int[], and any other item,
        /// including null or {}, becomes an empty row, so [[1, 2], null, [3]] gives three rows with
        /// the middle one empty. A null or primitive top-level token fails the JArray cast
        /// uncaught.
        /// </summary>
        public override List<int[]> ReadJson(JsonReader reader, Type objectType, List<int[]> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var result = new List<int[]>();
            var jToken = JToken.Load(reader);
            if (jToken.Type == JTokenType.Object)
            {
                return result;
            }
            foreach (JToken item in (JArray)jToken)
            {   
                if (item.Type == JTokenType.Array)
                {
                    //内部是数字
                    result.Add(item.ToObject<int[]>());
                }
                else
                {
                    //空兼容
                    result.Add(new int[0]);
                }
            }
            return result;
        }

        public override void WriteJson(JsonWriter writer, List<int[]> value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }

    public class SafeIntIntDictionaryConverter : JsonConverter<Dictionary<int, int>>
    {
        public override Dictionary<int, int> ReadJson(JsonReader reader, Type objectType, Dictionary<int, int> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var target = new Dictionary<int, int>();
            var jToken = JToken.Load(reader);
            // An empty array gives an empty dictionary. In a non-empty array, positions become
            // 1-based keys and null entries are skipped without shifting the later keys; for
            // example [5, null, 7] gives {1: 5, 3: 7}.
            if (jToken.Type == JTokenType.Array)
            {
                var jArray = (JArray)jToken;
                if (jArray.Count > 0)
                {
                    //兼容语言里的字典会出现的写法
                    // "GUID": [
                    //     "A",
                    //     "B",
                    //     "C",
                    //     "D",
                    //     "E",
                    //     "F"
                    //     ],
                    for (var index = 0; index < jArray.Count; index++)
                    {
                        var v = jArray[index];
                        if (v.Type != JTokenType.Null)
                        {
                            // ToObject<int> throws on an entry it can't convert, and this array
                            // branch has no try, so the whole read fails.
                            target[(index+1)] = v.ToObject<int>();
                        }
                    }
                }
            }
            else
            {
                try
                {
                    foreach (var property in (JObject)jToken)
                    {
                        // Object keys must be integer text. A key like "x" makes int.Parse throw
                        // FormatException, which is caught and logged, and only the entries read
                        // before it are returned.
                        var key = int.Parse(property.Key);
                        var value = property.Value;
                        target[key] = value.ToObject<int>();
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(jToken);
                    Debug.LogException(e);
                }
            }
            return target;
        }

        public override void WriteJson(JsonWriter writer, Dictionary<int, int> value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
    
    public class SafeIntValueDictionaryConverter : JsonConverter<Dictionary<string, int>>
    {
        /// <summary>
        /// An array token, such as an empty [], gives an empty dictionary. Otherwise each
        /// property's value is converted to int under its original key. Null, a primitive or an
        /// unconvertible value is caught and logged, and the entries stored before the failure are
        /// returned.
        /// </summary>
        public override Dictionary<string, int> ReadJson(JsonReader reader, Type objectType, Dictionary<string, int> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var target = new Dictionary<string, int>();
            var jToken = JToken.Load(reader);
            if (jToken.Type != JTokenType.Array)
            {
                try
                {
                    foreach (var property in (JObject)jToken)
                    {
                        var key = property.Key;
                        var value = property.Value;
                        target[key] = value.ToObject<int>();
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(jToken);
                    Debug.LogException(e);
                }
            }
            return target;
        }

        public override void WriteJson(JsonWriter writer, Dictionary<string, int> value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }

}
