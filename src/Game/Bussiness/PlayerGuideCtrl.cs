/*
 * Bridges C# battle code to the Lua-side guide controller and runs the scripted tutorial battle
 * rules. Each query gets GetCtrl from the Lua global Facade and passes it the Lua PlayerGuideCtrl
 * class table to obtain the instance. It then either reads a field of that instance or calls a
 * class function with the instance as its first (self) argument. Nothing is cached, so every call
 * reads the current Lua globals. StartOnCheckBattle hooks two battle events: spawned monsters get
 * their HP scaled by a per-battle, per-round ratio from the guide constant table, and base HP loss
 * answers with a configured value. SetMonsterGuideMove pauses or resumes spawning, monster guide
 * movement and hero skills together.
 */
using System;
using Game.BussinessData;
using Game.Logic;
using LuaInterface;
using UniRx;
using UnityEngine;

namespace Game.Bussiness
{
    public class PlayerGuideCtrl : Controller
    {
        /// <summary>
        /// Game context singleton, read for its LuaState on every Lua call.
        /// </summary>
        private GameContext ctx = GameContext.GetInstance();
        
        public PlayerGuideCtrl(Facade facade) : base(facade) { }
        public override void OnLuaReload() { return; }
        public override void OnInitialize() { OnLuaReload(); }
        
        /// <summary>
        /// The same three lookup steps that the public methods repeat inline; returns the Lua
        /// instance that Facade.GetCtrl maps the class table to.
        /// </summary>
        private LuaTable GetCtrlInstance()
        {
            LuaFunction luaFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetCtrl");
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideCtrl"];
            return luaFunc.Invoke<LuaTable, LuaTable>(ctrlClassTbl);
        }
        
        public bool IsInGuiding()
        {
            LuaTable ctrlInstance = GetCtrlInstance();
            // A nil field arrives as null, and Convert.ToBoolean(null) yields false, so an unset
            // flag reads as not guiding.
            return Convert.ToBoolean(ctrlInstance["IsInGuiding"]);
        }

        public int GetNextAppointMergeHero()
        {
            LuaFunction luaFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetCtrl");
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideCtrl"];
            LuaTable ctrlInstance = luaFunc.Invoke<LuaTable, LuaTable>(ctrlClassTbl);
            // The Lua function is fetched from the class table and called with the instance as
            // self; a nil result maps to 0 on the next line.
            object jobResult = ctrlClassTbl.GetLuaFunction("GetNextAppointMergeHero").Invoke<LuaTable, object>(ctrlInstance);
            if (jobResult == null) return 0;
            return Convert.ToInt32(jobResult);
        }
        
        public int GetAppointMergeHeroId()
        {
            LuaFunction luaFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetCtrl");
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideCtrl"];
            LuaTable ctrlInstance = luaFunc.Invoke<LuaTable, LuaTable>(ctrlClassTbl);
            object jobResult = ctrlClassTbl.GetLuaFunction("GetAppointMergeHeroId").Invoke<LuaTable, object>(ctrlInstance);
            if (jobResult == null) return 0;
            return Convert.ToInt32(jobResult);
        }
        
        public int GetGuideId()
        {
            LuaFunction luaFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetCtrl");
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideCtrl"];
            LuaTable ctrlInstance = luaFunc.Invoke<LuaTable, LuaTable>(ctrlClassTbl);
            // Plain field read; nil becomes 0 because Convert.ToInt32(null) returns 0.
            return Convert.ToInt32(ctrlInstance["guideId"]);
        }
        
        public int GetGroupId()
        {
            LuaFunction luaFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetCtrl");
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideCtrl"];
            LuaTable ctrlInstance = luaFunc.Invoke<LuaTable, LuaTable>(ctrlClassTbl);
            return Convert.ToInt32(ctrlInstance["groupId"]);
        }

        public void CloseStartingBg()
        {
            LuaFunction luaFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetCtrl");
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideCtrl"];
            LuaTable ctrlInstance = luaFunc.Invoke<LuaTable, LuaTable>(ctrlClassTbl);
            // Call discards any Lua return value.
            ctrlClassTbl.GetLuaFunction("CloseStartingBg").Call(ctrlInstance);
        }
        
