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

        /// <summary>Proxy of the script table stored under this global name (table is null when there is none).</summary>
        public LuaTableProxy(string name) : this(GameContext.GetInstance().LuaState[name] as LuaTable)
        {
        }

        /// <summary>A new empty table, to fill with data and hand to the script.</summary>
        public LuaTable GetChunk()
        {
            return GameContext.GetInstance().LuaState.NewTable();
        }

        public void Call(string name)
        {
            LuaFunction f = table.GetLuaFunction(name);
            if (f != null) f.Call(table);
        }
    }
}
