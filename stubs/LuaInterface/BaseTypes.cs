// Stand-in for ToLua's wraps of its base types, as a wrap hands them to Lua: an array has Length, a List<T> and a
// Dictionary<K, V> Count; items are got and set with obj[index] (from 0, as in C#) or obj[key]; a dictionary
// answers ContainsKey; each gives GetEnumerator(), whose MoveNext() and Current walk it (a dictionary's Current
// has Key and Value).
using System;
using System.Collections;
using System.Collections.Generic;

namespace LuaInterface
{
    static class BaseTypes
    {
        public static void Register(LuaState L)
        {
            L.BeginClass(typeof(Array), null);
            L.RegVar("Length", get_Count, null);
            RegItems(L);
            L.EndClass();
            L.BeginClass(typeof(List<>), null);
            L.RegVar("Count", get_Count, null);
            RegItems(L);
            L.EndClass();
            L.BeginClass(typeof(Dictionary<,>), null);
            L.RegVar("Count", get_Count, null);
            L.RegFunction("ContainsKey", ContainsKey);
            RegItems(L);
            L.EndClass();
            L.BeginClass(typeof(IEnumerator), null);
            L.RegFunction("MoveNext", MoveNext);
            L.RegVar("Current", get_Current, null);
            L.EndClass();
            L.BeginClass(typeof(DictionaryEntry), null);
            L.RegVar("Key", get_Key, null);
            L.RegVar("Value", get_Value, null);
            L.EndClass();
        }

        // obj[k] and obj[k] = v reach .geti / .seti when k names no member.
        static void RegItems(LuaState L)
        {
            L.RegFunction(".geti", get_Item);
            L.RegFunction(".seti", set_Item);
            L.RegFunction("GetEnumerator", GetEnumerator);
        }

        // The element type of an array; the type arguments (key, value) of a list or dictionary.
        static Type[] ItemTypes(object o) => o is Array a ? new[] { a.GetType().GetElementType() } : o.GetType().GetGenericArguments();

        static int get_Count(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, ((ICollection)ToLua.CheckObject(L, 1, typeof(ICollection))).Count);
            return 1;
        }

        static int get_Item(IntPtr L)
        {
            object o = ToLua.ToObject(L, 1);
            if (o is IDictionary d) ToLua.Push(L, d[ToLua.ToType(L, 2, ItemTypes(o)[0], true)]);
            else ToLua.Push(L, ((IList)o)[(int)LuaDLL.luaL_checknumber(L, 2)]);
            return 1;
        }

        static int set_Item(IntPtr L)
        {
            object o = ToLua.ToObject(L, 1);
            Type[] types = ItemTypes(o);
            if (o is IDictionary d) d[ToLua.ToType(L, 2, types[0], true)] = ToLua.ToType(L, 3, types[1], true);
            else ((IList)o)[(int)LuaDLL.luaL_checknumber(L, 2)] = ToLua.ToType(L, 3, types[0], true);
            return 0;
        }

        static int ContainsKey(IntPtr L)
        {
            ToLua.CheckArgsCount(L, 2);
            object o = ToLua.CheckObject(L, 1, typeof(IDictionary));
            LuaDLL.lua_pushboolean(L, ((IDictionary)o).Contains(ToLua.ToType(L, 2, ItemTypes(o)[0], true)));
            return 1;
        }

        static int GetEnumerator(IntPtr L)
        {
            object o = ToLua.CheckObject(L, 1, typeof(IEnumerable));
            ToLua.Push(L, o is IDictionary d ? d.GetEnumerator() : ((IEnumerable)o).GetEnumerator());
            return 1;
        }

        static int MoveNext(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, ((IEnumerator)ToLua.CheckObject(L, 1, typeof(IEnumerator))).MoveNext());
            return 1;
        }

        static int get_Current(IntPtr L)
        {
            ToLua.Push(L, ((IEnumerator)ToLua.CheckObject(L, 1, typeof(IEnumerator))).Current);
            return 1;
        }

        static int get_Key(IntPtr L)
        {
            ToLua.Push(L, ((DictionaryEntry)ToLua.CheckObject(L, 1, typeof(DictionaryEntry))).Key);
            return 1;
        }

        static int get_Value(IntPtr L)
        {
            ToLua.Push(L, ((DictionaryEntry)ToLua.CheckObject(L, 1, typeof(DictionaryEntry))).Value);
            return 1;
        }
    }
}
