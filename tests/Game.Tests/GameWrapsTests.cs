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
            Game_Logic_LogWrap.Register(lua);
            Game_Logic_SceneMgrWrap.Register(lua);
            Game_Logic_DataCollectorWrap.Register(lua);
            lua.EndModule();
            lua.EndModule();
            CSSleepManagerWrap.Register(lua);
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

        [Fact]
        public void WebRequestReturnsBodyOfLocalListener()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            listener.GetContextAsync().ContinueWith(t =>
            {
                byte[] body = Encoding.UTF8.GetBytes("hello from " + t.Result.Request.Url.AbsolutePath);
                t.Result.Response.OutputStream.Write(body, 0, body.Length);
                t.Result.Response.Close();
            });

            string got = null;
            var info = new WebRequestInfo { url = "http://127.0.0.1:" + port + "/version.txt", timeout = 5 };
            info.onComplete = (asset, text) => got = text;
            info.onError = (i, error) => got = "error: " + error;
            lua["info"] = info;
            lua.DoString("Game.Logic.WebRequest.New(info, Game.Logic.GameContext.GetInstance():GetVersionAsset('version.txt')):Download()");
            for (int i = 0; i < 500 && got == null; i++)
            {
                Thread.Sleep(10);
                PlayerLoop.Step(0.01f);
            }
            Assert.Equal("hello from /version.txt", got);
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
    }
}
