/*
 * Copies loosely typed data objects. CloneEach walks dictionaries, lists of known element types
 * and a few value classes, recursing into dictionary values and returning primitives and strings
 * as they are. Anything else falls back to Clone, a shallow copy through Object.MemberwiseClone,
 * which the static constructor compiles once into a delegate.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;
using System.Linq.Expressions;
using System.Reflection;

namespace Game.Bussiness
{
    public static class ObjectCloneUtils
    {
        /// <summary>
        /// Compiled caller for the protected Object.MemberwiseClone; it is set in the static
        /// constructor, which runs before any other member of the class.
        /// </summary>
        static Func<object, object> m_MemberwiseClone;
        static Dictionary<Type, Func<object, object>> m_DeepCloneMap;

        static ObjectCloneUtils()
        {
            m_DeepCloneMap = new Dictionary<Type, Func<object, object>>();
            InitMemberwiseClone();
        }

        /// <summary>
        /// Shallow copy: reference fields of the copy still point at the same objects as those in
        /// obj.
        /// </summary>
        public static T Clone<T>(T obj)
        {
            return (T)m_MemberwiseClone?.Invoke(obj);
        }

        /// <summary>
        /// MemberwiseClone is protected, so it is found with NonPublic binding flags and wrapped in
        /// a compiled expression; each Clone call is then a delegate call rather than a reflection
        /// Invoke.
        /// </summary>
        static void InitMemberwiseClone()
        {
            // get "MemberwiseClone" method
            var method = typeof(Object).GetMethod("MemberwiseClone",
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            // make a lambda expression.
            // (object p) => (object)((<ParameterType>)p).MemberwiseClone();
            var parameter = Expression.Parameter(typeof(object), "p");
            m_MemberwiseClone = Expression.Lambda<Func<object, object>>(
                    Expression.Convert(
                        Expression.Call(
                            Expression.Convert(parameter, method.DeclaringType),
                            method
                        ),
                        typeof(object)
                    ),
                    parameter
                )
                .Compile();
        }


        /// <summary>
        /// source must be non-null, because its runtime type is read first; the same holds for
        /// every dictionary value reached by recursion.
        /// </summary>
        public static object CloneEach(object source)
        {
            object outVal = null;
            Type t = source.GetType();
            // Any generic Dictionary matches here and is copied into a new one of the same type.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == StaticType.TypeOfDictionaryGen)
            {
                var dictionary = (System.Collections.IDictionary)source;
                // Built through the parameterless constructor of the exact runtime type; keys are
                // reused and only the values are copied.
                var temp = (System.Collections.IDictionary)Activator.CreateInstance(t);
                foreach (System.Collections.DictionaryEntry each in dictionary)
                {
                    // Each value is copied recursively into temp.
                    temp[each.Key] = CloneEach(each.Value);
                }
                outVal = temp;

            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == StaticType.TypeOfListGen)
            {
                // The single type argument is the element type, and each known element type goes
                // to the matching CloneUtils.Copytab overload; e.g. a List<List<int>> has element
                // type List<int> and uses the Copytab for List<List<int>>.
                Type[] generic = t.GetGenericArguments();
                if (generic[0] == StaticType.TypeOfListListInt)
                {
                    outVal = CloneUtils.Copytab((List<List<List<int>>>)source);
                }
                else if (generic[0] == StaticType.TypeOfListListFloat)
                {
                    outVal = CloneUtils.Copytab((List<List<List<float>>>)source);
                }
                else if (generic[0] == StaticType.TypeOfListListString)
                {
                    outVal = CloneUtils.Copytab((List<List<List<string>>>)source);
                }
                else if (generic[0] == StaticType.TypeOfListInt)
                {
                    outVal = CloneUtils.Copytab((List<List<int>>)source);
                }
                else if (generic[0] == StaticType.TypeOfListFloat)
                {
                    outVal = CloneUtils.Copytab((List<List<float>>)source);
                }
                else if (generic[0] == StaticType.TypeOfListString)
                {
                    outVal = CloneUtils.Copytab((List<List<string>>)source);
                }
                else if (generic[0] == StaticType.TypeOfInt)
                {
                    outVal = CloneUtils.Copytab((List<int>)source);
                }
                else if (generic[0] == StaticType.TypeOfFloat)
                {
                    outVal = CloneUtils.Copytab((List<float>)source);
                }
                else if (generic[0] == StaticType.TypeOfString)
                {
                    outVal = CloneUtils.Copytab((List<string>)source);
                }
                else if (generic[0] == StaticType.TypeOfListDictionaryStringObject)
                {
                    // A list of lists of dictionaries is copied one inner list at a time through
                    // CloneEach, which takes the List<Dictionary<string, object>> branch for each
                    // inner list.
                    var lists = (List<List<Dictionary<string, object>>>)source;
                    var temp = new List<List<Dictionary<string, object>>>();
                    foreach (var each in lists)
                    {
                        temp.Add((List<Dictionary<string, object>>)CloneEach(each));
                    }
                    outVal = temp;
                }
                else if (generic[0] == StaticType.TypeOfDictionaryStringObject)
                {
                    outVal = CloneUtils.Copytab((List<Dictionary<string, object>>)source);
                }
                else
                {
                    // For an element type not listed here, the error is logged and null is
                    // returned.
                    PrintUtils.LogErrorFormat("克隆List时遇到未知类型[{0}]，请完善", generic[0]);
                }
            }
            else if (t == StaticType.TypeOfRange)
            {
                // RangeInfo and DynamicValueInfo copy themselves through their own Clone methods.
                outVal = ((RangeInfo)source).Clone();
            }
            else if (t == StaticType.TypeOfDynamicValue)
            {
                outVal = ((DynamicValueInfo)source).Clone();
            }
            else if (t == StaticType.TypeOfString ||
                     t == StaticType.TypeOfInt ||
                     t == StaticType.TypeOfFloat ||
                     t == StaticType.TypeOfBool ||
                     t == StaticType.TypeOfLong ||
                     t == StaticType.TypeOfInt64)
            {
                // These types are returned as the same reference rather than a copy.
                outVal = source;
            }
            else
            {
                // Types not listed here still get a shallow copy; the error is logged only in
                // debug builds.
                if (DebugUtils.IS_DEBUG)
                {
                    PrintUtils.LogErrorFormat("[ObjectCloneUtils]未知类型:{0}，需要优化，但理论上不影响", t);
                }
                outVal = ObjectCloneUtils.Clone(source);
            }
            return outVal;
        }
    }
}
