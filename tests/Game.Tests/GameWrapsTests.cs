using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Game.Logic;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The wraps of the game's own classes, called from Lua.
    public class GameWrapsTests : IDisposable
    {
        readonly LuaState lua = new LuaState();

        public GameWrapsTests()
        {
            lua.BeginModule(null);
            lua.BeginModule("Game");
            lua.BeginModule("Logic");
            Game_Logic_CSVersionWrap.Register(lua);
            Game_Logic_GameContextWrap.Register(lua);
            Game_Logic_WebRequestWrap.Register(lua);
            Game_Logic_WebRequestInfoWrap.Register(lua);
            Game_Logic_VersionAssetWrap.Register(lua);
            Game_Logic_LogWrap.Register(lua);
            Game_Logic_SceneMgrWrap.Register(lua);
            Game_Logic_DataCollectorWrap.Register(lua);
            Game_Logic_LoadTaskWrap.Register(lua);
            lua.EndModule();
            lua.EndModule();
            CSSleepManagerWrap.Register(lua);
            ItemSizeGroupWrap.Register(lua);
            GaussianBlurWrap.Register(lua);
            RadialBlurEffectWrap.Register(lua);
            UIDynamicRawImageWrap.Register(lua);
            TopEffectRenderPassWrap.Register(lua);
            lua.EndModule();
        }

        public void Dispose() => lua.Dispose();

        [Fact]
        public void GameContextFromLua()
        {
            GameContext.GetInstance().ResVersion = 42;
            object[] r = lua.DoString("local ctx = Game.Logic.GameContext.GetInstance() return ctx.ResVersion, ctx:GetRemoteUrlSplit('http://h/', 'a$b.txt')");
            Assert.Equal(42.0, Convert.ToDouble(r[0]));
            Assert.Equal("http://h/a/b.txt", r[1]);
        }

        static HttpListener StartListener(out int port)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            listener.GetContextAsync().ContinueWith(t =>
            {
                byte[] body = Encoding.UTF8.GetBytes("hello from " + t.Result.Request.Url.AbsolutePath);
                t.Result.Response.OutputStream.Write(body, 0, body.Length);
                t.Result.Response.Close();
            });
            return listener;
        }

        void StepUntil(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++)
            {
                Thread.Sleep(10);
                PlayerLoop.Step(0.01f);
            }
        }

        [Fact]
        public void WebRequestReturnsBodyOfLocalListener()
        {
            using var listener = StartListener(out int port);

            lua.DoString(@"
                local info = Game.Logic.WebRequestInfo.New()
                info.url = 'http://127.0.0.1:" + port + @"/version.txt'
                info.timeout = 5
                info.onComplete = function(asset, text) got = asset.name .. ': ' .. text end
                info.onError = function(request, error) got = 'error: ' .. error end
                Game.Logic.WebRequest.New(info, Game.Logic.VersionAsset.New('version.txt', info.url, '')):Download()");
            StepUntil(() => lua["got"] != null);
            Assert.Equal("version.txt: hello from /version.txt", lua["got"]);
        }

        [Fact]
        public void HotswapCheckAnswersTheVersionServedAtRemoteUrl()
        {
            using var listener = StartListener(out int port);
            GameContext ctx = GameContext.GetInstance();
            string remoteUrl = ctx.RemoteUrl;
            ctx.RemoteUrl = "http://127.0.0.1:" + port + "/";
            ctx.HotswapVersion = "hello from /hotswap_version.txt";
            int answer = 2;
            new LuaHotswapCheckProcessor(r => answer = r).DoCheckFirst();
            StepUntil(() => answer != 2);
            ctx.RemoteUrl = remoteUrl;
            Assert.Equal(0, answer);
        }

        [Fact]
        public void LoadTaskFetchesFromLocalListener()
        {
            using var listener = StartListener(out int port);
            lua.DoString("Game.Logic.LoadTask.New('http://127.0.0.1:" + port + "/a/b.txt', function(t) done = t end, function(e) done = e end)");
            StepUntil(() => lua["done"] != null);
            var task = Assert.IsType<LoadTask>(lua["done"]);
            Assert.Equal("hello from /a/b.txt", task.www.downloadHandler.text);
        }

        [Fact]
        public void RenderAndListClassesFromLua()
        {
            var raw = new GameObject("raw").AddComponent<UnityEngine.UI.RawImage>();
            var blur = new GameObject("blur").AddComponent<GaussianBlur>();
            blur.rawImage = raw;
            var fx = new GameObject("fx").AddComponent<RadialBlurEffect>();
            fx.shader = new Shader();
            var img = new GameObject("img").AddComponent<UIDynamicRawImage>();
            lua["blur"] = blur;
            lua["fx"] = fx;
            lua["img"] = img;
            lua["evt"] = default(UnityEngine.Rendering.Universal.RenderPassEvent);
            lua["rt"] = new UnityEngine.Rendering.RTHandle();
            object[] r = lua.DoString(@"
                local g = ItemSizeGroup.New(0, 10)
                g:SetItemCount(5)
                local grow = g:SetItemSize(1, 30)
                blur.DownSampleNum = 3
                blur.alpha = 0.5
                blur:BeginBlur()
                local pass = TopEffectRenderPass.New('top', evt, 1, nil)
                pass:Setup(rt, 1, false, 1)
                local set = pass.m_TopEffectTexture == rt
                pass:Dispose()
                calls = 0
                img:SimpleSetImage('icons/old', false, function() calls = calls + 1 end)
                img:SimpleSetImage('icons/new', false, function() calls = calls + 1 end)
                return grow, g.mGroupSize, g:GetItemStartPos(3), g:GetItemIndexByPos(35), g:GetItemIndexByPos(75),
                    fx._Material, fx._Material, set, pass.m_TopEffectTexture");
            Assert.Equal(new object[] { 20.0, 70.0, 50.0, 1.0, -1.0 }, new object[] { Convert.ToDouble(r[0]), Convert.ToDouble(r[1]), Convert.ToDouble(r[2]), Convert.ToDouble(r[3]), Convert.ToDouble(r[4]) });
            Assert.Equal(Screen.width >> 3, raw.texture.width);
            Assert.Equal(0.5f, raw.color.a);
            Assert.Same(fx.shader, Assert.IsType<Material>(r[5]).shader);
            Assert.Same(r[5], r[6]);
            Assert.Equal(true, r[7]);
            Assert.Null(r[8]);
            StepUntil(() => Convert.ToDouble(lua["calls"]) > 0);
            PlayerLoop.Step(0.01f);
            Assert.Equal(1.0, Convert.ToDouble(lua["calls"]));
            Assert.Equal("icons/new", img.currentPath);
        }

        [Fact]
        public void OtherClassesFromLua()
        {
            object[] r = lua.DoString(@"
                Game.Logic.CSVersion.Version = '1.2.3'
                local scene = Game.Logic.SceneMgr.New()
                scene:JumpToScene('town')
                scene:JumpToScene('field')
                Game.Logic.Log.SetLev(Game.Logic.Log.CLOSE)
                Game.Logic.Log.Error('not written')
                local sleep = CSSleepManager.GetInstance()
                sleep:InitFunction()
                sleep:OnSleep()
                return Game.Logic.CSVersion.Version, scene.LastSceneName, scene.TargetSceneName,
                    Game.Logic.DataCollector.GetInstance():GetMD5('abc'), sleep.IsWakeUp");
            Assert.Equal("1.2.3", r[0]);
            Assert.Equal("town", r[1]);
            Assert.Equal("field", r[2]);
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", r[3]);
            Assert.Equal(false, r[4]);
        }

        [Fact]
        public void ArraysListsAndDictionariesHandedByWraps()
        {
            using var state = new LuaState();
            LuaBinder.Bind(state);
            state["radar"] = new GameObject("radar").AddComponent<RadarChart>();
            var shader = new Shader();
            state["shader"] = shader;
            try
            {
                object[] r = state.DoString(@"
                    local map = Game.Logic.Map.New(3, 3)
                    map:SetLevel(1, 1, -1)
                    local finder = Game.Logic.Finder.New()
                    finder:Initialization(map)
                    local path, cells = finder:GetPath(0, 1, 2, 1), {}
                    for i = 0, path.Count - 1 do cells[#cells + 1] = path[i].x .. ',' .. path[i].y end
                    radar.customPoint = true
                    radar:InitVectorNum(2)
                    radar:SetVectorPoint(0, {x = 100, y = 0})
                    radar:SetVectorPoint(1, {x = 0, y = 100})
                    radar.values[0] = 0.5
                    radar.values[1] = 2
                    radar:Refresh()
                    local vertexes = radar.vertexes
                    local shaders = Coffee.UIExtensions.CommonShader.shaders
                    shaders['blur'] = shader
                    Coffee.UIExtensions.CommonShader.AddCommonShader('gray', shader)
                    local names, iter = {}, shaders:GetEnumerator()
                    while iter:MoveNext() do names[#names + 1] = iter.Current.Key end
                    return table.concat(cells, ' '), vertexes.Length, vertexes[0].x, vertexes[1].y,
                        shaders.Count, shaders:ContainsKey('gray'), shaders['blur'] == shader, shaders['none'], table.concat(names, ' ')");
                Assert.Equal(new object[] { "0,1 1,2 2,1", 2.0, 50.0, 200.0, 2.0, true, true, null, "blur gray" }, r);
            }
            finally
            {
                Coffee.UIExtensions.CommonShader.shaders.Clear();
            }
        }

        [Fact]
        public void BattleEntranceFromLuaThroughBinder()
        {
            using var state = new LuaState();
            LuaBinder.Bind(state);
            int before = Game.Bussiness.BattleDefine.HeroDetailsMode;
            try
            {
                object[] r = state.DoString(@"
                    local battle = CSBattleEntrance.Instance
                    battle:SetBattleDefineInt('HeroDetailsMode', 7)
                    return battle:HasBattleDefineVar('HeroDetailsMode'), battle:HasBattleDefineVar('noSuchVar'),
                        battle:GetBattleDefineInt('HeroDetailsMode'), battle");
                Assert.Equal(new object[] { true, false, 7.0 }, new object[] { r[0], r[1], Convert.ToDouble(r[2]) });
                Assert.Same(CSBattleEntrance.Instance, r[3]);
                Assert.Equal(7, Game.Bussiness.BattleDefine.HeroDetailsMode);
            }
            finally
            {
                Game.Bussiness.BattleDefine.HeroDetailsMode = before;
            }
        }
    }
}
