// Stand-in for ToLua's TypeTraits<T>: the check used for T when an overload is picked; wraps and the delegate
// factory install their own (enums, delegates), otherwise the general TypeChecker rule applies.
using System;

namespace LuaInterface
{
    public static class TypeTraits<T>
    {
        public static Func<IntPtr, int, bool> Check = DefaultCheck;

        public static void Init(Func<IntPtr, int, bool> check)
        {
            if (check != null) Check = check;
        }

        static bool DefaultCheck(IntPtr L, int pos) => TypeChecker.CheckType(typeof(T), L, pos);
    }
}
