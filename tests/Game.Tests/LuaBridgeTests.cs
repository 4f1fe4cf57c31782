using System;
using LuaInterface;
using Xunit;

namespace Game.Tests
{
    public enum BridgeMode
    {
        Slow = 1,
        Fast = 2,
    }

    public class BridgeCounter
    {
        public int Step;
        public BridgeMode Mode = BridgeMode.Slow;

        public BridgeCounter(int step) { Step = step; }

        public int Add(int x) => x + Step;

        public int Apply(Func<int, int> f) => f(Step);

        public void Fail() => throw new InvalidOperationException("counter is broken");
    }

    // Registers BridgeCounter and BridgeMode the way the generated *Wrap.cs files do.
    public static class BridgeCounterWrap
    {
        public static void Register(LuaState L)
        {
            L.BeginModule(null);
            L.BeginModule("Bridge");
            L.BeginClass(typeof(BridgeCounter), typeof(object));
            L.RegFunction("New", _CreateBridgeCounter);
            L.RegFunction("Add", Add);
            L.RegFunction("Apply", Apply);
            L.RegFunction("Fail", Fail);
            L.RegVar("Step", get_Step, set_Step);
            L.RegVar("Mode", get_Mode, set_Mode);
            L.EndClass();
            L.BeginEnum(typeof(BridgeMode));
            L.RegVar("Slow", get_Slow, null);
            L.RegVar("Fast", get_Fast, null);
            L.EndEnum();
            L.EndModule();
            L.EndModule();
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _CreateBridgeCounter(IntPtr L)
        {
            try
            {
                int count = LuaDLL.lua_gettop(L);
                if (count == 1)
                {
                    BridgeCounter obj = new BridgeCounter((int)LuaDLL.luaL_checknumber(L, 1));
                    ToLua.PushObject(L, obj);
                    return 1;
                }
                return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: BridgeCounter.New");
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int Add(IntPtr L)
        {
            try
            {
                ToLua.CheckArgsCount(L, 2);
                BridgeCounter obj = (BridgeCounter)ToLua.CheckObject<BridgeCounter>(L, 1);
                int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
                LuaDLL.lua_pushinteger(L, obj.Add(arg0));
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int Apply(IntPtr L)
        {
            try
            {
                ToLua.CheckArgsCount(L, 2);
                BridgeCounter obj = (BridgeCounter)ToLua.CheckObject<BridgeCounter>(L, 1);
                Func<int, int> arg0 = ToLua.CheckDelegate<Func<int, int>>(L, 2);
                LuaDLL.lua_pushinteger(L, obj.Apply(arg0));
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int Fail(IntPtr L)
        {
            try
            {
                ToLua.CheckArgsCount(L, 1);
                ((BridgeCounter)ToLua.CheckObject<BridgeCounter>(L, 1)).Fail();
                return 0;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_Step(IntPtr L)
        {
            object o = null;
            try
            {
                o = ToLua.ToObject(L, 1);
                LuaDLL.lua_pushinteger(L, ((BridgeCounter)o).Step);
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e, o, "attempt to index Step on a nil value");
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_Step(IntPtr L)
        {
            object o = null;
            try
            {
                o = ToLua.ToObject(L, 1);
                ((BridgeCounter)o).Step = (int)LuaDLL.luaL_checknumber(L, 2);
                return 0;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e, o, "attempt to index Step on a nil value");
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_Mode(IntPtr L)
        {
            object o = null;
            try
            {
                o = ToLua.ToObject(L, 1);
                ToLua.Push(L, ((BridgeCounter)o).Mode);
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e, o, "attempt to index Mode on a nil value");
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int set_Mode(IntPtr L)
        {
            object o = null;
            try
            {
                o = ToLua.ToObject(L, 1);
                ((BridgeCounter)o).Mode = (BridgeMode)ToLua.CheckObject(L, 2, typeof(BridgeMode));
                return 0;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e, o, "attempt to index Mode on a nil value");
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_Slow(IntPtr L)
        {
            ToLua.Push(L, BridgeMode.Slow);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_Fast(IntPtr L)
        {
            ToLua.Push(L, BridgeMode.Fast);
            return 1;
        }
    }

    public class LuaBridgeTests : IDisposable
    {
        readonly LuaState lua = new LuaState();

        public LuaBridgeTests()
        {
            BridgeCounterWrap.Register(lua);
        }

        public void Dispose() => lua.Dispose();

        [Fact]
        public void LuaChunkDrivesAWrappedClass()
        {
            object[] r = lua.DoString(@"
                local c = Bridge.BridgeCounter.New(3)
                local sum = c:Add(4)
                local before = c.Step
                c.Step = 10
                local wasSlow = c.Mode == Bridge.BridgeMode.Slow
                c.Mode = Bridge.BridgeMode.Fast
                local applied = c:Apply(function(step) return step * 2 + 1 end)
                return sum, before, c.Step, wasSlow, tostring(c.Mode), applied, c");

            Assert.Equal(7.0, r[0]);
            Assert.Equal(3.0, r[1]);
            Assert.Equal(10.0, r[2]);
            Assert.Equal(true, r[3]);
            Assert.Equal("Fast", r[4]);
            Assert.Equal(21.0, r[5]);
            BridgeCounter c = Assert.IsType<BridgeCounter>(r[6]);
            Assert.Equal(BridgeMode.Fast, c.Mode);
            Assert.Equal(10, c.Step);
        }

        [Fact]
        public void WrongArgumentCountIsALuaErrorWithTheWrapMessage()
        {
            LuaException e = Assert.Throws<LuaException>(() => lua.DoString("Bridge.BridgeCounter.New(1):Add()"));
            Assert.Contains("no overload for method takes '1' arguments", e.Message);

            e = Assert.Throws<LuaException>(() => lua.DoString("Bridge.BridgeCounter.New(1, 2)"));
            Assert.Contains("invalid arguments to ctor method: BridgeCounter.New", e.Message);
        }

        [Fact]
        public void CSharpExceptionInAWrapIsACatchableLuaError()
        {
            object[] r = lua.DoString("return pcall(function() Bridge.BridgeCounter.New(1):Fail() end)");

            Assert.Equal(false, r[0]);
            Assert.Contains("counter is broken", (string)r[1]);
        }

        [Fact]
        public void LuaErrorInACallFromCSharpIsALuaException()
        {
            lua.DoString("function Explode(x) error('exploded with ' .. x) end");

            LuaException e = Assert.Throws<LuaException>(() => lua.GetFunction("Explode").Call(5));
            Assert.Contains("exploded with 5", e.Message);
            Assert.Equal(0, lua.Lua.GetTop());
        }
    }
}
