// Stand-in for ToLua's DelegateTraits<T>: the factory that turns a Lua function into a T; the generated
// delegate factory installs one per type with Init, otherwise LuaDelegateFactory builds one from T's signature.
using System;

namespace LuaInterface
{
    public static class DelegateTraits<T>
    {
        static Func<LuaFunction, LuaTable, bool, T> create;

        public static void Init(Func<LuaFunction, LuaTable, bool, T> func)
        {
            create = func;
        }

        public static T Create(LuaFunction func)
        {
            if (create != null) return create(func, null, false);
            return (T)(object)LuaDelegateFactory.Build(typeof(T), func, null);
        }

        public static T Create(LuaFunction func, LuaTable self)
        {
            if (create != null) return create(func, self, true);
            return (T)(object)LuaDelegateFactory.Build(typeof(T), func, self);
        }
    }
}
