// Stand-in for ToLua's LuaException: a Lua error seen from C#, or an error a wrap reports to Lua.
using System;

namespace LuaInterface
{
    public class LuaException : Exception
    {
        public LuaException(string msg, Exception e = null, int skip = 1) : base(msg, e) { }
    }
}