        public int GetNextAppointGrid()
        {
            LuaFunction luaFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetCtrl");
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideCtrl"];
            LuaTable ctrlInstance = luaFunc.Invoke<LuaTable, LuaTable>(ctrlClassTbl);
            object jobResult = ctrlClassTbl.GetLuaFunction("GetNextAppointGrid").Invoke<LuaTable, object>(ctrlInstance);
            if (jobResult == null) return 0;
            return Convert.ToInt32(jobResult);
        }

        /// <summary>获取下一个指定出场的英雄</summary>
        public int GetNextAppointHero()
        {
            LuaFunction luaFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetCtrl");
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideCtrl"];
            LuaTable ctrlInstance = luaFunc.Invoke<LuaTable, LuaTable>(ctrlClassTbl);
            object jobResult = ctrlClassTbl.GetLuaFunction("GetNextAppointHero").Invoke<LuaTable, object>(ctrlInstance);
            if (jobResult == null) return 0;
            return Convert.ToInt32(jobResult);
        }
        
        public bool IsAllowMergeHero()
        {
            LuaFunction luaFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetCtrl");
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideCtrl"];
            LuaTable ctrlInstance = luaFunc.Invoke<LuaTable, LuaTable>(ctrlClassTbl);
            // The result is taken directly as bool, with no null check like the int getters have.
            return ctrlClassTbl.GetLuaFunction("IsAllowMergeHero").Invoke<LuaTable, bool>(ctrlInstance);
        }
        
        public bool IsLimitPKHeroAtk()
        {
            LuaFunction luaFunc = ((LuaTable) ctx.LuaState["Facade"]).GetLuaFunction("GetCtrl");
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideCtrl"];
            LuaTable ctrlInstance = luaFunc.Invoke<LuaTable, LuaTable>(ctrlClassTbl);
            return ctrlClassTbl.GetLuaFunction("IsLimitPKHeroAtk").Invoke<LuaTable, bool>(ctrlInstance);
        }

        private int GetBattleIndex()
        {
            // Index of the current guide battle, used by the event callbacks to build
            // constant-table keys.
            LuaTable ctrlInstance = GetCtrlInstance();
            return Convert.ToInt32(ctrlInstance["battleIndex"]);
        }

        /// <summary>新手战斗监听</summary>
        public void StartOnCheckBattle()
        {
            // 怪兽创建
            BattleEventParam param = new BattleEventParam()
            {
                callParam = OnQueueCreateUnit,
                groupIndex = BattleDefine.GroupIndex.player_1,
            };
            // The callbacks below read the battle index when an event fires, not when they are
            // registered here.
            Facade.GetCtrl<BattleEventCtrl>().AddListener(
                BattleDefine.Event.queue_create_unit, 
                param);
            
            // 基地被扣血
            BattleEventParam param2 = new BattleEventParam()
            {
                callParam = OnReduceLevelHp,
                groupIndex = BattleDefine.GroupIndex.player_1,
            };
            Facade.GetCtrl<BattleEventCtrl>().AddListener(
                BattleDefine.Event.change_reduce_level_hp, 
                param2);
        }
        
