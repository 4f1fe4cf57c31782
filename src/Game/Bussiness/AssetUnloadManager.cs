/*
 * Runs memory cleanup for the game: Lua garbage collection through a Lua-side singleton, a C#
 * collection through the game context, and an unload of unused assets through AssetManager.
 * DoUnloadAll chains these three steps, or hands the work to a frame-based unloader when
 * BattleDefine enables it. DoUnloadInBattle and OnLowMemory first clear the effect, fly-item and
 * model pools, then call DoUnloadAll. Battle unloading runs only on some rounds, and which rounds
 * depends on the battle mode.
 */
using System;
using Game.Logic;
using LuaInterface;
using Object = UnityEngine.Object;
using Game.Asset;

namespace Game.Bussiness
{
    /// <summary>
    /// Asset资源自动释放管理器
    /// </summary>
    public class AssetUnloadManager
    {
        /// <summary>
        /// Eagerly built singleton. The constructor is private, so this is the only instance, and
        /// ctx is read from GameContext when it is created.
        /// </summary>
        public static AssetUnloadManager Instance = new AssetUnloadManager();

        //游戏逻辑上下文
        private GameContext ctx = GameContext.GetInstance();

        private AssetUnloadManager()
        {

        }

        /// <summary>
        /// 释放未被使用的资源
        /// </summary>
        public void UnloadUnusedAssets(bool force = false)
        {
            // Elapsed time is measured only when DebugUtils.IS_DEBUG is set; otherwise preTime
            // stays 0 and nothing is logged.
            long preTime = 0;
            if (DebugUtils.IS_DEBUG)
            {
                preTime = Utils.GetTimeInMillisecond();
            }

            // force is passed through unchanged; DoUnloadAll always passes true.
            AssetManager.UnloadUnusedAssets(force);

            if (DebugUtils.IS_DEBUG)
            {
                long timeOffset = Utils.GetTimeInMillisecond() - preTime;
                PrintUtils.LogFormat("<color=#ffff00>Resources.UnloadUnusedAssets()</color><color=#00ffff>耗时.[{0}]毫秒</color>", timeOffset);
            }
        }

        /// <summary>
        /// 释放无用lua数据
        /// </summary>
        public void CollectLua()
        {
            // Looks up the Lua global AssetUnloadManager and then its Instance field; if either is
            // missing, nothing happens.
            LuaTable tab = (LuaTable)ctx.LuaState["AssetUnloadManager"];
            if (tab != null)
            {
                LuaTable obj = (LuaTable)tab["Instance"];
                if (obj != null)
                {
                    LuaFunction func = (LuaFunction)obj["CollectLua"];
                    // Passing obj as the first argument calls the function as a method of the Lua
                    // instance, the way a colon-style function expecting self is called.
                    func.Call(obj);
                }
            }
        }

        /// <summary>
        /// 释放C#无用数据
        /// </summary>
        public void GCCollect()
        {
            long preTime = 0;
            if (DebugUtils.IS_DEBUG)
            {
                preTime = Utils.GetTimeInMillisecond();
            }
            ctx.GCCollect();
            if (DebugUtils.IS_DEBUG)
            {
                long timeOffset = Utils.GetTimeInMillisecond() - preTime;
                PrintUtils.LogFormat("<color=#ffff00>System.GC.Collect()</color><color=#00ffff>耗时.[{0}]毫秒</color>", timeOffset);
            }
        }

        /// <summary>
        /// 执行释放所有无用资源
        /// </summary>
        public void DoUnloadAll(bool unloadAssets = true)
        {
            // With frame unloading on, the work goes to BattleDefine.unloadComcomponent and none
            // of the steps below run, so unloadAssets has no effect in that mode.
            if (BattleDefine.isUseFrameUnload)
            {
                BattleDefine.unloadComcomponent.StartUnload();
                return;
            }

            CollectLua();
            GCCollect();
            if (unloadAssets)
            {
                UnloadUnusedAssets(true);
            }
        }

        public void DoUnloadInBattle( int round)
        {
            // Returns early in hero skill preview and whenever KvData.WebIos is false, so in those
            // cases battle rounds never trigger unloading.
            if (BattleDefine.isHeroSkillPreview)
            {
                return;
            }
            if (!KvData.WebIos)
            {
                return;
            }

            PrintUtils.LogFormat("DoUnloadInBattle:{0}", round);
            BattleProxy proxy = Facade.GetProxy<BattleProxy>();
            bool isCooperate = proxy.IsCooperate();
            bool isSingleMission = proxy.IsSingleMission();
            bool isSingleGuild = proxy.IsSingleGuildChallenge();
            bool isSingleWeek = proxy.IsSingleWeekChallenge();

            // The modes are tested in this order and only the first true one applies. Cooperate
            // unloads on rounds 2, 3 and 4, and single mission only on round 21. Guild challenge
            // unloads on every multiple of 5 (5, 10, 15...) and week challenge on every multiple
            // of 7; round 0 also passes both modulo checks.
            if (isCooperate)
            {
                if (round == 2 || round == 3 || round == 4)
                {
                    // The same pool-clearing set as OnLowMemory; the guild and week branches clear
                    // only the first two pools.
                    MapEffectManager.Instance.ClearAll();
                    FastEffectPool.Instance.ClearAll();
                    FastFlyItemPool.Instance.ClearAll();
                    FastVertModelPool.Instance.ClearAll();
                    FlyingItemBuilder.ClearFlyingItemAnimPools();
                    DoUnloadAll();
                }
            }
            else if (isSingleMission)
            {
                if (round == 21)
                {
                    DoUnloadAll();
                }
            }
            else if (isSingleGuild)
            {
                if (round % 5 == 0)
                {
                    MapEffectManager.Instance.ClearAll();
                    FastEffectPool.Instance.ClearAll();
                    DoUnloadAll();
                }
            }
            else if (isSingleWeek)
            {
                if (round % 7 == 0)
                {
                    MapEffectManager.Instance.ClearAll();
                    FastEffectPool.Instance.ClearAll();
                    DoUnloadAll();
                }
            }
        }

        /// <summary>
        /// 等待高优先终结的对象处理完成 该方法会减速代码执行 慎用
        /// </summary>
        public void GCWaitForPendingFinalizers()
        {
            ctx.GCWaitForPendingFinalizers();
        }

        /// <summary>
        /// 内存警告，资源回收
        /// </summary>
        /// <param name="unloadAssets"></param>
        public void OnLowMemory(bool unloadAssets)
        {
            // Clears the same pools as the cooperate battle branch, then calls DoUnloadAll, which
            // may hand off to frame unloading instead.
            MapEffectManager.Instance.ClearAll();
            FastEffectPool.Instance.ClearAll();
            FastFlyItemPool.Instance.ClearAll();
            FastVertModelPool.Instance.ClearAll();
            FlyingItemBuilder.ClearFlyingItemAnimPools();
            AssetUnloadManager.Instance.DoUnloadAll(unloadAssets);
        }
    }
}
