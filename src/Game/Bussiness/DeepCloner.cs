/*
 * Copies an object graph by compiling, once per static type T, an expression that creates a new T
 * and assigns each public read-write property from the source. The builder walks those properties
 * and asks the three handlers, in list order, whether they take the property's type. The first
 * handler that does emits the copy expression, and any property no handler claims is assigned as
 * is. Arrays and dictionaries of simple elements are copied shallowly into new containers, while
 * nested classes, array elements and dictionary values call DeepClone again at clone time. Each
 * handler stores the type passed to CanHandle and reads it in CreateCloneExpression, so those two
 * calls must stay paired.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Game.Bussiness
{
    /// <summary>
    /// 深拷贝工具类
    /// </summary>
    public static class DeepCloner
    {
        /// <summary>
        /// Holds the compiled Func&lt;T, T&gt; for each T. It is filled on the first clone of a
        /// type and reused after that, so the reflection and compile cost is paid once per type.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Delegate> cloneDelegateCache = new ConcurrentDictionary<Type, Delegate>();

        /// <summary>
        /// Order matters here: arrays and Dictionary&lt;,&gt; are classes too, so ClassCloneHandler
        /// must come last or it would claim them first.
        /// </summary>
        private static readonly List<ICloneHandler> handlers = new List<ICloneHandler>
        {
            new ArrayCloneHandler(),
            new DictionaryCloneHandler(),
            new ClassCloneHandler()
        };

        /// <summary>
        /// Value types, strings, and types DeepClone cannot build (abstract, interface, array, or
        /// without a parameterless constructor) are copied as they are, not deep-copied.
        /// </summary>
        private static bool IsCopiedAsIs(Type type)
        {
            return type.IsValueType || type == typeof(string) || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null;
        }

        /// <summary>
        /// 深拷贝接口
        /// </summary>
        public static T DeepClone<T>(T original)
        {
            // For a non-nullable value type T this test is always false. For reference and
            // Nullable types, a null input returns null without building a delegate.
            if(original == null)
            {
                return default;
            }

            // The delegate is chosen by the static type T, so an object of a derived type comes
            // back as a new T that carries only T's properties.
            var clone = (Func<T, T>)cloneDelegateCache.GetOrAdd(typeof(T), t => CreateCloneExpression<T>().Compile());
            return clone(original);
        }

        private static Expression<Func<T, T>> CreateCloneExpression<T>()
        {
            var type = typeof(T);
            var parameter = Expression.Parameter(type, "x");
            var bindings = new List<MemberBinding>();

            // Only public properties with both accessors are copied. Fields and other properties
            // keep whatever the parameterless constructor of T gives them.
            foreach (var prop in type.GetProperties().Where(prop => prop.CanRead && prop.CanWrite))
            {
                var propExpression = Expression.Property(parameter, prop);
                Expression propValue = null;
                bool handled = false;
                // CanHandle runs right before CreateCloneExpression on the same handler, because
                // the handler keeps the type from CanHandle in a field.
                foreach (var handler in handlers)
                {
                    if (handler.CanHandle(prop.PropertyType))
                    {
                        propValue = handler.CreateCloneExpression(propExpression);
                        handled = true;
                        break;
                    }
                }

                // Value types, strings and interface-typed properties reach this branch, so they
                // are assigned straight from the source.
                if (!handled)
                {
                    propValue = propExpression;
                }

                var binding = Expression.Bind(prop, propValue);
                bindings.Add(binding);
            }

            // Expression.New needs T to have a parameterless constructor. The result is equivalent
            // to x => new T { P1 = ..., P2 = ... }.
            var memberInit = Expression.MemberInit(Expression.New(type), bindings);
            return Expression.Lambda<Func<T, T>>(memberInit, parameter);
        }

        private class ArrayCloneHandler : ICloneHandler
        {
            private Type elementType;
            public bool CanHandle(Type type)
            {
                // GetElementType is null for non-arrays. The stored value is only read after this
                // method has returned true.
                this.elementType = type.GetElementType();
                return type.IsArray;
            }

            public Expression CreateCloneExpression(Expression original)
            {
                // Value-type, string, array, abstract and interface elements, and elements without a
                // parameterless constructor, are copied element by element; other elements are
                // deep-copied one by one.
                if(IsCopiedAsIs(this.elementType))
                {
                    return Expression.Call(GetType().GetMethod("DuplicateArray", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(this.elementType), original);

                }
                // This branch is reached only for element types that are non-abstract classes
                // other than string and have a public parameterless constructor. That is what
                // CloneArray's class, new() constraint requires when MakeGenericMethod checks it.
                return Expression.Call(GetType().GetMethod("CloneArray", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(this.elementType), original);
            }

            private static T[] CloneArray<T>(T[] originalArray) where T : class, new()
            {
                if (originalArray == null)
                    return null;

                int length = originalArray.Length;
                T[] cloneArray = new T[length];

                for (int i = 0; i < length; i++)
                {
                    // Each element is cloned as the array's element type. Null elements stay null
                    // because DeepClone returns default for them.
                    cloneArray[i] = DeepCloner.DeepClone(originalArray[i]);
                }

                return cloneArray;
            }

            private static T[] DuplicateArray<T>(T[] originalArray)
            {
                if (originalArray == null)
                    return null;

                T[] cloneArray = new T[originalArray.Length];
                // For reference elements the new array holds the same objects, so only value-type
                // elements become independent copies.
                Array.Copy(originalArray, cloneArray, originalArray.Length);

                return cloneArray;
            }
        }
        
        private class DictionaryCloneHandler : ICloneHandler
        {
            private Type elementType;
            public bool CanHandle(Type type)
            {
                // Keeps the whole closed type, because CreateCloneExpression reads TKey and TValue
                // from it.
                this.elementType = type;
                return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>);
            }

            public Expression CreateCloneExpression(Expression original)
            {
                var genericArgs = this.elementType.GetGenericArguments();
                if (IsCopiedAsIs(genericArgs[1]))
                {
                    // For example, Dictionary<string, int> takes this path and gets a new
                    // dictionary with its own storage but the same keys and values.
                    return Expression.Call(GetType().GetMethod("DuplicateDictionary", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(genericArgs), original);

                }
                return Expression.Call(GetType().GetMethod("CloneDictionary", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(genericArgs), original);
            }

            private static Dictionary<TKey, TValue> DuplicateDictionary<TKey, TValue>(Dictionary<TKey, TValue> original)
            {
                if (original == null)
                    return null;

                // Passing the source's Comparer keeps lookups behaving as in the source, for
                // example with a case-insensitive string comparer.
                return new Dictionary<TKey, TValue>(original, original.Comparer);
            }

            private static Dictionary<TKey, TValue> CloneDictionary<TKey, TValue>(Dictionary<TKey, TValue> original)
            {
                if (original == null)
                    return null;

                // Keys are reused, not cloned, and only values are deep-copied, each by the static
                // type TValue. Presetting the capacity to Count avoids growing the table while
                // filling it.
                var clone = new Dictionary<TKey, TValue>(original.Count, original.Comparer);
                foreach (var pair in original)
                {
                    clone.Add(pair.Key, DeepCloner.DeepClone(pair.Value));
                }

                return clone;
            }
        }

        private class ClassCloneHandler : ICloneHandler
        {
            private Type elementType;
            public bool CanHandle(Type type)
            {
                this.elementType = type;
                // Catches every class other than string that the two handlers above left, such as
                // nested model objects.
                return type.IsClass && type != typeof(string);
            }

            public Expression CreateCloneExpression(Expression original)
            {
                // The nested type's delegate is looked up only when the outer clone runs, so a
                // type that refers to itself is not built recursively here.
                return Expression.Call(typeof(DeepCloner).GetMethod(nameof(DeepClone), BindingFlags.Public | BindingFlags.Static).MakeGenericMethod(this.elementType), original);
            }
        }
    }
}
