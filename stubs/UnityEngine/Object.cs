// Stand-in for Unity's UnityEngine.Object: the base of every engine object. Keeps a name and an instance id,
// compares equal to null once destroyed, and clones (Instantiate) and destroys (Destroy, at the end of the
// frame) objects and whole GameObject hierarchies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceId;

        [NonSerialized] private int m_InstanceID = ++s_NextInstanceId;
        [NonSerialized] internal bool m_Destroyed;
        private string m_Name;
        private HideFlags m_HideFlags;

        public string name
        {
            get
            {
                var component = this as Component;
                if (component != null && component.m_GameObject != null) return component.m_GameObject.name;
                return m_Name ?? string.Empty;
            }
            set
            {
                var component = this as Component;
                if (component != null && component.m_GameObject != null) component.m_GameObject.name = value;
                else m_Name = value;
            }
        }

        public HideFlags hideFlags { get { return m_HideFlags; } set { m_HideFlags = value; } }

        public int GetInstanceID() { return m_InstanceID; }

        public override int GetHashCode() { return m_InstanceID; }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return CompareObjects(this, other as Object);
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        private static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }

        private static bool CompareObjects(Object lhs, Object rhs)
        {
            bool lhsNull = ReferenceEquals(lhs, null);
            bool rhsNull = ReferenceEquals(rhs, null);
            if (lhsNull && rhsNull) return true;
            if (rhsNull) return !IsAlive(lhs);
            if (lhsNull) return !IsAlive(rhs);
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y) { return CompareObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareObjects(x, y); }
        public static implicit operator bool(Object exists) { return IsAlive(exists); }

        /// <summary>Sends a message (a MonoBehaviour's or a ScriptableObject's); an exception is logged, as the engine
        /// does, and the frame goes on.</summary>
        internal object Send(MethodInfo method)
        {
            if (method == null) return null;
            try
            {
                return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e, this);
                return null;
            }
        }

        // ---- Destroy ----

        /// <summary>Destroys at the end of the current frame (or of the frame t seconds later).</summary>
        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            PlayerLoop.ScheduleDestroy(obj, t);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>
        /// allowDestroyingAssets is ignored and the object is destroyed at once either way, unlike
        /// Unity, which refuses to destroy an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyNow(obj); }

        public static void DestroyImmediate(Object obj) { DestroyNow(obj); }

        internal static void DestroyNow(Object obj)
        {
            if (!IsAlive(obj)) return;
            var go = obj as GameObject;
            if (go != null)
            {
                go.DestroyHierarchy();
                return;
            }
            var component = obj as Component;
            if (component != null)
            {
                component.DestroyComponent();
                return;
            }
            obj.m_Destroyed = true;
        }

        /// <summary>Nothing unloads scenes here, so every object already outlives a scene load.</summary>
        public static void DontDestroyOnLoad(Object target) { }

        // ---- Instantiate ----

        public static Object Instantiate(Object original)
        {
            return CloneWithPlacement(original, null, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return CloneWithPlacement(original, parent, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return CloneWithPlacement(original, parent, instantiateInWorldSpace, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return CloneWithPlacement(original, null, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return CloneWithPlacement(original, parent, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneWithPlacement(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CloneWithPlacement(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)CloneWithPlacement(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)CloneWithPlacement(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)CloneWithPlacement(original, parent, true, position, rotation);
        }

        private static Object CloneWithPlacement(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");

            GameObject sourceGo = original as GameObject ?? (original as Component)?.m_GameObject;
            if (sourceGo == null)
            {
                var map = new Dictionary<Object, Object>();
                var copy = CloneObject(original, map);
                CopyFields(original, copy, map);
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }

            var objectMap = new Dictionary<Object, Object>();
            GameObject clone = sourceGo.CloneTree(objectMap);
            foreach (var pair in objectMap)
            {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, objectMap);
            }
            clone.name = sourceGo.name + "(Clone)";

            Transform src = sourceGo.transform, dst = clone.transform;
            if (position.HasValue)
            {
                dst.SetParent(parent, false);
                dst.position = position.Value;
                dst.rotation = rotation.Value;
            }
            else if (parent == null || worldStays)
            {
                Vector3 worldPos = src.position;
                Quaternion worldRot = src.rotation;
                dst.SetParent(parent, false);
                dst.position = worldPos;
                dst.rotation = worldRot;
            }
            else
            {
                dst.SetParent(parent, false);
            }

            clone.RegisterTree();
            clone.SendActivation();
            return original is Component ? objectMap[original] : clone;
        }

        internal static Object CloneObject(Object original, Dictionary<Object, Object> map)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            map[original] = copy;
            return copy;
        }

        private static readonly Dictionary<Type, FieldInfo[]> s_CopiedFields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// The fields a clone takes over: every field of the stand-in engine types (their serialized state) and the
        /// public or [SerializeField] fields of game types, less [NonSerialized] ones.
        /// </summary>
        private static FieldInfo[] CopiedFields(Type type)
        {
            FieldInfo[] fields;
            if (s_CopiedFields.TryGetValue(type, out fields)) return fields;
            var list = new List<FieldInfo>();
            Assembly engine = typeof(Object).Assembly;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (t.Assembly != engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    list.Add(f);
                }
            }
            fields = list.ToArray();
            s_CopiedFields[type] = fields;
            return fields;
        }

        /// <summary>A game component of a loaded prefab, as Unity deserializes it: its serialized lists and arrays are
        /// empty, never null.</summary>
        internal static void EmptySerializedLists(Object obj)
        {
            foreach (var f in CopiedFields(obj.GetType()))
            {
                if (f.DeclaringType.Assembly == typeof(Object).Assembly || f.GetValue(obj) != null) continue;
                if (f.FieldType.IsArray) f.SetValue(obj, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(obj, Activator.CreateInstance(f.FieldType));
            }
        }

        private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            foreach (var f in CopiedFields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), map));
        }

        /// <summary>References into the cloned hierarchy point at the clones; arrays and lists are copied.</summary>
        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            var obj = value as Object;
            if (obj != null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : value;
            }
            var array = value as Array;
            if (array != null && array.Rank == 1)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var source = (IList)value;
                var copy = (IList)Activator.CreateInstance(type, source.Count);
                foreach (var item in source) copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }
    }
}
