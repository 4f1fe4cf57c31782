// Stand-in for ToLua's EventOp: whether Lua adds (+) or removes (-) an event handler.
namespace LuaInterface
{
    public enum EventOp
    {
        None = 0,
        Add = 1,
        Sub = 2,
    }
}
