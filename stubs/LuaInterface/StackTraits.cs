// Stand-in for ToLua's StackTraits<T>: how a T is pushed to and read from the Lua stack; wraps may install
// their own Push.
using System;

namespace LuaInterface
{
    public static class StackTraits<T>
    {
        public static Action<IntPtr, T> Push = (L, o) => ToLua.Push(L, o);
        public static Func<IntPtr, int, T> Check = (L, pos) => (T)ToLua.ToType(L, pos, typeof(T), true);
        public static Func<IntPtr, int, T> To = (L, pos) => (T)ToLua.ToType(L, pos, typeof(T), false);

        public static void Init(Action<IntPtr, T> push, Func<IntPtr, int, T> check, Func<IntPtr, int, T> to)
        {
            if (push != null) Push = push;
            if (check != null) Check = check;
            if (to != null) To = to;
        }
    }
}
