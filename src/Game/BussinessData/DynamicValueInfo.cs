/*
 * Holds one configuration value whose shape is only known at runtime (int, float, bool, string,
 * VInt3, RangeInfo, IntMixArray variants, dictionaries, or lists nested up to three levels) behind
 * a DynamicValueType tag. BuildFromToken looks at a Json.NET token and picks the tag and payload.
 * Int, float and bool payloads go into valueTypeData; every other payload is stored as an object
 * in value. Callers test the tag with the Is* methods and read the payload with the typed Get*
 * methods, which cast value back, so the tag and the payload must stay matched. Clone copies the
 * payload according to the tag, while Equals and ToString also branch on it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Game.Bussiness;
using Game.Logic;
using UnityEngine;

namespace Game.BussinessData
{
    //控表里配置的动态数值都通过这个类来访问
    public class DynamicValueInfo : ICloneable
    {
        /// <summary>
        /// Decides which payload field is live and which getter cast succeeds. Every constructor
        /// and Set* method writes it together with the payload, except SetValue and
        /// SetArrayIntValue, which keep the current tag.
        /// </summary>
        public DynamicValueType type;
        /// <summary>
        /// Holds every payload that is not an int, float or bool as a plain object. The typed
        /// getters cast it back to whatever shape the caller asks for, so a mismatch only shows up
        /// at read time.
        /// </summary>
        private object value;
        /// <summary>
        /// Holds the int, float and bool payloads, so those never pass through value. Only the
        /// member that matches the tag is written; the other members keep whatever they held
        /// before.
        /// </summary>
        public ValueTypeData valueTypeData;

        #region 构造函数
        /// <summary>
        /// Leaves the tag at its default and both payload fields unset. Clone, BuildFromToken and
        /// TestClone call it and then set type and value themselves.
        /// </summary>
        public DynamicValueInfo() { }

        public DynamicValueInfo(int v)
        {
            type = DynamicValueType.Int;
            valueTypeData.intValue = v;
        }

        public DynamicValueInfo(bool v)
        {
            type = DynamicValueType.Boolean;
            valueTypeData.boolValue = v;
        }

        /// <summary>
        /// Strings go into value, not valueTypeData, even though they are a simple type.
        /// </summary>
        public DynamicValueInfo(string v)
        {
            type = DynamicValueType.String;
            value = v;
        }

        public DynamicValueInfo(float v)
        {
            type = DynamicValueType.Float;
            valueTypeData.floatValue = v;
        }

        public DynamicValueInfo(List<int> v)
        {
            type = DynamicValueType.ArrayInt;
            value = v;
        }

        public DynamicValueInfo(Dictionary<int, int> v)
        {
            type = DynamicValueType.Dictionary;
            value = v;
        }

        /// <summary>
        /// Uses the same Dictionary tag as the int-int and string-object shapes. Clone therefore
        /// tells the three apart by the runtime type of value.
        /// </summary>
        public DynamicValueInfo(Dictionary<int, long> v)
        {
            type = DynamicValueType.Dictionary;
            value = v;
        }

        /// <summary>
        /// BuildFromToken also produces this tag for a nested JSON array whose first inner list
        /// holds only integers.
        /// </summary>
        public DynamicValueInfo(List<List<int>> v)
        {
            type = DynamicValueType.ArrayArrayInt;
            value = v;
        }

        public DynamicValueInfo(IntMixArray v)
        {
            type = DynamicValueType.IntMixArray;
            value = v;
        }

        public DynamicValueInfo(List<IntMixArray> v)
        {
            type = DynamicValueType.ListIntMixArray;
            value = v;
        }

        public DynamicValueInfo(SpecIntMixArray v)
        {
            type = DynamicValueType.SpecIntMixArray;
            value = v;
        }

        public DynamicValueInfo(List<SpecIntMixArray> v)
        {
            type = DynamicValueType.ListSpecIntMixArray;
            value = v;
        }

        /// <summary>
        /// Stores the RangeInfo by reference. Clone makes its own copy through RangeInfo.Clone.
        /// </summary>
        public DynamicValueInfo(RangeInfo v)
        {
            type = DynamicValueType.Range;
            value = v;
        }
        #endregion

        #region 类型判断函数
        public bool IsInt()
        {
            return type == DynamicValueType.Int;
        }

        public bool IsFloat()
        {
            return type == DynamicValueType.Float;
        }

        public bool IsString()
        {
            return type == DynamicValueType.String;
        }

        public bool IsBool()
        {
            return type == DynamicValueType.Boolean;
        }

        /// <summary>
        /// Returns true for all three dictionary shapes (string-object, int-int and int-long),
        /// because each constructor and SetDictionary overload uses this one tag.
        /// </summary>
        public bool IsDictionary()
        {
            return type == DynamicValueType.Dictionary;
        }

        /// <summary>
        /// Compares the tag's underlying enum number with 7, so which tags count as arrays depends
        /// on the order in which DynamicValueType declares them. Reordering or inserting tags
        /// changes the result.
        /// </summary>
        public bool IsArray()
        {
            return (int)type >= 7;
        }

        public bool IsArrayInt()
        {
            return type == DynamicValueType.ArrayInt;
        }

        public bool IsArrayArrayInt()
        {
            return type == DynamicValueType.ArrayArrayInt;
        }

        public bool IsIntMixArray()
        {
            return type == DynamicValueType.IntMixArray;
        }

        public bool IsListIntMixArray()
        {
            return type == DynamicValueType.ListIntMixArray;
        }

        public bool IsListListDictionary()
        {
            return type == DynamicValueType.ListListDictionary;
        }

        public bool IsMixListListDictionary()
        {
            return type == DynamicValueType.MixListListDictionary;
        }

        public bool IsRange()
        {
            return type == DynamicValueType.Range;
        }
        #endregion

        #region 取值函数

        /// <summary>
        /// Boxes the int, float or bool member when the tag names one. For every other tag it
        /// returns the object in value unchanged, which is null on a fresh instance.
        /// </summary>
        public object GetValue()
        {
            if (IsInt()) return valueTypeData.intValue;
            if (IsFloat()) return valueTypeData.floatValue;
            if (IsBool()) return valueTypeData.boolValue;
            return value;
        }

        /// <summary>
        /// In debug builds, a failed cast is logged with the exception message, the tag and the
        /// stored value. Control then falls through to the same cast outside the try, so the
        /// InvalidCastException still reaches the caller. Other builds run only that second cast.
        /// The typed getters below that read value follow the same pattern.
        /// </summary>
        public VInt3 GetVInt3()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (VInt3)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetVInt3失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);

                }
            }
            return (VInt3)value;
        }

        /// <summary>
        /// Reads intValue without checking the tag, so the result only means something when type is
        /// Int; IsInt is the check for that.
        /// </summary>
        public int GetInt()
        {
            return valueTypeData.intValue;
        }

        /// <summary>
        /// Like GetInt, reads floatValue with no tag check.
        /// </summary>
        public float GetFloat()
        {
            return valueTypeData.floatValue;
        }

        /// <summary>
        /// A null payload comes back as null with no error, because casting a null reference to
        /// string succeeds.
        /// </summary>
        public string GetString()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (string)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetString失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);

                }
            }
            return (string)value;
        }

        /// <summary>
        /// Like GetInt, reads boolValue with no tag check.
        /// </summary>
        public bool GetBool()
        {
            return valueTypeData.boolValue;
        }

        /// <summary>
        /// Clone calls this for the Range tag and then copies the result through RangeInfo.Clone.
        /// </summary>
        public RangeInfo GetRangeInfo()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (RangeInfo)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetBool失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);

                }
            }
            return (RangeInfo)value;
        }

        /// <summary>
        /// Returns the stored list itself, so changes made through the result alter this instance.
        /// Clone copies the list through CloneUtils.Copytab instead.
        /// </summary>
        public List<int> GetArrayInt()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (List<int>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetArrayInt失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);

                }
            }
            return (List<int>)value;
        }

        /// <summary>
        /// No constructor takes a List&lt;float&gt;. This shape is stored by BuildFromToken when
        /// the first element of a flat array is a JSON float, and by Clone.
        /// </summary>
        public List<float> GetArrayFloat()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (List<float>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetArrayFloat失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (List<float>)value;
        }

        /// <summary>
        /// BuildFromToken stores this shape when the first element of a flat array is a JSON
        /// string.
        /// </summary>
        public List<string> GetArrayString()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (List<string>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetArrayString失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (List<string>)value;
        }

        /// <summary>
        /// Only the string-keyed dictionary passes this cast. An instance built from
        /// Dictionary&lt;int, int&gt; or Dictionary&lt;int, long&gt; carries the same tag but needs
        /// GetIntDictionary or GetIntLongDictionary.
        /// </summary>
        public Dictionary<string, object> GetDictionary()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (Dictionary<string, object>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetDictionary失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (Dictionary<string, object>)value;
        }

        /// <summary>
        /// Succeeds for instances built by the Dictionary&lt;int, int&gt; constructor or
        /// SetDictionary overload, even though IsDictionary cannot tell them apart from the other
        /// dictionary shapes.
        /// </summary>
        public Dictionary<int, int> GetIntDictionary()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (Dictionary<int, int>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetDictionary失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (Dictionary<int, int>)value;
        }

        /// <summary>
        /// The int-long counterpart of GetIntDictionary. The shape is set by the Dictionary&lt;int,
        /// long&gt; constructor or SetDictionary overload.
        /// </summary>
        public Dictionary<int, long> GetIntLongDictionary()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (Dictionary<int, long>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetDictionary失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (Dictionary<int, long>)value;
        }

        /// <summary>
        /// Returns the stored instance. Clone instead hands the copy a separate object made by
        /// IntMixArray.Clone.
        /// </summary>
        public IntMixArray GetIntMixArray()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (IntMixArray)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetIntMixArray失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (IntMixArray)value;
        }

        /// <summary>
        /// Returns the stored list. Clone rebuilds it element by element with IntMixArray.Clone.
        /// </summary>
        public List<IntMixArray> GetListIntMixArray()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (List<IntMixArray>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetListIntMixArray失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (List<IntMixArray>)value;
        }

        public SpecIntMixArray GetSpecIntMixArray()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (SpecIntMixArray)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetListIntMixArray失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (SpecIntMixArray)value;
        }

        public List<SpecIntMixArray> GetListSpecIntMixArray()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (List<SpecIntMixArray>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetListIntMixArray失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (List<SpecIntMixArray>)value;
        }

        /// <summary>
        /// BuildFromToken stores this shape under the ArrayDictionary tag when an array's first
        /// element is a JSON object. ToListWeight reads the same shape.
        /// </summary>
        public List<Dictionary<string, object>> GetListDictionary()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (List<Dictionary<string, object>>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetListDictionary失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (List<Dictionary<string, object>>)value;
        }

        /// <summary>
        /// Each dictionary must hold the keys "id" and "weight", and each value must convert to
        /// int. A missing key throws. An empty list gives an empty result.
        /// </summary>
        public List<WeightElement> ToListWeight()
        {
            //有id和weight两个key
            List<WeightElement> result = new List<WeightElement>();
            // This cast has no debug logging, so a payload of another shape throws
            // InvalidCastException, and a null payload makes the foreach throw
            // NullReferenceException.
            List<Dictionary<string, object>> listDic = (List<Dictionary<string, object>>)value;
            foreach (var item in listDic)
            {
                WeightElement weight = new WeightElement();
                // Convert.ToInt32 accepts any IConvertible value, such as a boxed long or double.
                // A double is rounded to the nearest even integer, so 2.5 gives 2 and 3.5 gives 4,
                // and a value outside the int range throws OverflowException.
                weight.id = Convert.ToInt32(item["id"]);
                weight.weight = Convert.ToInt32(item["weight"]);
                result.Add(weight);
            }
            return result;
        }

        /// <summary>
        /// BuildFromToken stores this shape for a two-level array whose first inner list contains a
        /// float before any string.
        /// </summary>
        public List<List<float>> GetArrayArrayFloat()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (List<List<float>>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetArrayArrayfloat失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (List<List<float>>)value;
        }

        public List<List<string>> GetArrayArrayString()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (List<List<string>>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetArrayArrayInt失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (List<List<string>>)value;
        }

        /// <summary>
        /// Returns the stored nested lists themselves. ToArrayArrayInt copies them into arrays
        /// instead.
        /// </summary>
        public List<List<int>> GetArrayArrayInt()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (List<List<int>>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetArrayArrayInt失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (List<List<int>>)value;
        }

        public int[][] ToArrayArrayInt()
        {
            // Reads value with no tag check. Each row becomes its own int[], so later edits to the
            // arrays do not reach the lists. For example, [[1,2],[3]] gives an int[2][] whose rows
            // have lengths 2 and 1, and an empty outer list gives a zero-length array.
            List<List<int>> list = (List<List<int>>)value;
            int[][] arr = new int[list.Count][];
            for (int i = 0; i < list.Count; i++)
            {
                arr[i] = list[i].ToArray();
            }
            return arr;
        }

        /// <summary>
        /// BuildFromToken stores this shape for three levels of arrays when the first innermost
        /// list holds neither strings nor floats.
        /// </summary>
        public List<List<List<int>>> GetArrayArrayArrayInt()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (List<List<List<int>>>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetArrayArrayArrayInt失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (List<List<List<int>>>)value;
        }

        public List<List<List<float>>> GetArrayArrayArrayFloat()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (List<List<List<float>>>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetArrayArrayArrayFloat失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (List<List<List<float>>>)value;
        }

        public List<List<List<string>>> GetArrayArrayArrayString()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (List<List<List<string>>>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetArrayArrayArrayFloat失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (List<List<List<string>>>)value;
        }

        /// <summary>
        /// The setter SetArrayVInt3 takes an object, so this cast is the first point where the list
        /// type is checked.
        /// </summary>
        public List<VInt3> GetArrayVInt3()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (List<VInt3>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetArrayVInt3失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (List<VInt3>)value;
        }

        /// <summary>
        /// SetArrayAction also takes an object, so a wrong shape first fails here.
        /// </summary>
        public List<Action> GetArrayAction()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (List<Action>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetArrayAction失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (List<Action>)value;
        }

        /// <summary>
        /// SetListListDictionary accepts any object, so a wrong shape first fails here. Each leaf
        /// of the structure is itself a DynamicValueInfo.
        /// </summary>
        public List<List<Dictionary<string, DynamicValueInfo>>> GetListListDictionary()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (List<List<Dictionary<string, DynamicValueInfo>>>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetListListDictionary失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (List<List<Dictionary<string, DynamicValueInfo>>>)value;
        }

        /// <summary>
        /// Performs the same cast as GetDictionary, but the payload carries the
        /// MixListListDictionary tag set by SetMixListListDictionary.
        /// </summary>
        public Dictionary<string, object> GetMixListListDictionary()
        {
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    return (Dictionary<string, object>)value;
                }
                catch (Exception e)
                {
                    PrintUtils.LogErrorFormat("GetMixListListDictionary失败[message:{0}][实际类型:{1}][实际值:{2}]", e.Message, type.ToString(), value);
                    Debug.LogException(e);
                }
            }
            return (Dictionary<string, object>)value;
        }
        #endregion

        #region 设置值函数
        /// <summary>
        /// Writes the payload and then the tag. Whatever value held before stays in place, but
        /// GetValue and ToString ignore it while the tag is Int.
        /// </summary>
        public void SetInt(int v)
        {
            this.valueTypeData.intValue = v;
            this.type = DynamicValueType.Int;
        }

        public void SetFloat(float v)
        {
            this.valueTypeData.floatValue = v;
            this.type = DynamicValueType.Float;
        }

        /// <summary>
        /// valueTypeData keeps its old members. From here on, only the String tag decides that
        /// value is the payload that gets read.
        /// </summary>
        public void SetString(string v)
        {
            this.value = v;
            this.type = DynamicValueType.String;
        }

        public void SetBool(bool v)
        {
            this.valueTypeData.boolValue = v;
            this.type = DynamicValueType.Boolean;
        }

        public void SetArrayArrayInt(List<List<int>> list)
        {
            this.value = list;
            this.type = DynamicValueType.ArrayArrayInt;
        }

        public void SetArrayInt(List<int> list)
        {
            this.value = list;
            this.type = DynamicValueType.ArrayInt;
        }

        /// <summary>
        /// Requires the ArrayInt tag, which AssertExUtils checks. An index inside the list
        /// overwrites that slot, and a larger index pads with zeros and then appends. For example,
        /// [7] with index 3 and v 9: Count 1 is not greater than 3, so the loop adds 0 at positions
        /// 1 and 2, then 9 lands at position 3, giving [7,0,0,9]. An index equal to Count simply
        /// appends.
        /// </summary>
        public void SetArrayIntValue(int index, int v)
        {
            AssertExUtils.IsTrue(this.type == DynamicValueType.ArrayInt, "并不是List<int>类型");
            List<int> list = (List<int>)this.value;
            // A negative index also passes this test, and the list indexer then throws
            // ArgumentOutOfRangeException.
            if (list.Count > index)
            {
                list[index] = v;
            }
            else
            {
                for (int i = list.Count; i < index; i++)
                {
                    list.Add(0);
                }
                list.Add(v);
            }
        }

        /// <summary>
        /// All three overloads share the Dictionary tag. The overload chosen at compile time only
        /// decides which runtime dictionary type value holds.
        /// </summary>
        public void SetDictionary(Dictionary<string, object> v)
        {
            this.value = v;
            this.type = DynamicValueType.Dictionary;
        }

        public void SetDictionary(Dictionary<int, int> v)
        {
            this.value = v;
            this.type = DynamicValueType.Dictionary;
        }

        public void SetDictionary(Dictionary<int, long> v)
        {
            this.value = v;
            this.type = DynamicValueType.Dictionary;
        }

        /// <summary>
        /// Takes an object, so nothing checks that v is a List&lt;VInt3&gt; until GetArrayVInt3
        /// casts it.
        /// </summary>
        public void SetArrayVInt3(object v)
        {
            this.value = v;
            this.type = DynamicValueType.ArrayVInt3;
        }

        public void SetArrayAction(object v)
        {
            this.value = v;
            this.type = DynamicValueType.ArrayAction;
        }

        /// <summary>
        /// Takes an object. GetListDictionary and ToListWeight later expect a
        /// List&lt;Dictionary&lt;string, object&gt;&gt; here.
        /// </summary>
        public void SetArrayDictionary(object v)
        {
            this.value = v;
            this.type = DynamicValueType.ArrayDictionary;
        }

        /// <summary>
        /// Takes an object. GetListListDictionary later expects nested lists of DynamicValueInfo
        /// dictionaries.
        /// </summary>
        public void SetListListDictionary(object v)
        {
            this.value = v;
            this.type = DynamicValueType.ListListDictionary;
        }

        public void SetMixListListDictionary(Dictionary<string, object> v)
        {
            this.value = v;
            this.type = DynamicValueType.MixListListDictionary;
        }

        /// <summary>
        /// Keeps the current tag and converts v to fit it. For Int, Float and Boolean, the payload
        /// goes through Convert, so setting "12" on an Int gives 12 and setting 2.5 gives 2 by
        /// round-to-even. For every other tag, v is stored as it is, without checking its shape
        /// against the tag.
        /// </summary>
        public void SetValue(object v)
        {
            if (IsInt())
            {
                SetInt(Convert.ToInt32(v));
            }
            else if (IsFloat())
            {
                SetFloat(Convert.ToSingle(v));
            }
            else if (IsBool())
            {
                SetBool(Convert.ToBoolean(v));
            }
            else
            {
                value = v;
            }
        }
        #endregion

        /// <summary>
        /// Builds a new instance with the same tag and a copy of the payload, chosen by tag. Ints,
        /// floats, bools and strings go through the constructors. Range, IntMixArray and
        /// string-keyed dictionaries use their own clone helpers, and list shapes go through
        /// CloneUtils.Copytab. Tags without a branch here, such as SpecIntMixArray,
        /// ListSpecIntMixArray, ArrayVInt3, ArrayAction or ListListDictionary, log an error and
        /// return null.
        /// </summary>
        public object Clone()
        {
            DynamicValueInfo newDynamicValueInfo = null;

            if (type == DynamicValueType.Int)
            {
                newDynamicValueInfo = new DynamicValueInfo(GetInt());
            }
            else if (type == DynamicValueType.Float)
            {
                newDynamicValueInfo = new DynamicValueInfo(GetFloat());
            }
            else if (type == DynamicValueType.String)
            {
                // Strings are immutable, so the copy can share the same string object.
                newDynamicValueInfo = new DynamicValueInfo(GetString());
            }
            else if (type == DynamicValueType.Boolean)
            {
                newDynamicValueInfo = new DynamicValueInfo(GetBool());
            }
            else if (type == DynamicValueType.VInt3)
            {
                // No constructor takes a VInt3, so the tag and value are set directly on an empty
                // instance.
                newDynamicValueInfo = new DynamicValueInfo();
                newDynamicValueInfo.type = DynamicValueType.VInt3;
                newDynamicValueInfo.value = GetVInt3();
            }
            else if (type == DynamicValueType.Range)
            {
                RangeInfo old = GetRangeInfo();
                RangeInfo rangeInfo = (RangeInfo)old.Clone();
                newDynamicValueInfo = new DynamicValueInfo(rangeInfo);
            }
            else if (type == DynamicValueType.Dictionary)
            {
                newDynamicValueInfo = new DynamicValueInfo();
                newDynamicValueInfo.type = DynamicValueType.Dictionary;
                // The Dictionary tag covers three shapes, so the runtime type of value picks how
                // to copy. Int-keyed maps use the Dictionary copy constructor, and their int and
                // long values need no deeper copy. Anything else is treated as string-keyed, and
                // each value is cloned through CloneDictionary.
                if (value is Dictionary<int, int>)
                {
                    newDynamicValueInfo.value = new Dictionary<int, int>(GetIntDictionary());
                }
                else if (value is Dictionary<int, long>)
                {
                    newDynamicValueInfo.value = new Dictionary<int, long>(GetIntLongDictionary());
                }
                else
                {
                    Dictionary<string, object> oldValue = GetDictionary();
                    Dictionary<string, object> newValue = CloneDictionary(oldValue);
                    newDynamicValueInfo.value = newValue;
                }
            }
            else if (type == DynamicValueType.ArrayInt)
            {
                // ArrayInt is the only list tag with a matching constructor here. The other list
                // tags set type and value directly.
                newDynamicValueInfo = new DynamicValueInfo(CloneUtils.Copytab(GetArrayInt()));
            }
            else if (type == DynamicValueType.ArrayFloat)
            {
                newDynamicValueInfo = new DynamicValueInfo();
                newDynamicValueInfo.type = DynamicValueType.ArrayFloat;
                newDynamicValueInfo.value = CloneUtils.Copytab(GetArrayFloat());
            }
            else if (type == DynamicValueType.ArrayString)
            {
                newDynamicValueInfo = new DynamicValueInfo();
                newDynamicValueInfo.type = DynamicValueType.ArrayString;
                newDynamicValueInfo.value = CloneUtils.Copytab(GetArrayString());
            }
            else if (type == DynamicValueType.ArrayDictionary)
            {
                newDynamicValueInfo = new DynamicValueInfo();
                newDynamicValueInfo.type = DynamicValueType.ArrayDictionary;
                // Each dictionary in the list is cloned separately, so two entries that point to
                // the same dictionary become two separate copies, as TestClone's listDic
                // exercises.
                List<Dictionary<string, object>> oldValue = GetListDictionary();
                List<Dictionary<string, object>> newValue = new List<Dictionary<string, object>>();
                foreach (Dictionary<string, object> d in oldValue)
                {
                    newValue.Add(CloneDictionary(d));
                }
                newDynamicValueInfo.value = newValue;
            }
            else if (type == DynamicValueType.ArrayArrayInt)
            {
                newDynamicValueInfo = new DynamicValueInfo();
                newDynamicValueInfo.type = DynamicValueType.ArrayArrayInt;
                newDynamicValueInfo.value = CloneUtils.Copytab(GetArrayArrayInt());
            }
            else if (type == DynamicValueType.ArrayArrayFloat)
            {
                newDynamicValueInfo = new DynamicValueInfo();
                newDynamicValueInfo.type = DynamicValueType.ArrayArrayFloat;
                newDynamicValueInfo.value = CloneUtils.Copytab(GetArrayArrayFloat());
            }
            else if (type == DynamicValueType.ArrayArrayString)
            {
                newDynamicValueInfo = new DynamicValueInfo();
                newDynamicValueInfo.type = DynamicValueType.ArrayArrayString;
                newDynamicValueInfo.value = CloneUtils.Copytab(GetArrayArrayString());
            }
            else if (type == DynamicValueType.ArrayArrayArrayFloat)
            {
                newDynamicValueInfo = new DynamicValueInfo();
                newDynamicValueInfo.type = DynamicValueType.ArrayArrayArrayFloat;
                newDynamicValueInfo.value = CloneUtils.Copytab(GetArrayArrayArrayFloat());
            }
            else if (type == DynamicValueType.ArrayArrayArrayInt)
            {
                newDynamicValueInfo = new DynamicValueInfo();
                newDynamicValueInfo.type = DynamicValueType.ArrayArrayArrayInt;
                newDynamicValueInfo.value = CloneUtils.Copytab(GetArrayArrayArrayInt());
            }
            else if (type == DynamicValueType.ArrayArrayArrayString)
            {
                newDynamicValueInfo = new DynamicValueInfo();
                newDynamicValueInfo.type = DynamicValueType.ArrayArrayArrayString;
                newDynamicValueInfo.value = CloneUtils.Copytab(GetArrayArrayArrayString());

            }
            else if (type == DynamicValueType.IntMixArray)
            {
                newDynamicValueInfo = new DynamicValueInfo();
                newDynamicValueInfo.type = DynamicValueType.IntMixArray;
                newDynamicValueInfo.value = (IntMixArray)GetIntMixArray().Clone();
            }
            else if (type == DynamicValueType.ListIntMixArray)
            {
                newDynamicValueInfo = new DynamicValueInfo();
                newDynamicValueInfo.type = DynamicValueType.ListIntMixArray;
                // Each element gets its own IntMixArray.Clone, so the copy shares no elements with
                // the source list.
                List<IntMixArray> oldValue = GetListIntMixArray();
                List<IntMixArray> newValue = new List<IntMixArray>();
                foreach (IntMixArray d in oldValue)
                {
                    newValue.Add((IntMixArray)d.Clone());
                }
                newDynamicValueInfo.value = newValue;
            }
            else if (type == DynamicValueType.MixListListDictionary)
            {
                //原本的MixListListDictionary包含多种key，而其实真正有用的数据只有部分，目前只保留这一部分
                Dictionary<string, object> old = GetMixListListDictionary();
                // Only the two keys copied below are kept, and any other keys in the source are
                // dropped. The kept values are the same objects as in the source, not copies, so
                // changes to them show up in both instances.
                newDynamicValueInfo = new DynamicValueInfo();
                newDynamicValueInfo.type = DynamicValueType.MixListListDictionary;
                Dictionary<string, object> newMixListListDictionary = new Dictionary<string, object>();
                object tList;
                if (old.TryGetValue("数值千分比条件", out tList))
                {
                    newMixListListDictionary["数值千分比条件"] = tList;
                }
                object tKillPower;
                if (old.TryGetValue("数值千分比", out tKillPower))
                {
                    newMixListListDictionary["数值千分比"] = tKillPower;
                }
                newDynamicValueInfo.value = newMixListListDictionary;

            }
            else
            {
                // newDynamicValueInfo is still null at this point, so the caller receives null
                // after the error is logged.
                PrintUtils.LogErrorFormat("Clone DynamicValueInfo时遇到未知的类型[{0}]", type);
            }

            return newDynamicValueInfo;
        }

        /// <summary>
        /// Fills a fresh dictionary with the same keys, passing each value through
        /// ObjectCloneUtils.CloneEach. The keys are strings and need no copying.
        /// </summary>
        private Dictionary<string, object> CloneDictionary(Dictionary<string, object> source)
        {
            Dictionary<string, object> target = new Dictionary<string, object>();
            foreach (var item in source)
            {
                var type = item.Value.GetType();
                target[item.Key] = ObjectCloneUtils.CloneEach(item.Value);
            }
            return target;
        }

        /// <summary>
        /// Converts the token straight to a three-level float list, with no shape detection. If the
        /// conversion throws, the exception is logged and the returned instance keeps the default
        /// tag and a null value.
        /// </summary>
        public static DynamicValueInfo BuildArrayArrayArrayFloatFromToken(Newtonsoft.Json.Linq.JToken token)
        {
            DynamicValueInfo result = new DynamicValueInfo();
            try
            {
                result.value = token.ToObject<List<List<List<float>>>>();
                result.type = DynamicValueType.ArrayArrayArrayFloat;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

            return result;
        }

        /// <summary>
        /// Maps a Json.NET token to a tag and payload by the token's type, checking in order
        /// integer, float, string, boolean, object and array, and returning on the first match.
        /// Three cases leave the instance with its default tag and no payload: a token of any other
        /// type, an array whose first element matches none of the array branches, or a conversion
        /// that throws (the exception is logged).
        /// </summary>
        public static DynamicValueInfo BuildFromToken(Newtonsoft.Json.Linq.JToken token)
        {
            DynamicValueInfo result = new DynamicValueInfo();
            //假装DynamicValueInfo是用来做数据存储的，而不是每次用的时候都转换成实际类型，代码会简单很多
            try
            {
                if (token.Type == Newtonsoft.Json.Linq.JTokenType.Integer)
                {
                    result.SetInt(token.ToObject<int>());
                    return result;
                }

                if (token.Type == Newtonsoft.Json.Linq.JTokenType.Float)
                {
                    // ToObject<float> narrows the JSON number to single precision, so a value such
                    // as 0.1 is stored as the nearest float.
                    result.SetFloat(token.ToObject<float>());
                    return result;
                }

                if (token.Type == Newtonsoft.Json.Linq.JTokenType.String)
                {
                    result.value = token.ToObject<string>();
                    result.type = DynamicValueType.String;
                    return result;
                }

                if (token.Type == Newtonsoft.Json.Linq.JTokenType.Boolean)
                {
                    result.SetBool(token.ToObject<bool>());
                    return result;
                }

                if (token.Type == Newtonsoft.Json.Linq.JTokenType.Object)
                {
                    Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)token;
                    // An object counts as a VInt3 when it has x, y and z properties, whatever else
                    // it holds. For example, {"x":1,"y":2,"z":3,"w":4} becomes a VInt3 with x 1, y
                    // 2 and z 3, and w is ignored.
                    bool isVInt3 = jObject.Property("x") != null && jObject.Property("y") != null && jObject.Property("z") != null;
                    if (isVInt3)
                    {
                        VInt3 vInt3 = VInt3.Pop();
                        vInt3.x = jObject.Value<int>("x");
                        vInt3.y = jObject.Value<int>("y");
                        vInt3.z = jObject.Value<int>("z");
                        result.value = vInt3;
                        result.type = DynamicValueType.VInt3;
                    }
                    else
                    {
                        // Any other object becomes a string-keyed dictionary of plain objects,
                        // which GetDictionary reads back.
                        result.value = token.ToObject<Dictionary<string, object>>();
                        result.type = DynamicValueType.Dictionary;
                    }
                    return result;
                }

                if (token.Type == Newtonsoft.Json.Linq.JTokenType.Array)
                {
                    Newtonsoft.Json.Linq.JArray arrayValue = (Newtonsoft.Json.Linq.JArray)token;
                    // Only the first element decides the shape, together with the first inner list
                    // for nested arrays. Later elements must convert to that shape, or ToObject
                    // throws and the exception is logged.
                    if (arrayValue.Count > 0)
                    {
                        if (arrayValue[0].Type == Newtonsoft.Json.Linq.JTokenType.Array)
                        {
                            // The array is treated as three levels deep when the first element of
                            // the first element is itself an array.
                            if (token[0][0].Type == Newtonsoft.Json.Linq.JTokenType.Array)
                            {
                                bool isString = false;
                                bool isFloat = false;
                                // Scans the first innermost list and stops at the first string or
                                // float, so whichever comes first wins, and integers before either
                                // are skipped. For example, [[[1, 2.5], [3]]] sees 1 (integer,
                                // keep going) and then 2.5 (float), giving ArrayArrayArrayFloat,
                                // while [[[1, 2]]] finds neither and gives ArrayArrayArrayInt.
                                foreach (var item in token[0][0])
                                {
                                    if (item.Type == Newtonsoft.Json.Linq.JTokenType.String)
                                    {
                                        isString = true;
                                        break;
                                    }

                                    if (item.Type == Newtonsoft.Json.Linq.JTokenType.Float)
                                    {
                                        isFloat = true;
                                        break;
                                    }
                                }

                                if (isString)
                                {
                                    result.value = token.ToObject<List<List<List<string>>>>();
                                    result.type = DynamicValueType.ArrayArrayArrayString;
                                }
                                else if (isFloat)
                                {
                                    result.value = token.ToObject<List<List<List<float>>>>();
                                    result.type = DynamicValueType.ArrayArrayArrayFloat;
                                }
                                else
                                {
                                    result.value = token.ToObject<List<List<List<int>>>>();
                                    result.type = DynamicValueType.ArrayArrayArrayInt;
                                }
                            }
                            else
                            {
                                bool isString = false;
                                bool isFloat = false;
                                // Runs the same scan one level up, over the first inner list. For
                                // example, [[1, 2.5], [3]] becomes ArrayArrayFloat, and [["a"],
                                // ["b"]] becomes ArrayArrayString.
                                foreach (var item in token[0])
                                {
                                    if (item.Type == Newtonsoft.Json.Linq.JTokenType.String)
                                    {
                                        isString = true;
                                        break;
                                    }

                                    if (item.Type == Newtonsoft.Json.Linq.JTokenType.Float)
                                    {
                                        isFloat = true;
                                        break;
                                    }
                                }

                                if (isString)
                                {
                                    result.value = token.ToObject<List<List<string>>>();
                                    result.type = DynamicValueType.ArrayArrayString;
                                }
                                else if (isFloat)
                                {
                                    result.value = token.ToObject<List<List<float>>>();
                                    result.type = DynamicValueType.ArrayArrayFloat;
                                }
                                else
                                {
                                    result.value = token.ToObject<List<List<int>>>();
                                    result.type = DynamicValueType.ArrayArrayInt;
                                }
                            }

                        }
                        else if (token[0].Type == Newtonsoft.Json.Linq.JTokenType.Object)
                        {
                            // An array of objects turns each one into a string-keyed dictionary
                            // under the ArrayDictionary tag, which is the shape ToListWeight
                            // reads.
                            result.value = token.ToObject<List<Dictionary<string, object>>>();
                            result.type = DynamicValueType.ArrayDictionary;
                        }
                        else if (token[0].Type == Newtonsoft.Json.Linq.JTokenType.Float)
                        {
                            // For flat arrays, only element 0 is checked: [1.5, 2] takes this
                            // branch, but [1, 2.5] takes the ArrayInt branch because its element 0
                            // is an integer.
                            result.value = token.ToObject<List<float>>();
                            result.type = DynamicValueType.ArrayFloat;
                        }
                        else if (token[0].Type == Newtonsoft.Json.Linq.JTokenType.Integer)
                        {
                            result.value = token.ToObject<List<int>>();
                            result.type = DynamicValueType.ArrayInt;
                        }
                        else if (token[0].Type == Newtonsoft.Json.Linq.JTokenType.String)
                        {
                            result.value = token.ToObject<List<string>>();
                            result.type = DynamicValueType.ArrayString;
                        }
                    }
                    else
                    {
                        // An empty array has no element to inspect, so it always becomes an empty
                        // ArrayInt list, and GetArrayFloat or GetArrayString on it fails the cast.
                        result.value = new List<int>();
                        result.type = DynamicValueType.ArrayInt;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

            return result;
        }

        /// <summary>
        /// Handles only int and float, compared against Il2cppType.TypeOfInt and
        /// Il2cppType.TypeOfFloat. obj is unboxed with a direct cast, so a boxed value of any other
        /// type throws InvalidCastException. Any other Type logs an error naming the key and
        /// returns null.
        /// </summary>
        public static DynamicValueInfo BuildFromType(string key, Type type, object obj)
        {
            if (Il2cppType.TypeOfInt == type)
            {
                return new DynamicValueInfo((int)obj);
            }

            if (Il2cppType.TypeOfFloat == type)
            {
                return new DynamicValueInfo((float)obj);
            }
            PrintUtils.LogErrorFormat("DynamicValueInfo BuildFromType具体是什么类型[{0}][key:{1}]？", type, key);
            return null;
        }

        /// <summary>
        /// Two instances are equal when they are the same reference, or when they have the same tag
        /// and equal payloads. Int, float and bool payloads compare through valueTypeData, and
        /// everything else through value.Equals. For List and Dictionary payloads that is reference
        /// equality, since those types keep object's Equals, so two separately built lists with the
        /// same items are not equal.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            if (this == obj)
            {
                return true;
            }

            DynamicValueInfo other = obj as DynamicValueInfo;
            if (other == null)
            {
                return false;
            }

            if (this.type != other.type)
            {
                return false;
            }

            if (IsInt())
            {
                return GetInt().Equals(other.GetInt());
            }
            else if (IsFloat())
            {
                return GetFloat().Equals(other.GetFloat());
            }
            else if (IsBool())
            {
                return GetBool().Equals(other.GetBool());
            }
            return value.Equals(other.value);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Lists up to three levels deep, and List&lt;List&lt;object&gt;&gt;, are written with
        /// DumpList, Dump2DList or Dump3DList. Ints, floats and bools print from valueTypeData. Any
        /// other non-null value uses its own ToString, and a null value prints a message containing
        /// the tag.
        /// </summary>
        public override string ToString()
        {
            String content = null;

            if (type == DynamicValueType.ArrayArrayArrayString)
            {
                var v = (List<List<List<string>>>)value;
                content = Dump3DList<string>(v);
            }
            else if (type == DynamicValueType.ArrayArrayArrayInt)
            {
                var v = (List<List<List<int>>>)value;
                content = Dump3DList<int>(v);
            }
            else if (type == DynamicValueType.ArrayArrayArrayFloat)
            {
                var v = (List<List<List<float>>>)value;
                content = Dump3DList<float>(v);
            }
            else if (type == DynamicValueType.ArrayArrayObject)
            {
                var v = (List<List<object>>)value;
                content = Dump2DList<object>(v);
            }
            else if (type == DynamicValueType.ArrayInt)
            {
                var v = (List<int>)value;
                content = DumpList<int>(v);
            }
            else if (type == DynamicValueType.ArrayFloat)
            {
                var v = (List<float>)value;
                content = DumpList<float>(v);
            }
            else if (type == DynamicValueType.ArrayString)
            {
                var v = (List<string>)value;
                content = DumpList<string>(v);
            }
            else if (type == DynamicValueType.Int)
            {
                content = (valueTypeData.intValue).ToString();
            }
            else if (type == DynamicValueType.Float)
            {
                // float.ToString uses the current culture, so the decimal separator in the output
                // can differ between machines.
                content = (valueTypeData.floatValue).ToString();
            }
            else if (type == DynamicValueType.Boolean)
            {
                content = valueTypeData.boolValue.ToString();
            }
            else if (value != null)
            {
                content = value.ToString();
            }
            else
            {
                content = string.Format("[type:{0}][value:为啥null?]", type);
            }


            return content;
        }

        /// <summary>
        /// Every element is followed by a comma, including the last one, and nested brackets sit
        /// side by side with no separator. For example, [[[1,2]],[[3]]] prints as [[[1,2,]][[3,]]].
        /// </summary>
        private string Dump3DList<T>(List<List<List<T>>> list)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("[");
            foreach (var subtab in list)
            {
                stringBuilder.Append("[");
                foreach (var subsub in subtab)
                {
                    stringBuilder.Append("[");
                    foreach (var v in subsub)
                    {
                        stringBuilder.Append(v);
                        stringBuilder.Append(',');
                    }
                    stringBuilder.Append("]");
                }
                stringBuilder.Append("]");
            }
            stringBuilder.Append("]");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Uses the same layout two levels deep, so [[1],[2,3]] prints as [[1,][2,3,]].
        /// </summary>
        private string Dump2DList<T>(List<List<T>> list)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("[");
            foreach (var subtab in list)
            {
                stringBuilder.Append("[");
                foreach (var v in subtab)
                {
                    stringBuilder.Append(v);
                    stringBuilder.Append(',');
                }
                stringBuilder.Append("]");
            }
            stringBuilder.Append("]");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// For example, [1,2,3] prints as [1,2,3,], and an empty list prints as [].
        /// </summary>
        private string DumpList<T>(List<T> list)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("[");
            foreach (var v in list)
            {
                stringBuilder.Append(v);
                stringBuilder.Append(',');
            }
            stringBuilder.Append("]");
            return stringBuilder.ToString();
        }


        /// <summary>
        /// Builds one sample of each main shape, clones it and logs the result through
        /// PrintUtils.LogTable. Nothing is asserted, so the results are checked by reading the log.
        /// </summary>
        public static void TestClone()
        {
            //简单类型的clone测试
            var clone1 = new DynamicValueInfo(new List<int>() { 1, 2, 3 });
            var result1 = (DynamicValueInfo)clone1.Clone();
            PrintUtils.LogTable("clone list1", result1);
            //二维数组测试
            List<List<int>> list2 = new List<List<int>>();
            list2.Add(new List<int>() { 1, 2, 3 });
            list2.Add(new List<int>() { 4, 5, 6 });
            var clone2 = new DynamicValueInfo(list2);
            var result2 = (DynamicValueInfo)clone2.Clone();
            PrintUtils.LogTable("clone list2", result2);
            //三维数组测试
            List<List<List<int>>> list3 = new List<List<List<int>>>();
            list3.Add(new List<List<int>>() {
                new List<int>() { 1, 2, 3 },
                new List<int>() { 4, 5, 6 }
            });
            list3.Add(new List<List<int>>() {
                new List<int>() { 7, 8, 9 },
                new List<int>() { 10, 11,12 }
            });
            // No constructor takes a three-level list, so the tag and payload are set directly.
            var clone3 = new DynamicValueInfo();
            clone3.type = DynamicValueType.ArrayArrayArrayInt;
            clone3.value = list3;
            var result3 = (DynamicValueInfo)clone3.Clone();
            PrintUtils.LogTable("clone list3", result3);
            //区域输出
            RangeInfo rangeInfo = new RangeInfo(RangeDefine.RangeType.aabb, new DynamicValueInfo(list2));
            var clone4 = new DynamicValueInfo(rangeInfo);
            var result4 = (DynamicValueInfo)clone4.Clone();
            PrintUtils.LogTable("clone range", result4);
            //字典类型的Clone测试
            Dictionary<string, object> dic1 = new Dictionary<string, object>() {
                { "test key1", 1 },
                { "test key2","test value" },
                {"range",rangeInfo },
                {"list2",list2 }
            };
            // The dictionary mixes an int, a string, a RangeInfo and a nested list, so
            // CloneDictionary passes values of several kinds to ObjectCloneUtils.CloneEach.
            var dynamicValueDic1 = new DynamicValueInfo();
            dynamicValueDic1.type = DynamicValueType.Dictionary;
            dynamicValueDic1.value = dic1;
            var result5 = (DynamicValueInfo)dynamicValueDic1.Clone();
            PrintUtils.LogTable("clone dic", result5);
            // dic1 now refers to the cloned dictionary, so the range and list read next are the
            // copies, not the originals.
            dic1 = result5.GetDictionary();
            var rangeInfo2 = (RangeInfo)dic1["range"];
            PrintUtils.LogTable("clone dic range", rangeInfo2);
            var list2_2 = (List<List<int>>)dic1["list2"];
            PrintUtils.LogTable("clone dic list", list2_2);
            //List<Dictionary<string, object>>类型的Clone
            List<Dictionary<string, object>> listDic = new List<Dictionary<string, object>>();
            listDic.Add(dic1);
            // The same dictionary is added twice, so the ArrayDictionary branch clones it twice
            // into two separate entries.
            listDic.Add(dic1);
            var dynamicValueListDic = new DynamicValueInfo();
            dynamicValueListDic.type = DynamicValueType.ArrayDictionary;
            dynamicValueListDic.value = listDic;
            var result6 = (DynamicValueInfo)dynamicValueListDic.Clone();
            PrintUtils.LogTable("clone listDic", result6);
            //IntMixArray类型测试
            var mix = new IntMixArray();
            mix.first = 1;
            mix.second = 2;
            mix.third = new int[] { 3, 4, 5 };
            var mixInfo = new DynamicValueInfo(mix);
            var result7 = (DynamicValueInfo)mixInfo.Clone();
            PrintUtils.LogTable("clone mix", result7);
            //List<IntMixArray>类型测试
            List<IntMixArray> listMix = new List<IntMixArray>();
            // A fresh IntMixArray is created each time, so the two list entries are distinct
            // objects and the earlier mix sample is left unchanged.
            mix = new IntMixArray();
            mix.first = 1;
            mix.second = 2;
            mix.third = new int[] { 3, 4, 5 };
            listMix.Add(mix);
            mix = new IntMixArray();
            mix.first = 6;
            mix.second = 7;
            mix.third = new int[] { 8, 9, 10 };
            listMix.Add(mix);
            var listMixInfo = new DynamicValueInfo(listMix);
            var result8 = (DynamicValueInfo)listMixInfo.Clone();
            PrintUtils.LogTable("clone listMix", result8);
        }
    }
}
