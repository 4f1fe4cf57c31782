// Stand-in for ToLua's LuaFunction: a Lua function called from C#; a Lua error becomes a LuaException.
using System;
using System.Collections.Generic;
using KeraLua;

namespace LuaInterface
{
    public class LuaFunction : LuaBaseRef
    {
        struct Frame
        {
            public int oldTop;
            public int cursor;
        }

        readonly Stack<Frame> frames = new Stack<Frame>();

        public LuaFunction(int reference, LuaState state) : base(reference, state) { }

        Lua lua => luaState.Lua;
        IntPtr L => luaState.L;

        public void BeginPCall()
        {
            luaState.CheckTop();
            frames.Push(new Frame { oldTop = lua.GetTop() });
            // The message handler pushed under the function only turns the error into a string, so
            // a LuaException raised here carries no Lua stack traceback, unlike ToLua's, whose
            // pcall handler adds one.
            luaState.PushRef(luaState.msghRef);
            Push();
        }

        public void Push(object o) => ToLua.Push(L, o);

        public void PushArgs(object[] args)
        {
            if (args == null) return;
            foreach (object o in args) ToLua.Push(L, o);
        }

        public void PCall()
        {
            Frame f = frames.Pop();
            int nargs = lua.GetTop() - f.oldTop - 2;
            if (lua.PCall(nargs, -1, f.oldTop + 1) != LuaStatus.OK)
            {
                frames.Push(f);
                luaState.ThrowTop(f.oldTop);
            }
            f.cursor = f.oldTop + 2;
            frames.Push(f);
        }

        public void EndPCall()
        {
            if (frames.Count == 0) return;
            lua.SetTop(frames.Pop().oldTop);
        }

        int Next()
        {
            Frame f = frames.Pop();
            int idx = f.cursor++;
            frames.Push(f);
            return idx;
        }

        public T CheckValue<T>() => (T)ToLua.ToType(L, Next(), typeof(T), true);

        public object CheckValue(Type t) => ToLua.ToType(L, Next(), t, true);

        public string CheckString() => (string)ToLua.ToType(L, Next(), typeof(string), true);

        public LuaTable CheckLuaTable() => (LuaTable)ToLua.ToType(L, Next(), typeof(LuaTable), true);

        public LuaFunction CheckLuaFunction() => (LuaFunction)ToLua.ToType(L, Next(), typeof(LuaFunction), true);

        public object CheckObject(Type t) => ToLua.ToType(L, Next(), t, true);

        public T CheckDelegate<T>() where T : class => (T)ToLua.ToType(L, Next(), typeof(T), true);

        public void Call()
        {
            BeginPCall();
            try { PCall(); }
            finally { EndPCall(); }
        }

        public object[] Call(params object[] args) => LazyCall(args);

        public object[] LazyCall(params object[] args)
        {
            BeginPCall();
            try
            {
                PushArgs(args);
                PCall();
                int first = frames.Peek().cursor;
                int n = lua.GetTop() - first + 1;
                object[] ret = new object[n];
                for (int i = 0; i < n; i++) ret[i] = ToLua.ToVarObject(L, first + i);
                return ret;
            }
            finally { EndPCall(); }
        }

        public void Call<T1>(T1 arg1)
        {
            BeginPCall();
            try { Push(arg1); PCall(); }
            finally { EndPCall(); }
        }

        public void Call<T1, T2>(T1 arg1, T2 arg2)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); PCall(); }
            finally { EndPCall(); }
        }

        public void Call<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); Push(arg3); PCall(); }
            finally { EndPCall(); }
        }

        public void Call<T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); Push(arg3); Push(arg4); PCall(); }
            finally { EndPCall(); }
        }

        public void Call<T1, T2, T3, T4, T5>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); Push(arg3); Push(arg4); Push(arg5); PCall(); }
            finally { EndPCall(); }
        }

        public void Call<T1, T2, T3, T4, T5, T6>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); Push(arg3); Push(arg4); Push(arg5); Push(arg6); PCall(); }
            finally { EndPCall(); }
        }

        public void Call<T1, T2, T3, T4, T5, T6, T7>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); Push(arg3); Push(arg4); Push(arg5); Push(arg6); Push(arg7); PCall(); }
            finally { EndPCall(); }
        }

        public void Call<T1, T2, T3, T4, T5, T6, T7, T8>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); Push(arg3); Push(arg4); Push(arg5); Push(arg6); Push(arg7); Push(arg8); PCall(); }
            finally { EndPCall(); }
        }

        public void Call<T1, T2, T3, T4, T5, T6, T7, T8, T9>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8, T9 arg9)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); Push(arg3); Push(arg4); Push(arg5); Push(arg6); Push(arg7); Push(arg8); Push(arg9); PCall(); }
            finally { EndPCall(); }
        }

        public R1 Invoke<R1>()
        {
            BeginPCall();
            try {  PCall(); return CheckValue<R1>(); }
            finally { EndPCall(); }
        }

        public R1 Invoke<T1, R1>(T1 arg1)
        {
            BeginPCall();
            try { Push(arg1); PCall(); return CheckValue<R1>(); }
            finally { EndPCall(); }
        }

        public R1 Invoke<T1, T2, R1>(T1 arg1, T2 arg2)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); PCall(); return CheckValue<R1>(); }
            finally { EndPCall(); }
        }

        public R1 Invoke<T1, T2, T3, R1>(T1 arg1, T2 arg2, T3 arg3)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); Push(arg3); PCall(); return CheckValue<R1>(); }
            finally { EndPCall(); }
        }

        public R1 Invoke<T1, T2, T3, T4, R1>(T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); Push(arg3); Push(arg4); PCall(); return CheckValue<R1>(); }
            finally { EndPCall(); }
        }

        public R1 Invoke<T1, T2, T3, T4, T5, R1>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); Push(arg3); Push(arg4); Push(arg5); PCall(); return CheckValue<R1>(); }
            finally { EndPCall(); }
        }

        public R1 Invoke<T1, T2, T3, T4, T5, T6, R1>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); Push(arg3); Push(arg4); Push(arg5); Push(arg6); PCall(); return CheckValue<R1>(); }
            finally { EndPCall(); }
        }

        public R1 Invoke<T1, T2, T3, T4, T5, T6, T7, R1>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); Push(arg3); Push(arg4); Push(arg5); Push(arg6); Push(arg7); PCall(); return CheckValue<R1>(); }
            finally { EndPCall(); }
        }

        public R1 Invoke<T1, T2, T3, T4, T5, T6, T7, T8, R1>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); Push(arg3); Push(arg4); Push(arg5); Push(arg6); Push(arg7); Push(arg8); PCall(); return CheckValue<R1>(); }
            finally { EndPCall(); }
        }

        public R1 Invoke<T1, T2, T3, T4, T5, T6, T7, T8, T9, R1>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8, T9 arg9)
        {
            BeginPCall();
            try { Push(arg1); Push(arg2); Push(arg3); Push(arg4); Push(arg5); Push(arg6); Push(arg7); Push(arg8); Push(arg9); PCall(); return CheckValue<R1>(); }
            finally { EndPCall(); }
        }

        public Delegate ToDelegate<T>() => LuaDelegateFactory.Create(typeof(T), this, null);

        public override string ToString() => "function:" + reference;
    }
}
