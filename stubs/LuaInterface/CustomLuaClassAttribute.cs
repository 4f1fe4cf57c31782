// Stand-in for ToLua's CustomLuaClassAttribute: marks a class the wrap generator exports to Lua.
using System;

namespace LuaInterface
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
    public sealed class CustomLuaClassAttribute : Attribute { }
}
