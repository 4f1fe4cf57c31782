using System;
using System.Collections.Generic;
using Coffee.UIExtensions;
using DG.Tweening;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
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
            // Modules nest so the LineRenderer wrap registers under UnityEngine, which makes
            // UnityEngine.LineRenderer.New() resolvable from Lua.
            lua.BeginModule(null);
            lua.BeginModule("UnityEngine");
            UnityEngine_LineRendererWrap.Register(lua);
            lua.EndModule();
            lua.EndModule();
            // Lets ToDelegate turn Lua functions into TweenCallback here and into Spine track
            // delegates elsewhere.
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
            // Attached before the first step, so the tween cannot finish before the callback is
            // set.
            tween.onComplete = (TweenCallback)lua.GetFunction("onDone").ToDelegate<TweenCallback>();
            var line = (LineRenderer)lua["line"];

            // At 0.1 s of a 0.5 s tween the color is still moving and the callback has not run.
            PlayerLoop.Step(0.1f);
            Assert.NotEqual(Color.white, line.startColor);
            // Lua numbers come back as double, hence 0.0 rather than 0.
            Assert.Equal(0.0, lua.DoString("return done")[0]);
            // 1.1 s in total, well past 0.5 s; done staying at 1 shows later steps do not repeat
            // the callback.
            for (int i = 0; i < 10; i++) PlayerLoop.Step(0.1f);

            Assert.Equal(Color.white, line.startColor);
            Assert.Equal(Color.red, line.endColor);
            Assert.Equal(1.0, lua.DoString("return done")[0]);
        }

        [Fact]
        public void AGradientSetFromLuaTintsAnImageQuadFromColor1AtTheTopToColor2AtTheBottom()
        {
            // The UIGradient wrap is registered only for this test, under Coffee.UIExtensions.
            lua.BeginModule(null);
            lua.BeginModule("Coffee");
            lua.BeginModule("UIExtensions");
            Coffee_UIExtensions_UIGradientWrap.Register(lua);
            lua.EndModule();
            lua.EndModule();
            lua.EndModule();
            var image = new GameObject("image", typeof(RectTransform), typeof(Image));
            var rt = (RectTransform)image.transform;
            rt.sizeDelta = new Vector2(100f, 40f);
            lua["gradient"] = image.AddComponent<UIGradient>();
            // The enum value is handed to Lua as a global.
            lua["Vertical"] = Direction.Vertical;
            lua.DoString(@"
                gradient.color1 = { r = 1, g = 0, b = 0, a = 1 }
                gradient.color2 = { r = 0, g = 0, b = 1, a = 1 }
                gradient.direction = Vertical");

            // One quad built from four vertices and two triangles expands to six stream vertices.
            var vh = new VertexHelper();
            Rect r = rt.rect;
            // White input vertices mean any tint in the result comes from the gradient.
            vh.AddVert(new Vector3(r.xMin, r.yMin), Color.white, Vector2.zero);
            vh.AddVert(new Vector3(r.xMin, r.yMax), Color.white, Vector2.up);
            vh.AddVert(new Vector3(r.xMax, r.yMax), Color.white, Vector2.one);
            vh.AddVert(new Vector3(r.xMax, r.yMin), Color.white, Vector2.right);
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
            ((UIGradient)lua["gradient"]).ModifyMesh(vh);

            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            Assert.Equal(6, verts.Count);
            // A 100x40 rect with the default centred pivot spans y -20 to 20; the top edge takes
            // color1 and the bottom takes color2.
            foreach (UIVertex v in verts)
                Assert.Equal(v.position.y == r.yMax ? (Color32)Color.red : (Color32)Color.blue, v.color);
        }
    }
}
