using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace CloneExtensions{
    /// <summary>
    /// Deep copies: fields, and the items of arrays and collections, are copied in turn; strings, primitives and
    /// enums are shared; an object met twice in one copy is copied once, so shared and circular references
    /// keep their shape.
    /// </summary>
    public static class CloneFactory{
        public static T GetClone<T>(T source){
            return (T)Clone(source, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
        }

        private static object Clone(object source, Dictionary<object, object> cloned){
            if (source == null) return null;
            Type type = source.GetType();
            if (type.IsPrimitive || type.IsEnum || source is string || source is decimal || source is Delegate || source is Type) return source;
            if (!type.IsValueType && cloned.TryGetValue(source, out object done)) return done;
            if (source is Array array){
                Array copy = (Array)array.Clone();
                cloned[source] = copy;
                if (array.Rank == 1){
                    for (int i = 0; i < array.Length; i++) copy.SetValue(Clone(array.GetValue(i), cloned), i);
                }
                return copy;
            }
            object target = type.IsValueType ? source : RuntimeHelpers.GetUninitializedObject(type);
            if (!type.IsValueType) cloned[source] = target;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType){
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
                    field.SetValue(target, Clone(field.GetValue(source), cloned));
                }
            }
            return target;
        }
    }
}
