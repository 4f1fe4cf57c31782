using LuaInterface;
using Xunit;

namespace Game.Tests
{
    // The Lua bridge driven through the game's own generated wraps (src/UnityEngine_*Wrap.cs, src/Spine_*Wrap.cs).
    public class LuaBridgeTests : System.IDisposable
    {
        readonly LuaState lua = new LuaState();

        public LuaBridgeTests()
        {
            LuaBinder.Bind(lua);
        }

        public void Dispose() => lua.Dispose();

        [Fact]
        public void ScriptUsesEngineClassesThroughTheirWraps()
        {
            object[] r = lua.DoString(@"
                local w = UnityEngine.WaitForSecondsRealtime.New(2.5)
                local before = w.waitTime
                w.waitTime = 4
                w:Reset()
                done = false
                local u = UnityEngine.WaitUntil.New(function() return done end)
                local waitingBefore = u.keepWaiting
                done = true
                return before, w.waitTime, waitingBefore, u.keepWaiting,
                    tostring(UnityEngine.LogType.Warning), UnityEngine.LogType.IntToEnum(2) == UnityEngine.LogType.Warning");

            Assert.Equal(new object[] { 2.5, 4.0, true, false, "Warning", true }, r);
        }

        [Fact]
        public void WrongArgumentCountGivesTheWrapMessage()
        {
            LuaException e = Assert.Throws<LuaException>(() => lua.DoString("UnityEngine.WaitForSecondsRealtime.New()"));
            Assert.Contains("invalid arguments to ctor method: UnityEngine.WaitForSecondsRealtime.New", e.Message);

            e = Assert.Throws<LuaException>(() => lua.DoString("UnityEngine.WaitForSecondsRealtime.New(1):Reset(2)"));
            Assert.Contains("no overload for method takes '2' arguments", e.Message);
        }

        [Fact]
        public void CSharpExceptionInAWrapIsACatchableLuaError()
        {
            object[] r = lua.DoString("return pcall(Spine.Skeleton.New, nil)");

            Assert.Equal(false, r[0]);
            Assert.Contains("data cannot be null", (string)r[1]);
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
