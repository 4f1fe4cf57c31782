// Stand-in for ToLua's TypeChecker: tells whether a Lua stack slot can be read as a C# type (used to pick an overload).

using System;
using System.Collections.Generic;
using KeraLua;

namespace LuaInterface
{
    public static class TypeChecker
    {
        public static bool CheckTypes<T1>(IntPtr L, int begin) => TypeTraits<T1>.Check(L, begin + 0);

        public static bool CheckTypes<T1, T2>(IntPtr L, int begin) => TypeTraits<T1>.Check(L, begin + 0) && TypeTraits<T2>.Check(L, begin + 1);

        public static bool CheckTypes<T1, T2, T3>(IntPtr L, int begin) => TypeTraits<T1>.Check(L, begin + 0) && TypeTraits<T2>.Check(L, begin + 1) && TypeTraits<T3>.Check(L, begin + 2);

        public static bool CheckTypes<T1, T2, T3, T4>(IntPtr L, int begin) => TypeTraits<T1>.Check(L, begin + 0) && TypeTraits<T2>.Check(L, begin + 1) && TypeTraits<T3>.Check(L, begin + 2) && TypeTraits<T4>.Check(L, begin + 3);

        public static bool CheckTypes<T1, T2, T3, T4, T5>(IntPtr L, int begin) => TypeTraits<T1>.Check(L, begin + 0) && TypeTraits<T2>.Check(L, begin + 1) && TypeTraits<T3>.Check(L, begin + 2) && TypeTraits<T4>.Check(L, begin + 3) && TypeTraits<T5>.Check(L, begin + 4);

        public static bool CheckTypes<T1, T2, T3, T4, T5, T6>(IntPtr L, int begin) => TypeTraits<T1>.Check(L, begin + 0) && TypeTraits<T2>.Check(L, begin + 1) && TypeTraits<T3>.Check(L, begin + 2) && TypeTraits<T4>.Check(L, begin + 3) && TypeTraits<T5>.Check(L, begin + 4) && TypeTraits<T6>.Check(L, begin + 5);

        public static bool CheckTypes<T1, T2, T3, T4, T5, T6, T7>(IntPtr L, int begin) => TypeTraits<T1>.Check(L, begin + 0) && TypeTraits<T2>.Check(L, begin + 1) && TypeTraits<T3>.Check(L, begin + 2) && TypeTraits<T4>.Check(L, begin + 3) && TypeTraits<T5>.Check(L, begin + 4) && TypeTraits<T6>.Check(L, begin + 5) && TypeTraits<T7>.Check(L, begin + 6);

        public static bool CheckTypes<T1, T2, T3, T4, T5, T6, T7, T8>(IntPtr L, int begin) => TypeTraits<T1>.Check(L, begin + 0) && TypeTraits<T2>.Check(L, begin + 1) && TypeTraits<T3>.Check(L, begin + 2) && TypeTraits<T4>.Check(L, begin + 3) && TypeTraits<T5>.Check(L, begin + 4) && TypeTraits<T6>.Check(L, begin + 5) && TypeTraits<T7>.Check(L, begin + 6) && TypeTraits<T8>.Check(L, begin + 7);

        public static bool CheckTypes<T1, T2, T3, T4, T5, T6, T7, T8, T9>(IntPtr L, int begin) => TypeTraits<T1>.Check(L, begin + 0) && TypeTraits<T2>.Check(L, begin + 1) && TypeTraits<T3>.Check(L, begin + 2) && TypeTraits<T4>.Check(L, begin + 3) && TypeTraits<T5>.Check(L, begin + 4) && TypeTraits<T6>.Check(L, begin + 5) && TypeTraits<T7>.Check(L, begin + 6) && TypeTraits<T8>.Check(L, begin + 7) && TypeTraits<T9>.Check(L, begin + 8);

        public static bool CheckParamsType<T>(IntPtr L, int begin, int count)
        {
            for (int i = 0; i < count; i++)
                if (!TypeTraits<T>.Check(L, begin + i)) return false;
            return true;
        }

        public static bool CheckParamsType(Type t, IntPtr L, int begin, int count)
        {
            for (int i = 0; i < count; i++)
                if (!CheckType(t, L, begin + i)) return false;
            return true;
        }

        // An enum travels as userdata holding the enum value; a plain number is taken as well.
        public static bool CheckEnumType(Type t, IntPtr L, int pos)
        {
            Lua lua = LuaState.LuaOf(L);
            LuaType lt = lua.Type(pos);
            if (lt == LuaType.Number) return true;
            return lt == LuaType.UserData && ToLua.ToObject(L, pos) is object o && o.GetType() == t;
        }

        public static bool CheckDelegateType(Type t, IntPtr L, int pos)
        {
            LuaType lt = LuaState.LuaOf(L).Type(pos);
            if (lt == LuaType.Nil || lt == LuaType.Function) return true;
            return lt == LuaType.UserData && t.IsInstanceOfType(ToLua.ToObject(L, pos));
        }

        public static bool CheckType(Type t, IntPtr L, int pos)
        {
            if (t == typeof(object)) return true;
            Lua lua = LuaState.LuaOf(L);
            Type under = Nullable.GetUnderlyingType(t);
            Type target = under ?? t;
            switch (lua.Type(pos))
            {
                case LuaType.Nil:
                case LuaType.None:
                    return !t.IsValueType || under != null;
                case LuaType.Number:
                    return ToLua.IsNumeric(target) || target.IsEnum || ToLua.numberReaders.ContainsKey(target);
                case LuaType.Boolean:
                    return target == typeof(bool);
                case LuaType.String:
                    return target == typeof(string) || target == typeof(byte[]) || target == typeof(char[]);
                case LuaType.Table:
                    return target.IsAssignableFrom(typeof(LuaTable)) || ToLua.tableReaders.ContainsKey(target) || target.IsArray
                        || target.IsGenericType && target.GetGenericTypeDefinition() == typeof(List<>);
                case LuaType.Function:
                    return target.IsAssignableFrom(typeof(LuaFunction)) || typeof(Delegate).IsAssignableFrom(target);
                case LuaType.UserData:
                    object o = ToLua.ToObject(L, pos);
                    return o != null && target.IsInstanceOfType(o);
                case LuaType.LightUserData:
                    return target == typeof(IntPtr);
            }
            return false;
        }
    }
}