        private long OnQueueCreateUnit(BattleEventCallParam _param, int eventType)
        {
            BattleEventQueueCreateUnitCallParam param = (BattleEventQueueCreateUnitCallParam) _param;
            int battleIndex = GetBattleIndex();
            // Key is 10000 plus the battle index: battle 3 reads entry 10003.
            int configId = 10000 + battleIndex;
            // The assertion only logs on failure; execution carries on to the lookup below either
            // way.
            AssertExUtils.IsTrue(DT.PlayerGuideData.data_get_const.TryGetValue(configId, out var dyValue), "无法在新手常量表里找到[key:{0}][battleIndex:{1}]", configId, battleIndex);
            int round = Facade.GetProxy<BattlePvpProxy>().round;
            // 战斗从1回合开始
            var hpConfig = dyValue.GetArrayArrayFloat().Count >= round ? dyValue.GetArrayArrayFloat()[round - 1] : null;
            AssertExUtils.IsNotNull(hpConfig, "无法找到新手常量表回合配置[key:{0}][battleIndex:{1}][round:{2}]", configId, battleIndex, round);
            // Element 1 of the row is the HP ratio; element 0 is not read here.
            float hpRatio = hpConfig[1];
            var entity = param.entity;
            long hp = entity.GetAttr(BattleDefine.Attr.max_hp);
            // Example: max_hp 1000 and ratio 1.5 give 1500; 1001 and 0.5 give 500.5, floored to
            // 500.
            var newHp = (int) Math.Floor(hp * hpRatio);
            PrintUtils.LogColorFormat("怪物groupIndex[{0}]血量从[{1}]增长到[{2}]倍率[{3}]", entity.entityData.groupIndex, hp, newHp, hpRatio);
            // Both max and current HP are set, so the unit starts at full scaled health.
            entity.SetAttr(BattleDefine.Attr.max_hp, newHp);
            entity.SetAttr(BattleDefine.Attr.hp, newHp);
            return (long) OptResult.Success;
        }
        
        private long OnReduceLevelHp(BattleEventCallParam _param, int eventType)
        {
            BattleEventChangeReduceLevelHpCallParam param = (BattleEventChangeReduceLevelHpCallParam) _param;
            // The param is cast only so it can be logged; the return value ignores its contents.
            PrintUtils.LogTable("捕捉到基地被扣血", param);
            int battleIndex = GetBattleIndex();
            // Key is 20000 plus the battle index; the first int of that row becomes this
            // listener's return value to the event dispatcher.
            int configId = 20000 + battleIndex;
            return DT.PlayerGuideData.data_get_const[configId].GetArrayInt()[0];
        }

        /// <summary>
        /// A true flag resumes unit generation, lets monsters guide-move and lifts hero silence. A
        /// false flag stops generation, halts guide movement and silences heroes. Both player
        /// groups are processed.
        /// </summary>
        public void SetMonsterGuideMove(bool flag)
        {
            BattlePvpCtrl battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();
            battlePvpCtrl.isStopGenUnit = !flag;
            Action<int> SetMonsterFunc = (groupIndex) =>
            {
                var monsters = new System.Collections.Generic.List<BattleNpcEntity>();
                Facade.GetProxy<BattleEntityProxy>().GetMonsterListByGroupIndex(groupIndex, monsters, BattleDefine.EntityGroup.ignore, 0);
                foreach (BattleNpcEntity monster in monsters)
                {
                    monster.SetGuideMoving(flag);
                }
            };
            Action<int> SetHeroFunc = (groupIndex) =>
            {
                // The list is borrowed from a pool and returned at the end of this lambda, so it
                // must not be kept beyond the call.
                System.Collections.Generic.List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                Facade.GetProxy<BattleEntityProxy>().GetHeroListByGroupIndex(groupIndex, heroList);
                if (!flag)
                {
                    foreach (BattleHeroEntity hero  in heroList)
                    {
                        hero.SetState(BattleDefine.EntityState.silence);
                        // The silence state is set first, then CheckoutBreakSkill is called with
                        // that same state.
                        Facade.GetCtrl<BattleCtrl>().CheckoutBreakSkill(hero, BattleDefine.EntityState.silence);
                    }
                }
                else
                {
                    foreach (BattleHeroEntity hero  in heroList)
                    {
                        hero.ClearState(BattleDefine.EntityState.silence);
                    }
                }
                FindHeroEntityPool.Release(heroList);
            };
            // Monsters of both groups are handled before any hero.
            SetMonsterFunc(BattleDefine.GroupIndex.player_1);
            SetMonsterFunc(BattleDefine.GroupIndex.player_2);
            SetHeroFunc(BattleDefine.GroupIndex.player_1);
            SetHeroFunc(BattleDefine.GroupIndex.player_2);
        }
    }
}
