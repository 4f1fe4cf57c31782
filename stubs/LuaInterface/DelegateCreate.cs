// Stand-in for ToLua's DelegateCreate: makes a C# delegate that runs a Lua function (with self when flag is true).
using System;

namespace LuaInterface
{
    public delegate Delegate DelegateCreate(LuaFunction func, LuaTable self, bool flag);
}
