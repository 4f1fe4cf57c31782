// Stand-in for ToLua's LuaDictTable: the key/value pairs of a Lua table, read once into C#.
using System.Collections;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaDictTable : IEnumerable<DictionaryEntry>
    {
        readonly List<DictionaryEntry> entries;

        public LuaDictTable(List<DictionaryEntry> entries) { this.entries = entries; }

        public int Count => entries.Count;

        public IEnumerator<DictionaryEntry> GetEnumerator() => entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => entries.GetEnumerator();
    }
}
