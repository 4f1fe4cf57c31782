using System;
using DG.Tweening;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Library classes driven from Lua through their wraps, with Lua callbacks made by DelegateFactoryWrapper.
    [Collection("Frame")]
    public class LibraryWrapsTests : IDisposable
    {
        readonly LuaState lua = new LuaState();

        public LibraryWrapsTests()
        {
            lua.BeginModule(null);
            lua.BeginModule("UnityEngine");
            UnityEngine_LineRendererWrap.Register(lua);
            lua.EndModule();
            lua.EndModule();
            DelegateFactoryWrapper.Register();
        }

        public void Dispose() => lua.Dispose();

        [Fact]
        public void ATweenStartedFromLuaReachesItsEndValueAndCallsItsLuaCallbackOnce()
        {
            lua["from"] = new Color2(Color.black, Color.black);
            lua["to"] = new Color2(Color.white, Color.red);
            lua.DoString(@"
                done = 0
                function onDone() done = done + 1 end
                line = UnityEngine.LineRenderer.New()
                tween = line:DOColor(from, to, 0.5)");
            var tween = (Tweener)lua["tween"];
            tween.onComplete = (TweenCallback)lua.GetFunction("onDone").ToDelegate<TweenCallback>();
            var line = (LineRenderer)lua["line"];

            PlayerLoop.Step(0.1f);
            Assert.NotEqual(Color.white, line.startColor);
            Assert.Equal(0.0, lua.DoString("return done")[0]);
            for (int i = 0; i < 10; i++) PlayerLoop.Step(0.1f);

            Assert.Equal(Color.white, line.startColor);
            Assert.Equal(Color.red, line.endColor);
            Assert.Equal(1.0, lua.DoString("return done")[0]);
        }
    }
}
