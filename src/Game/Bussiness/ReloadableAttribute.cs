using System;

namespace Game.Bussiness
{
    /// <summary>
    /// Marks a controller whose state is rebuilt when Lua reloads (OnLuaReload).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ReloadableAttribute : Attribute
    {
    }
}
