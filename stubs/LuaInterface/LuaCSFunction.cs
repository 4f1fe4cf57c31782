// Stand-in for ToLua's LuaCSFunction: a C# function callable from Lua; it gets the Lua state's handle.
using System;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);
}
