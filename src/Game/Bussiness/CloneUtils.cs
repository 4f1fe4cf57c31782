/*
 * Copies battle data through a family of Copytab overloads, each returning null for null input and
 * otherwise a copy built field by field or element by element. Numbers and strings are copied as
 * they are, objects with a Clone method are cloned, and nested lists recurse through the narrower
 * overloads one level at a time. C# overload resolution picks the most specific non-generic
 * overload for the argument's static type and falls back to the generic versions, which go through
 * CloneExtensions.CloneFactory.GetClone. ShadowClone copies only the containers and shares their
 * values, while DeepCloneBuffParam and DeepCloneManual clone each DynamicValueInfo, the former
 * trimming a few known keys.
 */
using System;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class CloneUtils
    {
        // T是可clone
        public static T Copytab<T>(T obj)
        {
            // Chosen only when no non-generic overload fits the argument's static type; for a
            // value-type T the null test never succeeds, so the value always goes to GetClone.
            if (obj == null) return default(T);
            return CloneExtensions.CloneFactory.GetClone(obj);
        }

        public static EntityAttrDataInfo Copytab(EntityAttrDataInfo obj)
        {
            if (obj == null) return null;
            // EntityAttrDataInfo.Clone already returns a type assignable to EntityAttrDataInfo, so
            // no cast is needed here, unlike the other Clone calls.
            return obj.Clone();
        }

        public static BussinessData.DynamicValueInfo Copytab(BussinessData.DynamicValueInfo obj)
        {
            if (obj == null) return null;
            return (BussinessData.DynamicValueInfo) obj.Clone();
        }

        public static BattleHeroAttr Copytab(BattleHeroAttr obj)
        {
            if (obj == null) return null;
            return (BattleHeroAttr) obj.Clone();
        }

        public static OneBasedList<int> Copytab(OneBasedList<int> obj)
        {
            if (obj == null) return null;
            // Elements are re-added in enumeration order, so the copy holds the same values in the
            // same sequence.
            var newObj = new OneBasedList<int>();
            foreach (var tmp in obj)
            {
                newObj.Add(tmp);
            }

            return newObj;
        }

        public static HashSet<int> Copytab(HashSet<int> obj)
        {
            if (obj == null) return null;
            var newObj = new HashSet<int>();
            foreach (var tmp in obj)
            {
                newObj.Add(tmp);
            }

            return newObj;
        }

        public static SkillRelTransInfo Copytab(SkillRelTransInfo obj)
        {
            if (obj == null) return null;
            return (SkillRelTransInfo) obj.Clone();
        }

        public static BattleEventParam Copytab(BattleEventParam obj)
        {
            if (obj == null) return null;
            return (BattleEventParam) obj.Clone();
        }

        public static BussinessData.RangeInfo Copytab(BussinessData.RangeInfo obj)
        {
            if (obj == null) return null;
            return (BussinessData.RangeInfo) obj.Clone();
        }

        public static VInt3 Copytab(VInt3 obj)
        {
            if (obj == null) return null;
            // Takes a VInt3 from VInt3.Pop with the same coordinates instead of calling a
            // constructor.
            return VInt3.Pop(obj.x, obj.y, obj.z);
        }

        public static List<int> Copytab(List<int> list)
        {
            // int, float and string elements are copied as they are; strings are immutable, so
            // sharing them keeps the copy independent.
            if (list == null) return null;
            List<int> newList = new List<int>();
            foreach (var tmp in list)
            {
                newList.Add(tmp);
            }

            return newList;
        }

        public static List<float> Copytab(List<float> list)
        {
            if (list == null) return null;
            List<float> newList = new List<float>();
            foreach (var tmp in list)
            {
                newList.Add(tmp);
            }

            return newList;
        }

        public static List<string> Copytab(List<string> list)
        {
            if (list == null) return null;
            List<string> newList = new List<string>();
            foreach (var tmp in list)
            {
                newList.Add(tmp);
            }

            return newList;
        }

        public static List<RoguePoolElement> Copytab(List<RoguePoolElement> list)
        {
            if (list == null) return null;
            List<RoguePoolElement> newList = new List<RoguePoolElement>();
            foreach (var tmp in list)
            {
                // Each element is cloned and cast back; a null element throws at tmp.Clone().
                newList.Add((RoguePoolElement) tmp.Clone());
            }

            return newList;
        }

        public static List<RogueUseElement> Copytab(List<RogueUseElement> list)
        {
            if (list == null) return null;
            List<RogueUseElement> newList = new List<RogueUseElement>();
            foreach (var tmp in list)
            {
                newList.Add((RogueUseElement) tmp.Clone());
            }

            return newList;
        }

        public static List<List<int>> Copytab(List<List<int>> list)
        {
            if (list == null) return null;
            List<List<int>> newList = new List<List<int>>();
            foreach (var tmp in list)
            {
                // Each inner list goes through Copytab(List<int>), so a null inner list stays null
                // and every level gets its own list.
                newList.Add(Copytab(tmp));
            }

            return newList;
        }

        public static List<List<float>> Copytab(List<List<float>> list)
        {
            if (list == null) return null;
            List<List<float>> newList = new List<List<float>>();
            foreach (var tmp in list)
            {
                newList.Add(Copytab(tmp));
            }

            return newList;
        }

        public static List<List<string>> Copytab(List<List<string>> list)
        {
            if (list == null) return null;
            List<List<string>> newList = new List<List<string>>();
            foreach (var tmp in list)
            {
                newList.Add(Copytab(tmp));
            }

            return newList;
        }

        public static List<List<List<int>>> Copytab(List<List<List<int>>> list)
        {
            if (list == null) return null;
            List<List<List<int>>> newList = new List<List<List<int>>>();
            foreach (var tmp in list)
            {
                // Three levels deep: each middle list is handed to the two-level overload, which
                // passes its inner lists down again.
                newList.Add(Copytab(tmp));
            }

            return newList;
        }

        public static List<List<List<float>>> Copytab(List<List<List<float>>> list)
        {
            if (list == null) return null;
            List<List<List<float>>> newList = new List<List<List<float>>>();
            foreach (var tmp in list)
            {
                newList.Add(Copytab(tmp));
            }

            return newList;
        }

        public static List<List<List<string>>> Copytab(List<List<List<string>>> list)
        {
            if (list == null) return null;
            List<List<List<string>>> newList = new List<List<List<string>>>();
            foreach (var tmp in list)
            {
                newList.Add(Copytab(tmp));
            }

            return newList;
        }

        public static List<T> Copytab<T>(List<T> list)
        {
            if (list == null) return null;
            List<T> newList = new List<T>();
            foreach (var tmp in list)
            {
                // Fallback for element types with no overload of their own; each element is passed
                // through GetClone.
                newList.Add(CloneExtensions.CloneFactory.GetClone(tmp));
            }

            return newList;
        }

        public static List<BussinessData.ScSpecAttr> Copytab(List<BussinessData.ScSpecAttr> list)
        {
            if (list == null) return null;
            List<BussinessData.ScSpecAttr> newList = new List<BussinessData.ScSpecAttr>();
            foreach (var tmp in list)
            {
                newList.Add((BussinessData.ScSpecAttr) tmp.Clone());
            }

            return newList;
        }

        public static int[] Copytab(int[] list)
        {
            if (list == null) return null;
            // An empty array yields a new empty array, so the caller never shares storage with the
            // original.
            int[] newList = new int[list.Length];
            for (int i = 0; i < list.Length; i++)
            {
                newList[i] = list[i];
            }

            return newList;
        }

        public static Dictionary<int, RogueUseElement> Copytab(Dictionary<int, RogueUseElement> dic)
        {
            if (dic == null) return null;
            var newDic = new Dictionary<int, RogueUseElement>();
            foreach (var tmp in dic)
            {
                // Keys are reused and each value is cloned; a null value throws.
                newDic[tmp.Key] = (RogueUseElement) tmp.Value.Clone();
            }

            return newDic;
        }

        public static Dictionary<int, int> Copytab(Dictionary<int, int> dic)
        {
            if (dic == null) return null;
            var newDic = new Dictionary<int, int>();
            foreach (var tmp in dic)
            {
                newDic[tmp.Key] = tmp.Value;
            }

            return newDic;
        }

        public static Dictionary<string, int> Copytab(Dictionary<string, int> dic)
        {
            if (dic == null) return null;
            var newDic = new Dictionary<string, int>();
            foreach (var tmp in dic)
            {
                newDic[tmp.Key] = tmp.Value;
            }

            return newDic;
        }


        public static List<Dictionary<string, System.Object>> Copytab(List<Dictionary<string, System.Object>> list)
        {
            if (list == null) return null;
            List<Dictionary<string, System.Object>> newList = new List<Dictionary<string, System.Object>>();

            foreach (var tmp in list)
            {
                // Each dictionary goes through the string-to-object overload below, with its
                // limits on value types.
                newList.Add(Copytab(tmp));
            }

            return newList;
        }

        public static Dictionary<string, System.Object> Copytab(Dictionary<string, System.Object> dic)
        {
            if (dic == null) return null;
            var newDic = new Dictionary<string, System.Object>();
            foreach (var tmp in dic)
            {
                // Values are matched by exact runtime type against the Il2cppType entries; a null
                // value throws here on GetType.
                var obj_type = tmp.Value.GetType();
                if (obj_type == Il2cppType.TypeOfInt)
                {
                    // Unboxing and storing again boxes a fresh copy of the number, so the new
                    // dictionary shares no boxed values with the original.
                    newDic[tmp.Key] = (int) tmp.Value;
                }
                else if (obj_type == Il2cppType.TypeOfString)
                {
                    newDic[tmp.Key] = (string) tmp.Value;
                }
                else if (obj_type == Il2cppType.TypeOfBool)
                {
                    newDic[tmp.Key] = (bool) tmp.Value;
                }
                else if (obj_type == Il2cppType.TypeOfFloat)
                {
                    newDic[tmp.Key] = (float) tmp.Value;
                }
                else if (obj_type == Il2cppType.TypeOfLong)
                {
                    newDic[tmp.Key] = (long) tmp.Value;
                }
                else
                {
                    // Any other type, including nested lists or dictionaries, is logged and its
                    // key left out, so the result can have fewer entries than the input.
                    UnityEngine.Debug.LogError("不存在Value类型:" + tmp.Value.GetType());
                }
            }

            return newDic;
        }

        public static Dictionary<string, long> Copytab(Dictionary<string, long> dic)
        {
            if (dic == null) return null;
            var newDic = new Dictionary<string, long>();
            foreach (var tmp in dic)
            {
                newDic[tmp.Key] = tmp.Value;
            }

            return newDic;
        }

        public static Dictionary<TKey, TValue> Copytab<TKey, TValue>(Dictionary<TKey, TValue> dic)
        {
            if (dic == null) return null;
            var newDic = new Dictionary<TKey, TValue>();
            foreach (var tmp in dic)
            {
                // Keys are shared; each value passes through GetClone.
                newDic[tmp.Key] = CloneExtensions.CloneFactory.GetClone(tmp.Value);
            }

            return newDic;
        }

        public static Dictionary<int, BattleResultRoundInfo> Copytab(Dictionary<int, BattleResultRoundInfo> dic)
        {
            if (dic == null) return null;
            var newDic = new Dictionary<int, BattleResultRoundInfo>();
            foreach (var tmp in dic)
            {
                newDic[tmp.Key] = (BattleResultRoundInfo) tmp.Value.Clone();
            }

            return newDic;
        }

        // 浅克隆配置解析
        // 数据结构: [ dic,dic,... ]
        // 针对的是dic里存放的是DynamicValueInfo,
        public static List<Dictionary<string, BussinessData.DynamicValueInfo>> ShadowClone(
            List<Dictionary<string, BussinessData.DynamicValueInfo>> original)
        {
            // A null list throws. Each dictionary is rebuilt by the dictionary overload, so adding
            // or removing keys in the copy leaves the original alone, but the DynamicValueInfo
            // objects inside are the same instances.
            List<Dictionary<string, BussinessData.DynamicValueInfo>> list =
                new List<Dictionary<string, BussinessData.DynamicValueInfo>>();
            foreach (var tmp in original)
            {
                list.Add(ShadowClone(tmp));
            }

            return list;
        }

        // 浅克隆配置解析
        // 数据结构: dic={string->DynamicValueInfo}
        public static Dictionary<string, BussinessData.DynamicValueInfo> ShadowClone(
            Dictionary<string, BussinessData.DynamicValueInfo> original)
        {
            // Only the dictionary is new; a change made through any DynamicValueInfo in it shows
            // in the original too.
            Dictionary<string, BussinessData.DynamicValueInfo> tempDic =
                new Dictionary<string, BussinessData.DynamicValueInfo>();
            foreach (var tmp in original)
            {
                tempDic[tmp.Key] = tmp.Value;
            }

            return tempDic;
        }

        // 浅克隆配置解析
        // 数据结构: dic={string->object}
        public static Dictionary<string, System.Object> ShadowClone(Dictionary<string, System.Object> original)
        {
            // Same container-only copy for object values; boxed numbers and any nested objects are
            // shared with the original.
            Dictionary<string, System.Object> tempDic =
                new Dictionary<string, System.Object>();
            foreach (var tmp in original)
            {
                tempDic[tmp.Key] = tmp.Value;
            }

            return tempDic;
        }

        // 深克隆buff子弹变量
        public static Dictionary<string, BussinessData.DynamicValueInfo> DeepCloneBuffParam(
            Dictionary<string, BussinessData.DynamicValueInfo> original)
        {
            // Every value is cloned except where a key below takes a shortcut; a null original
            // throws.
            Dictionary<string, BussinessData.DynamicValueInfo> tempDic =
                new Dictionary<string, BussinessData.DynamicValueInfo>();

            foreach (var tmp in original)
            {
                // 优化, 写死一些情况
                if (tmp.Key == "上限")
                {
                    // For "上限" and "吸收上限" the value's dictionary is copied through Copytab and
                    // wrapped in a fresh DynamicValueInfo instead of calling Clone.
                    var dic = tmp.Value.GetDictionary();
                    var newDynamicValueInfo = new BussinessData.DynamicValueInfo();
                    var newDic = Copytab(dic);
                    newDynamicValueInfo.SetDictionary(newDic);
                    tempDic[tmp.Key] = newDynamicValueInfo;

                }
                else if (tmp.Key == "吸收上限")
                {
                    var dic = tmp.Value.GetDictionary();
                    var newDynamicValueInfo = new BussinessData.DynamicValueInfo();
                    var newDic = Copytab(dic);
                    newDynamicValueInfo.SetDictionary(newDic);
                    tempDic[tmp.Key] = newDynamicValueInfo;
                }
                else if (tmp.Key == "参数")
                {
                    // Mixed list-list-dictionary parameters take the full Clone.
                    if (tmp.Value.IsMixListListDictionary())
                    {
                        tempDic[tmp.Key] = (BussinessData.DynamicValueInfo) tmp.Value.Clone();
                    }
                    else if (tmp.Value.IsDictionary() && tmp.Value.GetDictionary().ContainsKey("目标类型") &&
                             tmp.Value.GetDictionary().ContainsKey("权重"))
                    {
                        // 选择目标的 参数中只保留权重和目标类型, 节省克隆时间
                        Dictionary<string, System.Object> temp_dic = new Dictionary<string, object>();
                        // Any other entry of that parameter dictionary is absent from the copy, so
                        // code reading further keys from a cloned buff parameter will not find
                        // them; the two kept values are stored as ConfigUtils returns them.
                        temp_dic["权重"] = ConfigUtils.GetParamListDictionary(tmp.Value.GetDictionary(), "权重");
                        temp_dic["目标类型"] = ConfigUtils.GetParamString(tmp.Value.GetDictionary(), "目标类型");
                        BussinessData.DynamicValueInfo info = new BussinessData.DynamicValueInfo();
                        info.SetDictionary(temp_dic);
                        tempDic[tmp.Key] = info;
                    }
                    else
                    {
                        tempDic[tmp.Key] = (BussinessData.DynamicValueInfo) tmp.Value.Clone();
                    }
                }
                else
                {
                    tempDic[tmp.Key] = (BussinessData.DynamicValueInfo) tmp.Value.Clone();
                }
            }

            return tempDic;
        }

        // 人工克隆
        public static Dictionary<string, BussinessData.DynamicValueInfo> DeepCloneManual(
            Dictionary<string, BussinessData.DynamicValueInfo> original)
        {
            Dictionary<string, BussinessData.DynamicValueInfo> tempDic =
                new Dictionary<string, BussinessData.DynamicValueInfo>();

            foreach (var tmp in original)
            {
                // Unlike DeepCloneBuffParam, every value gets a full Clone with no key-based
                // shortcuts.
                tempDic[tmp.Key] = (BussinessData.DynamicValueInfo) tmp.Value.Clone();
            }

            return tempDic;
        }

        // 人工克隆
        public static List<Dictionary<string, BussinessData.DynamicValueInfo>> DeepCloneManual(
            List<Dictionary<string, BussinessData.DynamicValueInfo>> original)
        {
            List<Dictionary<string, BussinessData.DynamicValueInfo>> temp_list =
                new List<Dictionary<string, BussinessData.DynamicValueInfo>>();
            foreach (var param in original)
            {
                // Each dictionary is rebuilt by the dictionary overload above, keeping list order.
                Dictionary<string, BussinessData.DynamicValueInfo> temp =
                    CloneUtils.DeepCloneManual(param);
                temp_list.Add(temp);
            }

            return temp_list;
        }

        public static BussinessData.PassivePreConditionInfo DeepCloneManual(
            BussinessData.PassivePreConditionInfo original)
        {
            // There is no null guard here, unlike Copytab: a null original throws.
            return (BussinessData.PassivePreConditionInfo) original.Clone();
        }
    }
}
