// Stand-in for ToLua's LuaArrayTable: the array part of a Lua table, read once into C#.
using System.Collections;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaArrayTable : IEnumerable<object>
    {
        readonly object[] items;

        public LuaArrayTable(object[] items) { this.items = items; }

        public LuaArrayTable(LuaTable table) : this(table.ToArray()) { }

        public int Length => items.Length;

        public object this[int index] => items[index - 1];

        public IEnumerator<object> GetEnumerator() => ((IEnumerable<object>)items).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
