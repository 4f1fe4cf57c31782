// Stand-in for ToLua's EventObject: what reading a C# event gives Lua; `obj.ev = obj.ev + func` (or -) makes
// an EventObject carrying the delegate and the operation, which the event's setter wrap then applies.
using System;

namespace LuaInterface
{
    public class EventObject
    {
        public EventOp op = EventOp.None;
        public Delegate func = null;
        public Type type;

        public EventObject(Type t)
        {
            type = t;
        }

        public static EventObject operator +(EventObject a, Delegate b)
        {
            a.op = EventOp.Add;
            a.func = b;
            return a;
        }

        public static EventObject operator -(EventObject a, Delegate b)
        {
            a.op = EventOp.Sub;
            a.func = b;
            return a;
        }
    }
}
