/*
 * Caches System.Type objects in static fields for primitives, Unity value and object types,
 * arrays, nested generic collections and two game data types. Code can then compare a value's type
 * against one field instead of writing typeof at each call site. The static initializers run once
 * before the class is first used, and typeof returns the same Type instance every time, so
 * reference equality against these fields works.
 */
using Game.BussinessData;
using UnityEngine.EventSystems;

namespace Game.Bussiness
{
    public static class StaticType
    {
        public static System.Type TypeOfFloat = typeof(System.Single);
        public static System.Type TypeOfInt = typeof(System.Int32);
        public static System.Type TypeOfUInt = typeof(System.UInt32);
        public static System.Type TypeOfDouble = typeof(System.Double);
        public static System.Type TypeOfBool = typeof(System.Boolean);
        public static System.Type TypeOfLong = typeof(System.Int64);
        public static System.Type TypeOfULong = typeof(System.UInt64);
        public static System.Type TypeOfSByte = typeof(System.SByte);
        public static System.Type TypeOfByte = typeof(System.Byte);
        public static System.Type TypeOfShort = typeof(System.Int16);
        public static System.Type TypeOfUShort = typeof(System.UInt16);
        public static System.Type TypeOfChar = typeof(System.Char);
        public static System.Type TypeOfDecimal = typeof(System.Decimal);
        public static System.Type TypeOfIntPtr = typeof(System.IntPtr);
        public static System.Type TypeOfUIntPtr = typeof(System.UIntPtr);
        /// <summary>
        /// Holds the same Type as TypeOfLong, since Int64 is what long names, so either field
        /// matches a long.
        /// </summary>
        public static System.Type TypeOfInt64 = typeof(System.Int64);
        public static System.Type TypeOfVector3 = typeof(UnityEngine.Vector3);
        public static System.Type TypeOfQuaternion = typeof(UnityEngine.Quaternion);
        public static System.Type TypeOfVector2 = typeof(UnityEngine.Vector2);
        public static System.Type TypeOfVector4 = typeof(UnityEngine.Vector4);
        public static System.Type TypeOfColor = typeof(UnityEngine.Color);
        public static System.Type TypeOfBounds = typeof(UnityEngine.Bounds);
        public static System.Type TypeOfRay = typeof(UnityEngine.Ray);
        public static System.Type TypeOfTouch = typeof(UnityEngine.Touch);
        public static System.Type TypeOfLayerMask = typeof(UnityEngine.LayerMask);
        public static System.Type TypeOfRaycastHit = typeof(UnityEngine.RaycastHit);
        /// <summary>
        /// Not System.Type itself but the runtime's concrete subclass of it. Calling GetType on any
        /// Type object yields this value, while comparing that result to TypeOfType would fail.
        /// </summary>
        public static System.Type MonoType = typeof(System.Type).GetType();

        public static System.Type TypeOfObject = typeof(System.Object);
        public static System.Type TypeOfType = typeof(System.Type);
        public static System.Type TypeOfString = typeof(System.String);
        public static System.Type UObjectType = typeof(UnityEngine.Object);
        /// <summary>
        /// ValueType is the base class of every struct and enum. A struct's own Type never equals
        /// this field, so matching needs IsAssignableFrom or IsSubclassOf.
        /// </summary>
        public static System.Type TypeOfStruct = typeof(System.ValueType);
		public static System.Type TypeOfRectTransform = typeof(UnityEngine.RectTransform);

		public static System.Type TypeOfTransform = typeof(UnityEngine.Transform);
        public static System.Type TypeOfGameObject = typeof(UnityEngine.GameObject);

        public static System.Type TypeOfIEnumerator = typeof(System.Collections.IEnumerator);

