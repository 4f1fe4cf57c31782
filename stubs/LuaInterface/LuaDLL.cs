// Stand-in for ToLua's LuaDLL: the Lua C API calls the wraps make, handed on to KeraLua's Lua 5.4. Errors are
// not raised across C# frames: luaL_throw / toluaL_exception record the message, and the function's Lua-side
// wrapper raises it as a Lua error when the C# function returns.
using System;
using KeraLua;

namespace LuaInterface
{
    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L) => LuaState.LuaOf(L).GetTop();

        public static void lua_pushnumber(IntPtr L, double n) => LuaState.LuaOf(L).PushNumber(n);

        public static void lua_pushinteger(IntPtr L, long n) => LuaState.LuaOf(L).PushInteger(n);

        public static void lua_pushboolean(IntPtr L, bool value) => LuaState.LuaOf(L).PushBoolean(value);

        public static void lua_pushstring(IntPtr L, string str) => LuaState.LuaOf(L).PushString(str);

        public static void lua_pushlightuserdata(IntPtr L, IntPtr udata) => LuaState.LuaOf(L).PushLightUserData(udata);

        // An enum userdata reads as its number, so wraps that read an enum with lua_tonumber see its value.
        public static double lua_tonumber(IntPtr L, int idx)
        {
            Lua lua = LuaState.LuaOf(L);
            if (lua.Type(idx) == LuaType.UserData && ToLua.ToObject(L, idx) is Enum e) return Convert.ToDouble(e);
            return lua.ToNumber(idx);
        }

        public static bool lua_toboolean(IntPtr L, int idx) => LuaState.LuaOf(L).ToBoolean(idx);

        public static int lua_isuserdata(IntPtr L, int idx) => LuaState.LuaOf(L).IsUserData(idx) ? 1 : 0;

        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.LuaOf(L);
            if (lua.Type(stackPos) == LuaType.Number || ToLua.ToObject(L, stackPos) is Enum) return lua_tonumber(L, stackPos);
            throw new LuaException(string.Format("bad argument #{0} (number expected, got {1})", stackPos, ToLua.LuaTypeName(lua, stackPos)));
        }

        public static bool luaL_checkboolean(IntPtr L, int stackPos)
        {
            Lua lua = LuaState.LuaOf(L);
            if (lua.Type(stackPos) == LuaType.Boolean) return lua.ToBoolean(stackPos);
            throw new LuaException(string.Format("bad argument #{0} (boolean expected, got {1})", stackPos, ToLua.LuaTypeName(lua, stackPos)));
        }

        // Reports message as a Lua error once the calling C# function returns.
        public static int luaL_throw(IntPtr L, string message)
        {
            LuaState.Get(L).pendingError = message;
            return 0;
        }

        public static int toluaL_exception(IntPtr L, Exception e)
        {
            while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            return luaL_throw(L, e.Message);
        }

        // o is what the getter/setter read from slot 1: when it is null the message names the nil index.
        public static int toluaL_exception(IntPtr L, Exception e, object o, string msg)
        {
            if (o == null && msg != null) return luaL_throw(L, msg);
            return toluaL_exception(L, e);
        }
    }
}
