using System;
using LuaInterface;
using Xunit;

namespace Game.Tests
{
    public class EngineWrapsTests : IDisposable
    {
        readonly LuaState lua = new LuaState();

        public EngineWrapsTests()
        {
            lua.BeginModule(null);
            lua.BeginModule("UnityEngine");
            UnityEngine_LineRendererWrap.Register(lua);
            UnityEngine_CameraTypeWrap.Register(lua);
            UnityEngine_Hash128Wrap.Register(lua);
            lua.EndModule();
            lua.EndModule();
        }

        public void Dispose() => lua.Dispose();

        [Fact]
        public void LuaDrivesEngineClassEnumAndStructThroughTheWraps()
        {
            object[] r = lua.DoString(@"
                local line = UnityEngine.LineRenderer.New()
                line.positionCount = 3
                line:SetPosition(2, {x = 1, y = 2, z = 3})
                local p = line:GetPosition(2)
                local h = UnityEngine.Hash128.Parse('00000000000000ff0000000000000001')
                local zero = UnityEngine.Hash128.Parse('')
                return line.positionCount, p.x, p.y, p.z,
                    UnityEngine.CameraType.IntToEnum(4), UnityEngine.CameraType.Preview,
                    h:ToString(), h.isValid, zero.isValid, h:CompareTo(zero)");

            Assert.Equal(3.0, r[0]);
            Assert.Equal(new object[] { 1.0, 2.0, 3.0 }, new[] { r[1], r[2], r[3] });
            Assert.Equal(UnityEngine.CameraType.Reflection, r[4]);
            Assert.Equal(UnityEngine.CameraType.Preview, r[5]);
            Assert.Equal("00000000000000ff0000000000000001", r[6]);
            Assert.Equal(true, r[7]);
            Assert.Equal(false, r[8]);
            Assert.Equal(1.0, r[9]);
        }
    }
}
