// Stand-in for ToLua's NoToLuaAttribute: marks a member the wrap generator leaves out.
using System;

namespace LuaInterface
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NoToLuaAttribute : Attribute { }
}
