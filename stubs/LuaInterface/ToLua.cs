// Stand-in for ToLua's ToLua class: moves values between the Lua stack (KeraLua) and C#. Numbers, strings and
// booleans map to Lua values, tables and functions to LuaTable/LuaFunction, enums and other C# objects to
// userdata with the metatable of their nearest registered type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public static partial class ToLua
    {
        // Engine value types travel as Lua tables ({x=,y=,z=}); the readers/pushers for them are filled in ToLua.Unity.cs.
        internal static readonly Dictionary<Type, Func<IntPtr, int, object>> tableReaders = new Dictionary<Type, Func<IntPtr, int, object>>();
        internal static readonly Dictionary<Type, Func<IntPtr, int, object>> numberReaders = new Dictionary<Type, Func<IntPtr, int, object>>();
        internal static readonly Dictionary<Type, Action<IntPtr, object>> valuePushers = new Dictionary<Type, Action<IntPtr, object>>();

        static ToLua() { InitValueTypes(); }

        static partial void InitValueTypes();

        // ---- push ----
        public static void Push(IntPtr L, object o)
        {
            Lua lua = LuaState.LuaOf(L);
            switch (o)
            {
                case null: lua.PushNil(); return;
                case string s: lua.PushString(s); return;
                case bool b: lua.PushBoolean(b); return;
                case int i: lua.PushInteger(i); return;
                case long l: lua.PushInteger(l); return;
                case double d: lua.PushNumber(d); return;
                case float f: lua.PushNumber(f); return;
                case short v: lua.PushInteger(v); return;
                case ushort v: lua.PushInteger(v); return;
                case byte v: lua.PushInteger(v); return;
                case sbyte v: lua.PushInteger(v); return;
                case uint v: lua.PushInteger(v); return;
                case ulong v: lua.PushInteger((long)v); return;
                case char v: lua.PushInteger(v); return;
                case decimal v: lua.PushNumber((double)v); return;
                case LuaBaseRef r: r.Push(L); return;
            }
            if (IsDestroyed(o))
            {
                lua.PushNil();
                return;
            }
            if (valuePushers.TryGetValue(o.GetType(), out Action<IntPtr, object> push))
            {
                push(L, o);
                return;
            }
            LuaState.Get(L).PushObject(lua, o);
        }

        public static void PushObject(IntPtr L, object o) => Push(L, o);

        public static void PushSealed<T>(IntPtr L, T o) => Push(L, o);

        public static void PushValue<T>(IntPtr L, T o) where T : struct => Push(L, o);

        // ---- read ----
        public static object ToObject(IntPtr L, int stackPos)
        {
            LuaState.Get(L).TryGetObject(LuaState.LuaOf(L), stackPos, out object o);
            return o;
        }

        public static object ToVarObject(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.LuaOf(L);
            switch (lua.Type(stackPos))
            {
                case LuaType.Number: return lua.ToNumber(stackPos);
                case LuaType.String: return lua.ToString(stackPos, false);
                case LuaType.Boolean: return lua.ToBoolean(stackPos);
                case LuaType.Table: return new LuaTable(LuaState.Get(L).MakeRef(lua, stackPos), LuaState.Get(L));
                case LuaType.Function: return new LuaFunction(LuaState.Get(L).MakeRef(lua, stackPos), LuaState.Get(L));
                case LuaType.UserData: return ToObject(L, stackPos);
                case LuaType.LightUserData: return lua.ToUserData(stackPos);
                default: return null;
            }
        }

        public static object ToVarObject(IntPtr L, int stackPos, Type t) => ToType(L, stackPos, t, false);

        public static object CheckObject(IntPtr L, int stackPos, Type type) => ToType(L, stackPos, type, true);

        public static object CheckObject<T>(IntPtr L, int stackPos) => ToType(L, stackPos, typeof(T), true);

        public static T CheckValue<T>(IntPtr L, int stackPos) => (T)ToType(L, stackPos, typeof(T), true);

        public static string ToString(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.LuaOf(L);
            LuaType t = lua.Type(stackPos);
            if (t == LuaType.String || t == LuaType.Number) return lua.ToString(stackPos, false);
            if (t == LuaType.UserData) return ToObject(L, stackPos)?.ToString();
            return null;
        }

        public static string CheckString(IntPtr L, int stackPos) => (string)ToType(L, stackPos, typeof(string), true);

        public static LuaTable CheckLuaTable(IntPtr L, int stackPos) => (LuaTable)ToType(L, stackPos, typeof(LuaTable), true);

        public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos) => (LuaFunction)ToType(L, stackPos, typeof(LuaFunction), true);

        public static LuaTable ToLuaTable(IntPtr L, int stackPos) => (LuaTable)ToType(L, stackPos, typeof(LuaTable), false);

        public static T CheckDelegate<T>(IntPtr L, int stackPos) where T : class => (T)ToType(L, stackPos, typeof(T), true);

        public static T? CheckNullable<T>(IntPtr L, int stackPos) where T : struct => (T?)ToType(L, stackPos, typeof(T?), true);

        public static Type CheckMonoType(IntPtr L, int stackPos) => (Type)ToType(L, stackPos, typeof(Type), true);

        public static byte[] CheckByteBuffer(IntPtr L, int stackPos) => (byte[])ToType(L, stackPos, typeof(byte[]), true);

        public static T[] CheckNumberArray<T>(IntPtr L, int stackPos) => (T[])ToType(L, stackPos, typeof(T[]), true);

        public static T[] ToNumberArray<T>(IntPtr L, int stackPos) => (T[])ToType(L, stackPos, typeof(T[]), false);

        public static string[] CheckStringArray(IntPtr L, int stackPos) => (string[])ToType(L, stackPos, typeof(string[]), true);

        public static T[] CheckObjectArray<T>(IntPtr L, int stackPos) => (T[])ToType(L, stackPos, typeof(T[]), true);

        public static T[] ToObjectArray<T>(IntPtr L, int stackPos) => (T[])ToType(L, stackPos, typeof(T[]), false);

        public static T[] CheckStructArray<T>(IntPtr L, int stackPos) => (T[])ToType(L, stackPos, typeof(T[]), true);

        public static T[] ToStructArray<T>(IntPtr L, int stackPos) => (T[])ToType(L, stackPos, typeof(T[]), false);

        public static T[] ToParamsNumber<T>(IntPtr L, int stackPos, int count) => ToParams<T>(L, stackPos, count);

        public static object[] ToParamsObject(IntPtr L, int stackPos, int count) => ToParams<object>(L, stackPos, count);

        static T[] ToParams<T>(IntPtr L, int stackPos, int count)
        {
            T[] list = new T[Math.Max(count, 0)];
            for (int i = 0; i < list.Length; i++) list[i] = (T)ToType(L, stackPos + i, typeof(T), true);
            return list;
        }

        // Writes a changed value (a struct method may change itself) back into the userdata's object slot.
        public static void SetBack(IntPtr L, int stackPos, object o) => LuaState.Get(L).SetObject(LuaState.LuaOf(L), stackPos, o);

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int c = LuaState.LuaOf(L).GetTop();
            if (c != count) throw new LuaException(string.Format("no overload for method takes '{0}' arguments", c));
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            object obj = ToObject(L, 1);
            LuaState.LuaOf(L).PushString(obj != null ? obj.ToString() : "null");
            return 1;
        }

        // ---- conversion of one stack slot to a C# type ----
        internal static string LuaTypeName(Lua lua, int idx) => lua.TypeName(lua.Type(idx));

        static Exception Mismatch(Lua lua, int idx, Type t) =>
            new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", idx, t.FullName, LuaTypeName(lua, idx)));

        internal static bool IsNumeric(Type t)
        {
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32:
                case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double:
                case TypeCode.Decimal: case TypeCode.Char:
                    return !t.IsEnum;
            }
            return false;
        }

        internal static object ConvertNumber(Lua lua, int idx, Type t)
        {
            bool isInt = lua.IsInteger(idx);
            double d = lua.ToNumber(idx);
            long l = isInt ? lua.ToInteger(idx) : (long)d;
            if (t.IsEnum) return Enum.ToObject(t, l);
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Byte: return (byte)l;
                case TypeCode.SByte: return (sbyte)l;
                case TypeCode.Int16: return (short)l;
                case TypeCode.UInt16: return (ushort)l;
                case TypeCode.Int32: return (int)l;
                case TypeCode.UInt32: return (uint)l;
                case TypeCode.Int64: return l;
                case TypeCode.UInt64: return (ulong)l;
                case TypeCode.Single: return (float)d;
                case TypeCode.Decimal: return (decimal)d;
                case TypeCode.Char: return (char)l;
                default: return d;
            }
        }

        internal static object ToType(IntPtr L, int idx, Type t, bool check)
        {
            Lua lua = LuaState.LuaOf(L);
            if (t == typeof(object)) return ToVarObject(L, idx);
            Type under = Nullable.GetUnderlyingType(t);
            LuaType lt = lua.Type(idx);
            if (lt == LuaType.Nil || lt == LuaType.None)
            {
                if (!t.IsValueType || under != null) return null;
                if (check) throw Mismatch(lua, idx, t);
                return Activator.CreateInstance(t);
            }
            Type target = under ?? t;
            switch (lt)
            {
                case LuaType.Number:
                    if (IsNumeric(target) || target.IsEnum) return ConvertNumber(lua, idx, target);
                    if (target == typeof(string)) return lua.ToString(idx, false);
                    if (numberReaders.TryGetValue(target, out Func<IntPtr, int, object> num)) return num(L, idx);
                    break;
                case LuaType.Boolean:
                    if (target == typeof(bool)) return lua.ToBoolean(idx);
                    break;
                case LuaType.String:
                    if (target == typeof(string)) return lua.ToString(idx, false);
                    if (target == typeof(byte[])) return lua.ToBuffer(idx, false);
                    if (target == typeof(char[])) return lua.ToString(idx, false).ToCharArray();
                    break;
                case LuaType.Table:
                    if (target.IsAssignableFrom(typeof(LuaTable))) return ToVarObject(L, idx);
                    if (tableReaders.TryGetValue(target, out Func<IntPtr, int, object> reader)) return reader(L, idx);
                    if (target.IsArray) return TableToArray(L, idx, target.GetElementType(), check);
                    if (target.IsGenericType && target.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList list = (IList)Activator.CreateInstance(target);
                        foreach (object o in TableToArray(L, idx, target.GetGenericArguments()[0], check)) list.Add(o);
                        return list;
                    }
                    break;
                case LuaType.Function:
                    if (target.IsAssignableFrom(typeof(LuaFunction))) return ToVarObject(L, idx);
                    if (typeof(Delegate).IsAssignableFrom(target))
                    {
                        LuaFunction func = (LuaFunction)ToVarObject(L, idx);
                        return LuaDelegateFactory.Create(target, func, null);
                    }
                    break;
                case LuaType.UserData:
                    object obj = ToObject(L, idx);
                    if (obj == null || target.IsInstanceOfType(obj)) return obj;
                    if (target.IsEnum && obj is Enum) return Enum.ToObject(target, Convert.ToInt64(obj));
                    if (IsNumeric(target) && obj is Enum) return Convert.ChangeType(Convert.ToInt64(obj), target);
                    break;
                case LuaType.LightUserData:
                    if (target == typeof(IntPtr)) return lua.ToUserData(idx);
                    break;
            }
            if (check) throw Mismatch(lua, idx, t);
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }

        static Array TableToArray(IntPtr L, int idx, Type elem, bool check)
        {
            Lua lua = LuaState.LuaOf(L);
            int abs = lua.AbsIndex(idx);
            int n = lua.RawLen(abs);
            Array arr = Array.CreateInstance(elem, n);
            for (int i = 0; i < n; i++)
            {
                lua.RawGetInteger(abs, i + 1);
                arr.SetValue(ToType(L, lua.GetTop(), elem, check), i);
                lua.Pop(1);
            }
            return arr;
        }
    }
}