        /// <summary>
        /// System.Array is the base of every array type, so byte[] equals TypeOfByteArray but only
        /// relates to this field through inheritance checks.
        /// </summary>
        public static System.Type TypeOfArray = typeof(System.Array);
        public static System.Type TypeOfByteArray = typeof(System.Byte[]);
        public static System.Type TypeOfBoolArray = typeof(System.Boolean[]);
        public static System.Type TypeOfCharArray = typeof(System.Char[]);
        public static System.Type TypeOfStringArray = typeof(System.String[]);
        public static System.Type TypeOfObjectArray = typeof(System.Object[]);

        /// <summary>
        /// Open generic definition, so typeof(int?) is not equal to it. Only
        /// typeof(int?).GetGenericTypeDefinition() is.
        /// </summary>
        public static System.Type TypeofGenericNullObject = typeof(System.Nullable<>);
        /// <summary>
        /// Matches MethodInfo.ReturnType for methods that return nothing.
        /// </summary>
        public static System.Type TypeOfVoid = typeof(void);
        public static System.Type TypeOfAssetBundle = typeof(UnityEngine.AssetBundle);

        /// <summary>
        /// Project data types from Game.BussinessData, kept beside the built-in ones so they can be
        /// compared the same way.
        /// </summary>
        public static System.Type TypeOfDynamicValue = typeof(Game.BussinessData.DynamicValueInfo);
        public static System.Type TypeOfRange = typeof(Game.BussinessData.RangeInfo);
        /// <summary>
        /// Closed constructed types match only exactly. List&lt;List&lt;List&lt;int&gt;&gt;&gt; is
        /// a distinct Type from List&lt;List&lt;int&gt;&gt; or List&lt;int&gt;, so each nesting
        /// depth and element type needs its own field.
        /// </summary>
        public static System.Type TypeOfListListListInt = typeof(System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<System.Int32>>>);
        public static System.Type TypeOfListListListFloat = typeof(System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<System.Single>>>);
        public static System.Type TypeOfListListListString = typeof(System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<System.String>>>);
        public static System.Type TypeOfListListInt = typeof(System.Collections.Generic.List<System.Collections.Generic.List<System.Int32>>);
        public static System.Type TypeOfListListFloat = typeof(System.Collections.Generic.List<System.Collections.Generic.List<System.Single>>);
        public static System.Type TypeOfListListString = typeof(System.Collections.Generic.List<System.Collections.Generic.List<System.String>>);
        public static System.Type TypeOfListInt = typeof(System.Collections.Generic.List<System.Int32>);
        public static System.Type TypeOfListFloat = typeof(System.Collections.Generic.List<System.Single>);
        public static System.Type TypeOfListString = typeof(System.Collections.Generic.List<System.String>);
        /// <summary>
        /// Jagged arrays, whose elements are arrays. A rectangular int[,] is a different Type and
        /// will not equal this field.
        /// </summary>
        public static System.Type TypeOfArrayArrayInt = typeof(System.Int32[][]);
        public static System.Type TypeOfArrayArrayFloat = typeof(System.Single[][]);
        public static System.Type TypeOfArrayArrayString = typeof(System.String[][]);
        /// <summary>
        /// Exact Dictionary&lt;string, object&gt;. A dictionary with any other key or value type
        /// fails equality against this field.
        /// </summary>
        public static System.Type TypeOfDictionaryStringObject = typeof(System.Collections.Generic.Dictionary<System.String, System.Object>);
        public static System.Type TypeOfListDictionaryStringObject = typeof(System.Collections.Generic.List<System.Collections.Generic.Dictionary<System.String, System.Object>>);
        /// <summary>
        /// Open definitions for Dictionary and List. Comparing a closed type's
        /// GetGenericTypeDefinition() to these matches every element type, for example
        /// List&lt;int&gt; and List&lt;string&gt; alike.
        /// </summary>
        public static System.Type TypeOfDictionaryGen = typeof(System.Collections.Generic.Dictionary<,>);
        public static System.Type TypeOfListGen = typeof(System.Collections.Generic.List<>);
    }
}
