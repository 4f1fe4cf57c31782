using LuaInterface;

namespace Game.Logic
{
    /// <summary>Holds a Lua table (a script-side manager) for C# to call its methods as table:name(...).</summary>
    public class LuaTableProxy
    {
        public readonly LuaTable table;

        public LuaTableProxy(LuaTable table)
        {
            this.table = table;
        }

        public void Call(string name)
        {
            LuaFunction f = table.GetLuaFunction(name);
            if (f != null) f.Call(table);
        }
    }
}
