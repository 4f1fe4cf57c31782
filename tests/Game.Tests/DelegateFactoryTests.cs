using System;
using LuaInterface;
using UnityEngine.Events;
using Xunit;

namespace Game.Tests
{
    // Lua functions turned into C# delegates by the creators DelegateFactoryWrapper.Register installs.
    public class DelegateFactoryTests : IDisposable
    {
        readonly LuaState lua = new LuaState();

        public DelegateFactoryTests()
        {
            DelegateFactoryWrapper.Register();
            lua.DoString(@"
                got = {}
                function onInt(n) got[#got + 1] = n end
                function onClick() got[#got + 1] = 'click' end
                owner = { name = 'panel' }
                function owner.onInt(self, n) got[#got + 1] = self.name .. ':' .. n end");
        }

        public void Dispose() => lua.Dispose();

        [Fact]
        public void LuaFunctionsPassedAsActionOfIntAndUnityActionAreCalledWithTheirArguments()
        {
            var onInt = (Action<int>)lua.GetFunction("onInt").ToDelegate<Action<int>>();
            var onClick = (UnityAction)lua.GetFunction("onClick").ToDelegate<UnityAction>();

            onInt(7);
            onClick();
            onInt(-2);

            Assert.IsType<DelegateFactoryWrapper.System_Action_int_Event>(onInt.Target);
            Assert.IsType<DelegateFactoryWrapper.UnityEngine_Events_UnityAction_Event>(onClick.Target);
            Assert.Equal(new object[] { 7.0, "click", -2.0, 3.0 }, lua.DoString("return got[1], got[2], got[3], #got"));
        }

        [Fact]
        public void WithSelfTheTableIsPassedFirst()
        {
            Action<int> a = DelegateTraits<Action<int>>.Create(lua.GetFunction("owner.onInt"), lua.GetTable("owner"));

            a(5);

            Assert.Equal("panel:5", lua.DoString<string>("return got[1]"));
        }

        [Fact]
        public void NoFunctionGivesADelegateThatDoesNothingOrAnswersTheDefault()
        {
            Action<int> a = DelegateTraits<Action<int>>.Create(null);
            Predicate<int> p = DelegateTraits<Predicate<int>>.Create(null);

            a(1);

            Assert.False(p(1));
            Assert.Equal(0.0, lua.DoString("return #got")[0]);
        }

        [Fact]
        public void AReturnedValueComesBackFromTheLuaFunction()
        {
            lua.DoString("function twice(n) return n * 2 end");
            Func<int, int> f = DelegateTraits<Func<int, int>>.Create(lua.GetFunction("twice"));

            Assert.Equal(42, f(21));
        }

        [Fact]
        public void ALuaErrorInTheCallbackReachesCSharpAsLuaException()
        {
            lua.DoString("function broken(n) error('bad ' .. n) end");
            Action<int> a = DelegateTraits<Action<int>>.Create(lua.GetFunction("broken"));

            var e = Assert.Throws<LuaException>(() => a(3));
            Assert.Contains("bad 3", e.Message);
        }
    }
}
