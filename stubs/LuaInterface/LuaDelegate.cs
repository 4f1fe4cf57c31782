// Stand-in for ToLua's LuaDelegate: base of the generated per-type delegate holders (the *_Event classes the
// delegate factory builds); keeps the Lua function, the optional self table and the bound method.
using System.Reflection;

namespace LuaInterface
{
    public class LuaDelegate
    {
        public LuaFunction func = null;
        public LuaTable self = null;
        public MethodInfo method = null;

        public LuaDelegate(LuaFunction func)
        {
            this.func = func;
        }

        public LuaDelegate(LuaFunction func, LuaTable self)
        {
            this.func = func;
            this.self = self;
        }

        public virtual void Dispose()
        {
            method = null;
            func?.Dispose();
            func = null;
            self?.Dispose();
            self = null;
        }

        public override bool Equals(object o)
        {
            if (!(o is LuaDelegate d)) return false;
            return Equals(func, d.func) && Equals(self, d.self);
        }

        public override int GetHashCode() => (func?.GetHashCode() ?? 0) ^ (self?.GetHashCode() ?? 0);
    }
}
