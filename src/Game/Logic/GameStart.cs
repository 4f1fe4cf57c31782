using LuaInterface;
using UnityEngine;

namespace Game.Logic
{
    /// <summary>
    /// The first scene's one behaviour, on the GameObject "GameStart": takes the scene's canvas
    /// container and cameras into GameContext, adds the loading page to its GameObject and keeps it
    /// there too, creates the Lua state and keeps it there, registers the wraps, runs the entry script
    /// main.lua and initializes CSBattleEntrance. Each frame it steps TimerManager and calls the
    /// script's global Update(deltaTime, unscaledDeltaTime) when the script defines one.
    /// </summary>
    public class GameStart : MonoBehaviour
    {
        private LuaFunction luaUpdate;

        private void Awake()
        {
            GameContext ctx = GameContext.GetInstance();
            ctx.CameraInit();
            ctx.LoadingPage = gameObject.AddComponent<LoadingPage>();
            LuaState luaState = new LuaState();
            ctx.LuaState = luaState;
            LuaBinder.Bind(luaState);
            DelegateFactoryWrapper.Register();
            luaState.DoFile("main.lua");
            CSBattleEntrance.Instance.Initialize();
            luaUpdate = luaState.GetFunction("Update");
        }

        private void Update()
        {
            TimerManager.Instance.Update(Time.deltaTime, Time.unscaledDeltaTime);
            if (luaUpdate != null)
            {
                luaUpdate.Call(Time.deltaTime, Time.unscaledDeltaTime);
            }
        }

        /// <summary>Stops calling into Lua; the Lua state is torn down after this.</summary>
        public void Clear()
        {
            if (luaUpdate != null)
            {
                luaUpdate.Dispose();
                luaUpdate = null;
            }
        }
    }
}
