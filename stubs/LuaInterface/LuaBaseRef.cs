// Stand-in for ToLua's LuaBaseRef: a Lua value (table or function) held from C# through a registry reference.
using System;
using KeraLua;

namespace LuaInterface
{
    public abstract class LuaBaseRef : IDisposable
    {
        public string name = null;
        protected int reference = -1;
        protected LuaState luaState;

        protected LuaBaseRef(int reference, LuaState state)
        {
            this.reference = reference;
            luaState = state;
        }

        ~LuaBaseRef()
        {
            if (reference > 0 && luaState != null) luaState.ReleaseRef(reference);
        }

        /// <summary>
        /// Releases the registry reference at once; ToLua's LuaBaseRef counts AddRef calls and
        /// frees the reference only when that count drops to zero.
        /// </summary>
        public virtual void Dispose()
        {
            if (reference > 0 && luaState != null) luaState.ReleaseRef(reference);
            reference = -1;
            GC.SuppressFinalize(this);
        }

        public bool IsAlive => reference > 0 && luaState != null && luaState.Lua != null;

        internal void Push(IntPtr L) => LuaState.LuaOf(L).RawGetInteger(LuaRegistry.Index, reference);

        internal void Push() => luaState.Lua.RawGetInteger(LuaRegistry.Index, reference);

        public override bool Equals(object o)
        {
            if (!(o is LuaBaseRef r) || r.luaState != luaState) return false;
            if (r.reference == reference) return true;
            if (!IsAlive || !r.IsAlive) return false;
            Lua lua = luaState.Lua;
            Push();
            r.Push();
            bool eq = lua.RawEqual(-1, -2);
            lua.Pop(2);
            return eq;
        }

        public override int GetHashCode()
        {
            if (!IsAlive) return 0;
            Push();
            int h = luaState.Lua.ToPointer(-1).GetHashCode();
            luaState.Lua.Pop(1);
            return h;
        }
    }
}
