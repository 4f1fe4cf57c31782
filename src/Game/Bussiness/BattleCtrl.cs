/*
 * Runs the combat-side rules of a battle: it resolves deaths, drops chests from bosses and elites,
 * queues hero placements, builds strategy units and monsters, and drives game time scaling. Each
 * collaborating controller and proxy is fetched from the Facade once, in OnLuaReload. Every other
 * method assumes those references are set. A kill normally flows from CheckoutDie into DieHandle,
 * then into entity removal or a death animation. Time scaling reads and writes static flags on
 * BattleDefine, so SetGuidePause, SetFramePause, SetSlowTime and UpdateGameSpeed all end in the
 * same TimeScale priority rule.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using UnityEngine.Rendering.Universal;
using Game.BussinessData;


namespace Game.Bussiness
{
    using static Game.BussinessData.DT;
    /// <summary>
    /// 战斗Crtl
    /// </summary>
    public class BattleCtrl : Controller
    {
        /// <summary>
        /// 锁步同步器(帧同步消息封装控制器)
        /// </summary>
        private BattleLockStepCtrl battleLockStepCtrl;
        /// <summary>
        /// 怪物类型头顶表现
        /// </summary>
        private BattleMonsterSpecTypeCtrl battleMonsterSpecTypeCtrl;
        /// <summary>
        /// 战斗脑
        /// </summary>
        private BattleAiCtrl battleAiCtrl;
        /// <summary>
        /// 战斗事件
        /// </summary>
        private BattleEventCtrl battleEventCtrl;
        /// <summary>
        /// 关卡管理模块
        /// </summary>
        private BattleLevelProxy battleLevelProxy;
        /// <summary>
        /// 战斗
        /// </summary>
        private BattleProxy battleProxy;
        /// <summary>
        /// 棋盘
        /// </summary>
        private BattleChessProxy battleChessProxy;
        /// <summary>
        /// 配置数据
        /// </summary>
        private BattleConfigProxy battleConfigProxy;
        /// <summary>
        /// pvp战斗
        /// </summary>
        private BattlePvpProxy battlePvpProxy;
        /// <summary>
        /// PVP我的指令集管理
        /// </summary>
        private BattleFrameActionCtrl battleFrameActionCtrl;
        /// <summary>
        /// 实体管理模块
        /// </summary>
        private BattleEntityProxy battleEntityProxy;
        /// <summary>
        /// pvp
        /// </summary>
        private BattlePvpCtrl battlePvpCtrl;
        /// <summary>
        /// 怪物格子管理
        /// </summary>
        private BattleMonsterGridCtrl battleMonsterGridCtrl;
        /// <summary>
        /// 战场
        /// </summary>
        private BattleFacade battleFacade;
        /// <summary>
        /// 场景
        /// </summary>
        private BattleSceneProxy battleSceneProxy;
        /// <summary>
        /// 战略模块
        /// </summary>
        private BattleStrategyProxy battleStrategyProxy;
        /// <summary>
        /// 范围管理模块
        /// </summary>
        private BattleAtkRangeCtrl battleAtkRangeCtrl;
        /// <summary>
        /// 战斗数据收集模块
        /// 保存PVP数据类
        /// </summary>
        private BattleReportCtrl battleReportCtrl;
        /// <summary>
        /// 玩家引导
        /// </summary>
        private PlayerGuideCtrl playerGuideCtrl;
        /// <summary>
        /// 玩家战斗内新手引导
        /// </summary>
        private PlayerBattleGuideCtrl playerBattleGuideCtrl;
        /// <summary>
        /// 通用数据管理
        /// </summary>
        private BattleDataProxy battleDataProxy;

        /// <summary>
        /// The constructor only hands the facade to the base class; the dependency fields stay null
        /// until OnInitialize runs OnLuaReload.
        /// </summary>
        public BattleCtrl(Facade facade) : base(facade)
        {

        }

        public override void OnLuaReload()
        {

            // Each `??` keeps a reference that is already set and looks up only the ones still
            // null. Calling this again after a reload therefore leaves existing instances in place
            // and just fills any gaps.
            battleLockStepCtrl = battleLockStepCtrl ?? Facade.GetCtrl<BattleLockStepCtrl>();
            battleMonsterSpecTypeCtrl = battleMonsterSpecTypeCtrl ?? Facade.GetCtrl<BattleMonsterSpecTypeCtrl>();
            battleAiCtrl = battleAiCtrl ?? Facade.GetCtrl<BattleAiCtrl>();
            battleEventCtrl = battleEventCtrl ?? Facade.GetCtrl<BattleEventCtrl>();
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battleChessProxy = battleChessProxy ?? Facade.GetProxy<BattleChessProxy>();
            battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleFrameActionCtrl = battleFrameActionCtrl ?? Facade.GetCtrl<BattleFrameActionCtrl>();
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battlePvpCtrl = battlePvpCtrl ?? Facade.GetCtrl<BattlePvpCtrl>();
            battleMonsterGridCtrl = battleMonsterGridCtrl ?? Facade.GetCtrl<BattleMonsterGridCtrl>();
            battleFacade = battleFacade ?? Facade.GetFacade<BattleFacade>();
            battleSceneProxy = battleSceneProxy ?? Facade.GetProxy<BattleSceneProxy>();
            battleStrategyProxy = battleStrategyProxy ?? Facade.GetProxy<BattleStrategyProxy>();
            battleAtkRangeCtrl = battleAtkRangeCtrl ?? Facade.GetCtrl<BattleAtkRangeCtrl>();
            // Same keep-if-set rule as the lines around it, written as an explicit null check.
            if (battleReportCtrl == null)
            {
                battleReportCtrl = Facade.GetCtrl<BattleReportCtrl>();
            }
            playerBattleGuideCtrl = playerBattleGuideCtrl ?? Facade.GetCtrl<PlayerBattleGuideCtrl>();
            playerGuideCtrl = playerGuideCtrl ?? Facade.GetCtrl<PlayerGuideCtrl>();
            battleDataProxy = battleDataProxy ?? Facade.GetProxy<BattleDataProxy>();
        }
        public override void OnInitialize()
        {
            // First initialisation and later reloads share one lookup routine, so the set of
            // resolved dependencies can't drift between the two paths.
            this.OnLuaReload();
        }

        /// <summary>
        /// Nothing to clear: apart from the dependency references, this controller keeps its battle
        /// state in the proxies and in static BattleDefine flags.
        /// </summary>
        public override void ResetData()
        {
        }

        /// <summary>
        /// 是否触发死亡
        /// </summary>
        public bool CheckoutDie(int targetId, bool isCrit, bool force = false, bool killCanRevive = false)
        {
            // Decides whether a target with no hp left really dies. It fires the pre-death and
            // kill events in order, and for non-hero units it hands off to DieHandle. It returns
            // true when the target is dead or has just died. It returns false when the target is
            // unknown, has hp left, is a hero, is held by lock_hp or revive state, or is a lift
            // platform.
            BattleBaseEntity targetInfo = battleEntityProxy.GetEntity(targetId);
            if (targetInfo == null)
            {
                return false;
            }
            //已经是死亡状态了则不处理
            if (targetInfo.IsState(BattleDefine.EntityState.die))
            {
                // An entity already in die state counts as dead. The caller gets true without any
                // events firing a second time.
                return true;
            }

            //取得最后被击信息
            BattleBeAtkParam lastBeAtkInfo = targetInfo.GetStateParam<BattleBeAtkParam>(BattleDefine.EntityState.last_be_attack_info);
            // Without a last-hit record there is no attacker to credit in the kill events, so the
            // death isn't processed.
            if (lastBeAtkInfo == null)
            {
                return false;
            }
            // This first hp check comes before any event. A damaged unit whose hp is still
            // positive never triggers the pre-death listeners.
            if (targetInfo.GetAttr(BattleDefine.Attr.hp) > 0)
            {
                return false;
            }
            //英雄死亡
            if (targetInfo.entityData.entityType == BattleDefine.EntityType.hero)
            {
                ((BattleHeroEntity)targetInfo).SetDead();
                //暴击杀死事件
                if (isCrit)
                {
                    battleEventCtrl.OnSkillCritKill(lastBeAtkInfo.atkId, targetId, lastBeAtkInfo.skillId);
                }
                if (lastBeAtkInfo.hitType == BattleDefine.HitType.skill)
                {
                    //使用技能杀死事件
                    battleEventCtrl.OnSkillKillUnit(lastBeAtkInfo.atkId, targetId, lastBeAtkInfo.skillId);
                }
                else if (lastBeAtkInfo.hitType == BattleDefine.HitType.buff)
                {
                    //Debuff杀死事件
                    battleEventCtrl.OnBuffKillUnit(lastBeAtkInfo.atkId, targetId, lastBeAtkInfo.buffId);
                }
                //任意杀死事件
                battleEventCtrl.OnKillUnit(lastBeAtkInfo.atkId, targetId, targetInfo.entityData.groupIndex, lastBeAtkInfo.skillId);

                // Heroes are only marked dead and announced. They skip DieHandle, grid release and
                // entity removal, and the caller receives false.
                return false;
            }

            if (!targetInfo.IsLifeTimeOut())
            {
                // Units whose lifetime ran out skip the pre-ready-die event. Only a real kill
                // announces it.
                battleEventCtrl.OnPreReadyDie(lastBeAtkInfo.atkId, targetId);
            }
            if (targetInfo.IsHeroSummonMonster())
            {
                // Summons created by a hero report their disappearance before the hp is checked
                // again.
                battleEventCtrl.OnSummonDisappear(lastBeAtkInfo.atkId, targetId, targetInfo.entityData.baseId);
            }
            // Hp is checked again after each event, because a listener may have restored it. In
            // that case the death is cancelled before anything irreversible happens.
            if (targetInfo.GetAttr(BattleDefine.Attr.hp) > 0)
            {
                return false;
            }
            // Wooden piles get OnPreDie even when they have timed out; other units only get it for
            // a real kill.
            if (!targetInfo.IsLifeTimeOut() || targetInfo.entityData.isWoodenPile)
            {
                battleEventCtrl.OnPreDie(lastBeAtkInfo.atkId, targetId);
            }
            // Third hp check, this time after OnPreDie listeners have run.
            if (targetInfo.GetAttr(BattleDefine.Attr.hp) > 0)
            {
                return false;
            }
            //如果进入锁血
            if (targetInfo.IsState(BattleDefine.EntityState.lock_hp))
            {
                //不强制
                if (force == false)
                {
                    // Lock-hp state blocks the death unless the caller forces it. For example,
                    // force=false with lock_hp set returns false even at 0 hp.
                    return false;
                }
            }
            //如果进入复活
            if (targetInfo.IsState(BattleDefine.EntityState.moster_reviving))
            {
                //非预设死亡
                if (killCanRevive == false)
                {
                    // A monster in reviving state only dies when the caller passes killCanRevive,
                    // which marks a preset death.
                    return false;
                }
            }

            //怪物处理
            if (targetInfo.entityData.entityType == BattleDefine.EntityType.monster)
            {
                #region PVE处理
                //单人周挑战BOSS被击杀
                if (battleProxy.IsSingleWeekChallenge() && battlePvpProxy.weekChallengeBossEntity != null && targetInfo.entityData.id == battlePvpProxy.weekChallengeBossEntity.entityData.id)
                {
                    // In single weekly challenge, killing the tracked boss awards the first value
                    // of the "kill_boss_settle_battle_item_num" constant. It pushes that score to
                    // the UI and sets the battle result to win at once.
                    int score = WeeklyChallengeData.data_get_const["kill_boss_settle_battle_item_num"].GetArrayInt()[0];
                    battleProxy.SetWeekChallengeScore(score);
                    NotifyEvent("UpdateWeekChallengeScore", 0, score);
                    //击杀boss直接胜利
                    battlePvpProxy.SetBattleResult(BattleDefine.BattleResult.win, false);
                }
                #endregion
            }
            else if (targetInfo.entityData.entityType == BattleDefine.EntityType.strategy_unit)
            {
                // Strategy units branch on the configured strategy_type. Only type 7 returns
                // early; the other types fall through to the kill events and DieHandle below.
                int groupIndex = targetInfo.entityData.groupIndex;
                //英雄模型摆位
                if (targetInfo.entityData.baseId >= 80000 && targetInfo.entityData.baseId <= 90000)
                {
                    // Units in the base id range 80000 to 90000 (both ends included) only have
                    // their skills interrupted here. They are not cast to BattleStrategyEntity.
                    targetInfo.BreakAllSkill(false);
                }
                else
                {

                    BattleStrategyEntity strategyEntity = (BattleStrategyEntity)targetInfo;
                    //障碍塔
                    if (strategyEntity.GetConfigData().strategy_type == 6)
                    {
                        // Type 6 leaves the barrier list and tears down each event it registered
                        // at creation. If the owner is the local side, the grid-unlock UI
                        // refreshes. In PVP and single play the monster routes are recomputed for
                        // that group, because the blocked cell has opened.
                        battleChessProxy.RemoveBarrierStrategyEntity(strategyEntity);
                        if (strategyEntity.strategyEvents != null)
                        {
                            foreach (EventBase eventBase in strategyEntity.strategyEvents)
                            {
                                eventBase.Remove();
                            }
                        }
                        if (battlePvpProxy.IsMe(groupIndex))
                        {
                            //我方自动解锁格子
                            NotifyEvent("OnUnlockGridChange", 0);
                        }
                        //解锁格子时，重新计算路线，即路线发生变化
                        if (battleProxy.IsPvp() || battleProxy.IsSingle())
                        {
                            battleLevelProxy.RefreshMonsterLine(groupIndex);
                        }
                    }
                    //我方升降政策
                    else if (strategyEntity.GetConfigData().strategy_type == 7)
                    {
                        // Type 7 does not die; it drops and locks its grid. A clone of its model
                        // goes under the group's entity node, and buff 210003 gets that clone plus
                        // the attacker id. Any hero standing on the grid is knocked off. The cell
                        // is marked locked and its platform hidden. Routes are then refreshed the
                        // same way as for type 6.
                        int grid = strategyEntity.curGrid;
                        GridAttrElement gridAttrElement = battleLevelProxy.GetGridAttr(grid, groupIndex);
                        Transform entityNode = MultiPlayer.Instance.GetEntityNode(groupIndex);
                        GameObject clonePlatformObject = AssetMgrProxy.Instance.CloneGameObject(strategyEntity.gameObject, entityNode);
                        BuffBase.Create(210003, targetInfo, new Dictionary<string, object>
                        {
                            { "clonePlatformObject",clonePlatformObject},
                            { "atkEntityId",strategyEntity.atkEntityId},
                        }, false);

                        //英雄模型摆位
                        if (gridAttrElement.placeEntityId != 0)
                        {
                            BattleHeroEntity battleHeroEntity = (BattleHeroEntity)battleEntityProxy.GetEntity(gridAttrElement.placeEntityId);
                            if (battleHeroEntity != null && battleHeroEntity.IsHero())
                            {
                                battleHeroEntity.BreakAllSkill(false);
                                //因为升降梯而弹飞(1.表现上飞下去，2.隐藏模型)
                                battleHeroEntity.BeAttackFlyDie();
                            }
                        }
                        battleLevelProxy.SetGridUnlockFlag(groupIndex, grid, false);
                        //end.英雄模型摆位
                        //逻辑格子转换
                        strategyEntity.SetLockCell(grid);
                        //end.逻辑格子转换
                        //表现隐藏格子
                        battleLevelProxy.SetHeroPlatformState(grid, false, groupIndex);
                        // The grid attribute is flagged locked here, on top of the unlock flag
                        // cleared through SetGridUnlockFlag and the hidden platform set just
                        // above.
                        gridAttrElement.isLock = true;
                        //end.表现隐藏格子

                        if (battlePvpProxy.IsMe(groupIndex))
                        {
                            //我方自动解锁格子
                            NotifyEvent("OnUnlockGridChange", 0);
                        }
                        //解锁格子时，重新计算路线，即路线发生变化
                        if (battleProxy.IsPvp() || battleProxy.IsSingle())
                        {
                            battleLevelProxy.RefreshMonsterLine(groupIndex);
                        }
                        // Returning false keeps the platform entity alive: no kill events fire,
                        // DieHandle is skipped, and the caller treats the unit as still standing.
                        return false;
                    }
                    //特效地面
                    else if (strategyEntity.GetConfigData().strategy_type == 8)
                    {
                        // Types 8, 9 and 3 only leave their matching lists in the chess proxy
                        // before the shared kill handling.
                        battleChessProxy.RemoveEffectGroundStrategyEntity(strategyEntity);
                    }
                    //场景物体
                    else if (strategyEntity.GetConfigData().strategy_type == 9)
                    {
                        battleChessProxy.RemoveSceneObjectStrategyEntity(strategyEntity);
                    }
                    //陷阱&城墙
                    else if (strategyEntity.GetConfigData().strategy_type == 3)
                    {
                        battleChessProxy.RemoveRampartStrategyEntity(strategyEntity);
                    }
                }
            }
            // Kill events fire in a fixed order: crit kill, then skill or buff kill, then the
            // general kill event. Listeners that depend on one another rely on this order.
            if (isCrit)
            {
                //暴击杀死事件
                battleEventCtrl.OnSkillCritKill(lastBeAtkInfo.atkId, targetId, lastBeAtkInfo.skillId);
            }
            if (lastBeAtkInfo.hitType == BattleDefine.HitType.skill)
            {
                //使用技能杀死事件
                battleEventCtrl.OnSkillKillUnit(lastBeAtkInfo.atkId, targetId, lastBeAtkInfo.skillId);
                // A non-zero directRelId also credits the kill to that related entity, alongside
                // the attacker id.
                if (lastBeAtkInfo.directRelId != 0)
                {
                    battleEventCtrl.OnAtkEntityKillUnit(lastBeAtkInfo.directRelId, lastBeAtkInfo.atkId, targetId, lastBeAtkInfo.skillId);
                }
            }
            else if (lastBeAtkInfo.hitType == BattleDefine.HitType.buff)
            {
                //Debuff杀死事件
                battleEventCtrl.OnBuffKillUnit(lastBeAtkInfo.atkId, targetId, lastBeAtkInfo.buffId);
            }
            //任意杀死事件
            battleEventCtrl.OnKillUnit(lastBeAtkInfo.atkId, targetId, targetInfo.entityData.groupIndex, lastBeAtkInfo.skillId);

            // DieHandle runs after every kill event, so listeners still see the entity before its
            // die state, grid release and removal.
            DieHandle(targetInfo);

            //击杀辅助
            if (targetInfo.hitEntitys != null)
            {
                // Every attacker recorded in hitEntitys except the killer gets one assist event.
                // The number of hits is read but doesn't change how many events fire.
                foreach (Game.Logic.PrimitiveFifoMap<int, int>.Node node in targetInfo.hitEntitys.Items())
                {
                    int atkEntityId = node.Key;
                    int times = node.Value;
                    if (atkEntityId != lastBeAtkInfo.atkId)
                    {
                        battleEventCtrl.OnAssistKillUnit(atkEntityId, targetId);
                    }
                }
            }
            //end.击杀辅助

            return true;

        }

        /// <summary>
        /// 死亡处理
        /// </summary>
        public void DieHandle(BattleBaseEntity entity)
        {
            // Applies the consequences of a death exactly once: state change, rewards and chest
            // drops, grid release, summon and passenger cleanup, then either a death animation or
            // removal. A null entity, one already queued for removal, or one already in die state
            // returns at once.
            if (entity == null)
            {
                return;
            }
            int entityId = entity.entityData.id;
            //如果将被移除则不处理
            if (battleEntityProxy.IsRemoveEntity(entityId))
            {
                return;
            }

            //是否等待移除实体
            bool waitRemoveEntity = true;
            if (entity.IsState(BattleDefine.EntityState.die))
            {
                return;
            }
            // The die state is set before any side effect. A nested call made by a buff or event
            // below therefore stops at the die check above and doesn't run the rewards twice.
            entity.SetState(BattleDefine.EntityState.die);
            int groupIndex = entity.entityData.groupIndex;
            if (entity.entityData.entityType == BattleDefine.EntityType.monster)
            {
                //是否为我方
                bool isMe = battlePvpProxy.IsMe(groupIndex);

                BattleNpcEntity monster = (BattleNpcEntity)entity;
                #region 怪物死亡不分我方和敌方

                //任务杀死怪物
                if (monster.GetEntityData().isMissionMonster)
                {
                    // A mission monster adds its full max hp, not the damage dealt, to the mission
                    // kill total.
                    long maxHp = entity.GetAttr(BattleDefine.Attr.max_hp);
                    battleLevelProxy.ChangeMissionKillMonsterTotalHp(maxHp);

                }

                if (FindEntityUtils.IsBoss(entity))
                {
                    //杀BOSS国王回血
                    RouteElement route = entity.GetStateParam<RouteElement>(BattleDefine.EntityState.move_lineing);
                    // The king heal only applies when the boss died before reaching the end grid
                    // of its route. A boss that dies on its terminus grid gives nothing.
                    if (!battleLevelProxy.IsTerminusGrid(entity.curGrid, route))
                    {
                        int resultAdd = 0;
                        //单机PVE杀BOSS回血
                        if (battleProxy.IsSingle() && battlePvpProxy.dicGroupIndexSpecArg[groupIndex].TryGetValue("PVE杀BOSS国王回血", out object valuePVEForDT))
                        {
                            resultAdd = (int)valuePVEForDT;
                        }
                        int valuePVP = 0;
                        //pvp杀BOSS回血
                        if (battlePvpProxy.dicGroupIndexSpecArg[groupIndex].TryGetValue("杀BOSS国王回血", out object valuePVPForDT))
                        {
                            valuePVP = (int)valuePVPForDT;
                        }
                        resultAdd += valuePVP;
                        if (resultAdd > 0)
                        {
                            //杀死boss回复国王血量，触发添加buff
                            BattleRoleStrategyEntity roleEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                            BuffBase.Create(220004, roleEntity, new Dictionary<string, object>()
                            {
                                {"groupIndex", groupIndex},
                                {"value", resultAdd},
                            }, false);
                        }
                    }
                }
                //监听远程怪物死亡
                if (FindEntityUtils.IsRangedMonster(entity))
                {
                    // Keeps the live count of ranged monsters in step; each ranged monster death
                    // lowers it by one.
                    battlePvpProxy.ChangeRangedMonsterCount(-1);
                }
                // Chests drop for bosses and elites in single mission, PVP, cooperate and single
                // tower modes. Weekly challenge drops them for bosses only.
                if (FindEntityUtils.IsBossOrElite(entity))
                {
                    //精英怪死亡掉落宝箱
                    if (battleProxy.IsSingleMission() || battleProxy.IsPvp() || battleProxy.IsCooperate() || battleProxy.IsSingleTower() ||
                        (battleProxy.IsSingleWeekChallenge() && FindEntityUtils.IsBoss(entity)))
                    {
                        //是否对方视角
                        bool oppositeView = battleProxy.IsPvp() && !battlePvpProxy.IsMe(groupIndex);
                        // The chest lands next to the dead monster. A random choice picks which of
                        // left or right to try first, then the other side is tried. A side is
                        // usable only if it has no strategy unit, has grid info, and has no placed
                        // entity. If neither side is usable, the chest stays on the death grid.
                        int baseGrid = entity.curGrid;
                        //随机方向
                        BattleDefine.Dir[] randDirArray = new BattleDefine.Dir[] { BattleDefine.Dir.left, BattleDefine.Dir.right };
                        bool rand = BattleHelper.ProbHalf();
                        BattleDefine.Dir leftOrRightDir = randDirArray[rand ? 0 : 1];
                        BattleDefine.Dir otherDir = randDirArray[leftOrRightDir == randDirArray[0] ? 1 : 0];
                        int targetLeftOrRightGrid = battleLevelProxy.GetGridByDir(baseGrid, leftOrRightDir);
                        int targetOtherGrid = battleLevelProxy.GetGridByDir(baseGrid, otherDir);
                        GridAttrElement leftOrRightGridInfo = battleLevelProxy.GetGridAttr(targetLeftOrRightGrid, groupIndex);
                        GridAttrElement otherGridInfo = battleLevelProxy.GetGridAttr(targetOtherGrid, groupIndex);
                        //检查未被策略单位占用且无障碍的格子
                        if (!battleChessProxy.ExistStrategyInGrid(groupIndex, targetLeftOrRightGrid) && leftOrRightGridInfo != null && leftOrRightGridInfo.placeEntityId == 0)
                        {
                            baseGrid = targetLeftOrRightGrid;
                        }
                        else if (!battleChessProxy.ExistStrategyInGrid(groupIndex, targetOtherGrid) && otherGridInfo != null && otherGridInfo.placeEntityId == 0)
                        {
                            baseGrid = targetOtherGrid;
                        }
                        // Bosses always use model 70011 and PVP elites always 70012; both set
                        // canDropBigBox to false. Other elites alternate on that flag. If it
                        // starts true, successive elites get 70011, 70012, 70011, because each
                        // drop flips the flag.
                        int modelId = 0;
                        if (FindEntityUtils.IsBoss(entity))
                        {
                            modelId = 70011;
                            battlePvpProxy.canDropBigBox = false;
                        }
                        else if (battleProxy.IsPvp())
                        {
                            modelId = 70012;
                            battlePvpProxy.canDropBigBox = false;
                        }
                        else if (battlePvpProxy.canDropBigBox)
                        {
                            modelId = 70011;
                            battlePvpProxy.canDropBigBox = false;
                        }
                        else
                        {
                            modelId = 70012;
                            battlePvpProxy.canDropBigBox = true;
                        }

                        // The chest is a friendly strategy unit that remembers which monster
                        // dropped it, that monster's type and its unit category.
                        BattleStrategyEntity strategyEntity = CreateStrategy<BattleStrategyEntity>(modelId, baseGrid, null, null, groupIndex);
                        strategyEntity.GetEntityData().group = BattleDefine.EntityGroup.friend;
                        strategyEntity.GetEntityData().monsterId = entity.entityData.id;
                        strategyEntity.GetEntityData().monsterType = entity.entityData.entityType;
                        strategyEntity.GetEntityData().monsterCategoryType = (BattleDefine.UnitCategoryType)monster.GetConfigData().unit_category_type;

                        // The drop effect flies from the monster's chest bone to the chest. The
                        // bone's local position is added to the monster's render position.
                        Vector3 fromPos = entity.GetRenderPos();
                        Vector3 toPos = strategyEntity.GetRenderPos();
                        Transform bone = entity.GetBone(BattleDefine.BoneNameToType.chest);
                        Vector3 outPutPosFrom = new Vector3(fromPos.x, fromPos.y, fromPos.z);
                        outPutPosFrom += bone.localPosition;
                        Vector3 outPutPosTo = new Vector3(toPos.x, toPos.y, toPos.z);

                        //pvp为了适配面向
                        if (oppositeView)
                        {
                            Vector3 pos = entity.transform.position;
                            outPutPosFrom = new Vector3(pos.x, pos.y, pos.z);

                            Vector3 toPvpPos = strategyEntity.transform.position;
                            outPutPosTo = new Vector3(toPvpPos.x, toPvpPos.y, toPvpPos.z);
                        }
                        if (FindEntityUtils.IsBoss(entity))
                        {
                            // The first argument selects the drop effect: 2 for a boss chest, 1
                            // for an elite chest.
                            MapEffect.Instance.ShowBoxDrop(2, strategyEntity.entityData.id, outPutPosFrom, outPutPosTo);

                        }
                        else
                        {
                            MapEffect.Instance.ShowBoxDrop(1, strategyEntity.entityData.id, outPutPosFrom, outPutPosTo);
                        }
                        //为了后续寻路格子添加可以选择占据格子类型
                        GridCustomParam gCustomParam = new GridCustomParam();
                        gCustomParam.isBlock = true;
                        gCustomParam.baseId = modelId;
                        battleLevelProxy.AddPlaceEntity(baseGrid, strategyEntity.entityData.id, BattleDefine.GridAddType.strategy, gCustomParam, groupIndex);
                        battleEventCtrl.OnPlaceStrategyUnit(modelId, baseGrid);
                        battleChessProxy.AppendBarrierStrategy(groupIndex, strategyEntity);
                        // A circle of radius 2500 around the chest grid supplies the grids, and
                        // then the entities, that may be pushed away.
                        RangeInfo rangeInfo = new RangeInfo();
                        rangeInfo.type = RangeDefine.RangeType.circle;
                        rangeInfo.radius = 2500;
                        BattleAtkDataElement rangdata = battleAtkRangeCtrl.GetEntityAtkDataByCircle(baseGrid, rangeInfo, 0);
                        List<int> gridList = rangdata.listenGrids;
                        List<BattleBaseEntity> targets = battleLevelProxy.GetGridEntitys(groupIndex, gridList);

                        //怪物扩散范围
                        List<int> autoShowBrickCheckGursRange = BattleUtils.GetRangeGrids(baseGrid, BoxJumpTargetRange);
                        Func<int, bool> checkCanWalkUnTrap = (int grid) =>
                        {
                            BattleStrategyEntity strategy = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(grid, groupIndex);
                            if (strategy != null && strategy.entityData.subType == BattleDefine.EntitySubType.hero_platform)
                            {
                                return false;
                            }
                            if (!battleLevelProxy.IsCanWalkGrid(grid, groupIndex))
                            {
                                return false;
                            }
                            return true;
                        };
                        List<int> brickWallTargetGrids = new List<int>();
                        foreach (var joinGrid in autoShowBrickCheckGursRange)
                        {
                            if (checkCanWalkUnTrap(joinGrid))
                            {
                                brickWallTargetGrids.Add(joinGrid);
                            }
                        }
                        // Monsters are only pushed when at least one landing cell exists. The
                        // range test is centred on the dead monster's position, while the
                        // candidate grids came from the chest grid.
                        if (brickWallTargetGrids.Count > 0)
                        {
                            VInt3 vint3 = entity.GetPos();
                            SkillRelTransInfo transInfo = new SkillRelTransInfo();
                            transInfo.posX = vint3.x;
                            transInfo.posY = vint3.y;
                            transInfo.posZ = vint3.z;
                            //给怪物身上绑定buff 击杀怪物时  触发对应的怪物召唤障碍buff
                            foreach (BattleBaseEntity targetInfo in targets)
                            {

                                bool checkRange = GeometryFindEntity.IsInRange(targetInfo.GetPos(), rangeInfo, transInfo);
                                if (targetInfo.isValid && targetInfo.IsMonster() && checkRange)
                                {
                                    // Monsters with these two base ids are left where they are.
                                    if (targetInfo.entityData.baseId == 93032 || targetInfo.entityData.baseId == 92045)
                                    {
                                        continue;
                                    }
                                    // A landing cell is drawn at random for each monster. The
                                    // drawn value is reduced by one to index the list, and buff
                                    // 210002 then moves the monster to that grid.
                                    int index = BattleHelper.Random(1, brickWallTargetGrids.Count);
                                    Dictionary<string, object> dict = new Dictionary<string, object>()
                                    {
                                        {"targetGrid",brickWallTargetGrids[index - 1] },
                                    };
                                    BuffBase.Create(210002, targetInfo, dict, true);
                                }
                            }
                        }
                        // Plays sound 1040 once per chest drop.
                        CSSoundManager.Instance.Play(1040, false);

                        // In single missions outside hero skill preview, each chest drop sends
                        // that stage's battle data together with the level id and the run's uuid.
                        if (battleProxy.IsSingleMission() && !BattleDefine.isHeroSkillPreview)
                        {
                            //归档每一个阶段的battledata
                            string battleData = Facade.GetCtrl<BattleReportCtrl>().BuildSinlgeRoundBattleData(battlePvpProxy.settleGateId, true);
                            battlePvpProxy.SendMsg16528(battleProxy.levelId, battleProxy.enterData.uuid, battleData);
                        }
                    }
                }
                #endregion
                // Hero skill preview shows a coin item at the monster's grid and render position
                // instead.
                if (BattleDefine.isHeroSkillPreview)
                {
                    NotifyEvent("CreateCoinItem", entity.curGrid, entity.GetRenderPos());
                }
                //怪物头顶类型表现
                battleMonsterSpecTypeCtrl.OnMonsterDie(entity);
            }
            else if (entity.entityData.subType == BattleDefine.EntitySubType.place_hero)
            {
                //放置英雄
                battleLevelProxy.RemovePlaceEntity(entity.curGrid, entity.entityData.groupIndex);
            }
            //仅障碍塔才为策略单位阻挡格子,城墙不用
            else if (entity.IsStrategyUnit() && !entity.IsRampartStrategyUnit())
            {
                BattleStrategyEntity strategyEntity = (BattleStrategyEntity)entity;
                if (strategyEntity.GetConfigData().strategy_type == 6
                    || strategyEntity.GetConfigData().strategy_type == 9
                    || strategyEntity.GetConfigData().strategy_type == 3)
                {
                    battleLevelProxy.RemovePlaceEntity(entity.curGrid, entity.entityData.groupIndex);
                }
            }
            else if (entity.entityData.entityType == BattleDefine.EntityType.summon_unit)
            {
                battleLevelProxy.RemovePlaceEntity(entity.curGrid, entity.entityData.groupIndex);
            }

            //隐藏血量
            entity.HideEntityTop();

            //英雄召唤物
            if (entity.IsHeroSummonMonster())
            {
                BattleNpcEntity summonEntity = (BattleNpcEntity)entity;
                BattleBaseEntity parentEntity = battleEntityProxy.GetEntity(summonEntity.GetEntityData().parentEntityId);
                if (parentEntity != null)
                {
                    // Only summons whose unit category is 2 are unlinked from their parent in both
                    // directions. Other summons keep the link.
                    if (summonEntity.GetConfigData().unit_category_type == 2)
                    {
                        summonEntity.SetSummonParentEntity(null);
                        parentEntity.RemoveSummonEntity(entity);
                    }
                }
            }
            //载具死亡时，座位上的乘客死亡
            if (battleProxy.IsSingleGoldDungeon() && entity.IsMonster())
            {
                BattleNpcEntity func = (BattleNpcEntity)entity;
                if (FindEntityUtils.IsCarHead(func) || FindEntityUtils.IsCarriage(func))
                {

                    MultiGenUnitQueue.Instance.OnCarEntityDie(func, false);
                    MultiGenUnitQueue.Instance.AddWeelMars(func);
                }
                //载具上的乘客死亡
                if (func.GetEntityData().passengers != null)
                {
                    foreach (var item in func.GetEntityData().passengers)
                    {
                        item.DeleteMe();
                    }
                    func.GetEntityData().passengers = null;
                }
            }
            //是否协战
            bool isCooperate = battleProxy.battleType == BattleDefine.BattleType.cooperate;

            // An entity in diaup state returns here. It keeps its die state but gets no animation,
            // no deactivation and no removal.
            if (entity.IsState(BattleDefine.EntityState.diaup))
            {
                return;
            }

            //需要播放死亡动作
            bool needPlayDieAction = entity.IsMonster() || entity.IsHeroSummonMonster() || entity.IsStrategyUnit();
            if (entity.IsRampartStrategyUnit())
            {
                needPlayDieAction = entity.NeedPlayDieAnim();
            }

            if (entity.entityData.isWoodenPile)
            {
                // A wooden pile's death also removes the crystal golem record kept for its grid.
                battleDataProxy.RemoveCrystalGolem(groupIndex, entity.curGrid);
            }
            // When an action plays, waitRemoveEntity becomes false for the removal call below.
            // Otherwise the entity is hidden at once and removed with waiting. The action's third
            // argument is true only outside cooperate mode and for the local side.
            if (needPlayDieAction && !entity.isSuicide)
            {
                //播放死亡行为动作
                waitRemoveEntity = false;
                new UnitDieAction(entity, true, !isCooperate && battlePvpProxy.IsMe(entity.entityData.groupIndex));
            }
            else
            {

                entity.SetActive(false);
            }
            // Base id 31001 isn't removed; it gets buff 15000182 instead. Every other entity goes
            // to RemoveEntity.
            if (entity.entityData.baseId == 31001)
            {
                //虚弱触发buff
                BuffBase.Create(15000182, entity, null, false);
            }
            else
            {
                //移除实体
                battleEntityProxy.RemoveEntity(entity, waitRemoveEntity);
            }
            // In cooperate mode, dead monsters are also removed from the cooperate sub list.
            if (isCooperate)
            {
                if (entity.IsMonster())
                {
                    //协战模式
                    battleEntityProxy.RemoveCooperateSubList(entity);
                }
            }
        }

        /// <summary>
        /// 放置佣兵
        /// </summary>
        public bool PlaceHeroById(int heroId, int grid, BattleDefine.EnterDir dir, int groupIndex, int heroItemIndex = 0, bool isSuitableHeroStar = false)
        {
            // Places a hero on a grid and returns true on each path that finishes. An unknown hero
            // id or an occupied grid trips an assertion. The unappointed-grid value skips the
            // occupancy check.
            if (Game.Logic.DebugUtils.IS_DEBUG)
            {
                PrintUtils.LogColorFormat("BattleCtrl.PlaceHeroById(heroId[{0}], grid[{1}], heroItemIndex[{2}], dir[{3}], groupIndex[{4}])", heroId, grid, heroItemIndex, dir, groupIndex);
            }
            if (battleProxy.GetRoleAttr(heroId) == null)
            {
                AssertExUtils.IsTrue(false, "放置佣兵接口，不存在佣兵[关卡.{0}][佣兵Id.{1}]", battleProxy.levelId, heroId);
            }
            // The else-if chain means an occupied grid reaches neither placing branch.
            if (grid != BattleDefine.unAppointGrid && battleChessProxy.ExistPlaceInfoByGrid(grid, groupIndex))
            {
                AssertExUtils.IsTrue(false, "放置佣兵接口，对应格子已有佣兵[关卡.{0}][格子.{1}]", battleProxy.levelId, grid);
            }
            else if (playerBattleGuideCtrl.IsInGuiding() && !battleProxy.IsCooperate())
            {
                //引导中直接加入指令
                battleFrameActionCtrl.AddPlaceRoleIntegrateAction(grid, heroId, groupIndex, true, BattleDefine.HeroSource.Draw, heroItemIndex, 1, isSuitableHeroStar);
            }
            else
            {
                // Otherwise the same placement is packed as a frame action and sent through the
                // PVP proxy. When arena reporting is on, a robot "call" entry is also recorded.
                PlaceRoleIntegrateFrameAction placeAction = BattleFrameActionData.GetPlaceRoleIntegrateData(grid, heroId, groupIndex, true, BattleDefine.HeroSource.Draw, heroItemIndex, 1, isSuitableHeroStar);
                battlePvpProxy.SendMyHeroOp(placeAction);
                if (battleReportCtrl.GetIsNeedReportArenaData())
                {
                    battleReportCtrl.BuildReportRobotData(BattleDefine.RobotReportActionType.call, -1, "", null);
                }
            }
            return true;
        }

        /// <summary>
        /// 刷新时间缩放
        /// </summary>
        public void TimeScale()
        {
            // Only simulated battles change the global time scale. Outside simulation, the pause,
            // slow and speed flags are stored but not applied.
            if (!BattleDefine.isSimulateBattle)
            {
                return;
            }
            // Pause has the highest priority: guide pause or frame pause stops both Unity time and
            // vertex animation, ignoring slow time and speed.
            if (BattleDefine.isGuidePause || BattleDefine.framePause)
            {
                Time.timeScale = 0f;
                AnimationManager.GameSpeed = 0f;
                return;
            }
            // Slow time scales Unity time by opTimeScale but keeps animation speed at 1. Vertex
            // animations don't slow down with it.
            if (BattleDefine.isSlowTime)
            {
                Time.timeScale = BattleDefine.opTimeScale;
                AnimationManager.GameSpeed = 1f;
                return;
            }
            // In the normal case, Unity time follows the chosen speed and vertex animation follows
            // its own stored speed.
            Time.timeScale = BattleDefine.timeScale;
            AnimationManager.GameSpeed = BattleDefine.vertexAnimationSpeed;
        }

        /// <summary>
        /// 重置时间缩放
        /// </summary>
        public void ResetTimeScale()
        {
            // Clears slow time and every speed value to 1, then applies them directly without
            // TimeScale. This takes effect even outside simulation, and leaves the guide and frame
            // pause flags as they were.
            BattleDefine.isSlowTime = false;
            BattleDefine.opTimeScale = 1f;
            BattleDefine.timeScale = 1f;
            BattleDefine.vertexAnimationSpeed = 1f;
            Time.timeScale = BattleDefine.timeScale;
            AnimationManager.GameSpeed = BattleDefine.vertexAnimationSpeed;
        }

        /// <summary>
        /// 设置引导暂停
        /// </summary>
        public void SetGuidePause(bool flag)
        {
            PrintUtils.LogColorFormat("设置SetGuidePause.{0}", flag);
            // While a player guide runs, pausing starts the network failure timer and resuming
            // removes it.
            if (playerGuideCtrl.IsInGuiding())
            {
                if (flag)
                {
                    battlePvpCtrl.StartNetworkFailureTimer();
                }
                else
                {
                    battlePvpCtrl.RemoveNetworkFailureTimer();
                }
            }
            // Only the flag is stored; the pause takes effect the next time TimeScale runs.
            BattleDefine.isGuidePause = flag;
        }

        /// <summary>
        /// 设置帧暂停
        /// </summary>
        public void SetFramePause(bool flag)
        {
            // Outside simulation the frame pause flag isn't even stored.
            if (!BattleDefine.isSimulateBattle)
            {
                return;
            }
            BattleDefine.framePause = flag;
            TimeScale();
        }

        /// <summary>
        /// 设置慢动作
        /// </summary>
        public void SetSlowTime(bool flag, float scale)
        {
            PrintUtils.LogColorFormat("设置SetSlowTime.{0}", flag);
            BattleDefine.isSlowTime = flag;
            if (flag)
            {
                // A scale of 0 means the default of 0.3. For example, SetSlowTime(true, 0) gives
                // 0.3, SetSlowTime(true, 0.5) gives 0.5, and turning slow time off restores 1.
                BattleDefine.opTimeScale = scale == 0f ? 0.3f : scale;
            }
            else
            {
                BattleDefine.opTimeScale = 1f;
            }
            TimeScale();
        }

        /// <summary>
        /// 刷新倍速
        /// </summary>
        public void UpdateGameSpeed()
        {
            PrintUtils.LogColorFormat("设置倍速:{0}", BattleDefine.timeScale);
            // Any speed change cancels slow time first, so the new BattleDefine.timeScale applies
            // immediately, unless a pause is active.
            BattleDefine.isSlowTime = false;
            TimeScale();
        }

        /// <summary>
        /// 创建策略单位
        /// </summary>
        public T CreateStrategy<T>(int baseId, int grid, List<int> events, RangeInfo ranges, int groupIndex,
            VInt3 offset = null, int rampartId = 0, bool canAtk = false, int defenseId = 0) where T : BattleBaseEntity
        {
            // Builds a strategy unit from its config and registers it: grid blocking, attributes,
            // entity type by strategy_type, position, registration, events, and an optional
            // knock-back of monsters on the grid. It returns the entity cast to T.
            StrategyUnitInfo strategyUnitInfo = battleConfigProxy.Get_StrategyUnit_data_strategy_unit(baseId);
            AssertExUtils.IsNotNull(strategyUnitInfo, "无法根据[{0}]找到StrategyUnit_data_strategy_unit");


            //是否是协战关卡并且类型为障碍塔
            bool HitCooperateStrategyTower = (battleProxy.IsCooperate() || battleProxy.IsSingleTower()) && strategyUnitInfo.strategy_type == 6;

            bool isBlockSkill = false;
            //阻挡记录(1.技能关系位移特殊点 2.角色寻路 3.怪物预设路线)
            if (strategyUnitInfo.is_block_skill == 1 && !HitCooperateStrategyTower)
            {
                // A skill-blocking unit marks its grid as not walkable in the PVP move table. That
                // table covers skill displacement, role pathing and preset monster routes.
                battleLevelProxy.SetDicPvpCanMoveGrids(groupIndex, grid, false);
                isBlockSkill = true;
            }

            if (strategyUnitInfo.strategy_type == 6 && !HitCooperateStrategyTower)
            {
                //拦截怪物时即时加入障碍格
                battleLevelProxy.SetDicBarrierGrids(groupIndex, grid, baseId);
            }
            // Type 5 always blocks its grid and enters the barrier list, with no mode exception.
            if (strategyUnitInfo.strategy_type == 5)
            {
                //城墙障碍记录
                battleLevelProxy.SetDicPvpCanMoveGrids(groupIndex, grid, false);
                battleLevelProxy.SetDicBarrierGrids(groupIndex, grid, baseId);
            }
            // Any blocking unit tells the PVP proxy to recompute its route for this group.
            if (isBlockSkill)
            {
                //设置寻路ai为阻挡状态
                battlePvpProxy.SetChangeLine(groupIndex);
            }

            // The final offset is the config offset plus the caller's offset. offset_pos[0] is
            // used for X and offset_pos[1] for Z. For example, offset_pos {100, -50} with an
            // offset of (10, 0, 20) gives offsetX 110 and offsetZ -30. Missing entries count as 0.
            int offsetX = (strategyUnitInfo.offset_pos.Length != 0 ? strategyUnitInfo.offset_pos[0] : 0) + (offset != null ? offset.x : 0);
            int offsetZ = (strategyUnitInfo.offset_pos.Length > 1 ? strategyUnitInfo.offset_pos[1] : 0) + (offset != null ? offset.z : 0);

            TinyPos gridPos = battleLevelProxy.GetGridPos(grid);
            int posX = gridPos.x;
            int posZ = gridPos.z;
            posX += offsetX;
            posZ += offsetZ;

            //Y坐标比起其他高
            int posY = BattleDefine.offsetY;

            BattleBaseEntity entity = null;
            StrategyEntityData entityData = new StrategyEntityData();
            // Ids are handed out per group through the entity proxy.
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.baseId = baseId;
            entityData.group = BattleDefine.EntityGroup.friend;
            entityData.entityType = BattleDefine.EntityType.strategy_unit;
            entityData.grid = grid;
            // A group index of 0 leaves the field at its default value.
            if (groupIndex != 0)
            {
                entityData.groupIndex = groupIndex;
            }
            bool isDestroyAtk = false;
            entityData.attr = new EntityAttrDataInfo();

            // One random value from 1 to 1000 is stored under "encryptMultNum". For units other
            // than type 5, the same value also becomes hp and max_hp.
            int convertHp = BaseUtils.MathRandom(1, 1000);
            entityData.attr["encryptMultNum"] = convertHp;
            if (strategyUnitInfo.strategy_type == 5)
            {
                // Type 5 takes its attributes from the role strategy attributes for this group.
                // Every other type starts with each known attribute at 0, plus the three move
                // speed entries.
                battleProxy.SetRoleStrategyAttr(entityData.attr, groupIndex);
            }

            else
            {
                foreach (var attr in KvData.AttrIdToName)
                {
                    entityData.attr[attr.Value] = 0L;
                }
                entityData.attr["base_move_speed"] = 0L;   //基础移动速度
                entityData.attr["add_move_speed"] = 0L;    //基础速度加成
                entityData.attr["mult_move_speed"] = 0L;   //基础速度叠加百分比
                entityData.attr[BattleDefine.Attr.hp] = convertHp;
                entityData.attr[BattleDefine.Attr.max_hp] = convertHp;
            }

            //战略单位
            if (strategyUnitInfo.strategy_type == 1)
            {
                entity = new BattleStrategyEntity(entityData);
            }
            else if (strategyUnitInfo.strategy_type == 5)
            {
                //新城墙实体
                entityData.entityType = BattleDefine.EntityType.role_strategy;
                entityData.subType = BattleDefine.EntitySubType.role_strategy;
                entityData.specialAttr = new List<ScSpecAttr>();
                entityData.canAtk = canAtk;
                entity = new BattleRoleStrategyEntity(entityData);
                //绑定一个AI脑子
                AIBase.Create(AIDefine.NameToId.RoleStrategyAi, entity, null);
            }
            else if (strategyUnitInfo.strategy_type == 3)
            {
                //模型陷阱
                entityData.subType = BattleDefine.EntitySubType.rampart;
                entity = new BattleStrategyEntity(entityData);
                ((BattleStrategyEntity)entity).rampartId = rampartId;//设置模型城墙实体唯一id
                // In cooperate mode, a type 3 unit on grid 247 becomes the rampart centre for both
                // group 1 and group 2.
                if (battleProxy.IsCooperate())
                {
                    if (grid == 247)
                    {
                        battlePvpProxy.SetRampartCenterEntity(1, (BattleStrategyEntity)entity);
                        battlePvpProxy.SetRampartCenterEntity(2, (BattleStrategyEntity)entity);
                    }
                }
            }
            else if (strategyUnitInfo.strategy_type == 6)//障碍塔
            {
                //可以阻挡怪物的障碍塔
                if (strategyUnitInfo.is_block_monster == 1)
                {
                    entityData.subType = BattleDefine.EntitySubType.barrier_strategy;
                }
                entity = new BattleStrategyEntity(entityData);
            }
            //我方升降政策
            else if (strategyUnitInfo.strategy_type == 7)
            {
                entity = new BattleStrategyEntity(entityData);
                if (!battleProxy.IsCooperate())
                {
                    // Outside cooperate mode, a type 7 unit on grid 117 becomes the rampart centre
                    // for its own group only.
                    if (grid == 117)
                    {
                        battlePvpProxy.SetRampartCenterEntity(groupIndex, (BattleStrategyEntity)entity);
                    }
                }
            }
            else if (strategyUnitInfo.strategy_type == 8)//特效地面
            {
                entity = new BattleStrategyEntity(entityData);
            }

            else if (strategyUnitInfo.strategy_type == 9)//场景物体
            {
                entity = new BattleStrategyEntity(entityData);
            }
            else if (strategyUnitInfo.strategy_type == 4)//我方炮塔
            {
                entityData.subType = BattleDefine.EntitySubType.rampart_organ;
                entityData.specialAttr = new List<ScSpecAttr>();
                entityData.defenseId = defenseId;
                entityData.step = 1;
                entity = new BattleRampartStrategyEntity(entityData);
                // Only base id 80002 triggers the knock-back of monsters on its grid further
                // below. Base id 80003 in single guild challenge uses the strategy-specific Y
                // offset.
                isDestroyAtk = entityData.baseId == 80002;
                if (entityData.baseId == 80003 && battleProxy.IsSingleGuildChallenge())
                {
                    posY = BattleDefine.offsetStrategyY;
                }
            }
            entity.Create();
            //场景配置的摆位
            if (SceneData.data_battle_scene_config.TryGetValue(battleProxy.config.scene_resource_id, out SceneBattleConfigInfo sceneBattleConfigInfo)
                && sceneBattleConfigInfo.strategy_id.Length != 0)
            {
                foreach (var item in sceneBattleConfigInfo.strategy_id)
                {
                    int modelId = StrategyUnitData.data_strategy_unit[item].model_id;
                    if (modelId != 0 && modelId == strategyUnitInfo.model_id)
                    {
                        posX = strategyUnitInfo.offset_pos[0];
                        posY = BattleDefine.offsetY + strategyUnitInfo.offset_pos[1];
                        posZ = strategyUnitInfo.offset_pos[2];
                    }
                }
            }

            entity.InitPos(posX, posY, posZ);
            // Every unit except base id 80001 is turned to face +Z, toward a point 1000 ahead on
            // the Z axis.
            if (baseId != 80001)
            {
                entity.RotateToPos(VInt3.Pop(posX, posY, posZ + 1000), false);
            }

            // The entity is registered with both the entity and strategy proxies before InitGrid,
            // and before the events below receive it.
            battleEntityProxy.AddEntity(entityData.id, entity);

            battleStrategyProxy.AddStrategyEntity(entity);
            entity.InitGrid();

            //事件ID
            List<EventBase> strategyEvents = new List<EventBase>();
            // Each event is created with the grid, entity, ranges and group index. Its class is
            // found by event type, and StrategyInit(baseId) and OnInitComponent are called by
            // reflection only when that class defines them. A missing event-type mapping trips an
            // assertion.
            Action<int> addEvent = (int eventId) =>
            {
                Dictionary<string, object> dictParam = new Dictionary<string, object>();
                dictParam["grid"] = grid;
                dictParam["entity"] = entity;
                dictParam["ranges"] = ranges;
                dictParam["groupIndex"] = groupIndex;
                EventBase eventBase = EventBase.Create(eventId, dictParam);

                LevelEventInfo LevelEventInfo = LevelEventData.data_event_data[eventId];
                string targetLuaEvent;
                bool hasEvent = EventDefine.Index.TryGetValue(LevelEventInfo.event_type, out targetLuaEvent);
                AssertExUtils.IsTrue(hasEvent, "无法根据[{0}]获取到Event Class", LevelEventInfo.event_type);
                string eventName = "Game.Bussiness." + targetLuaEvent;

                Type type = Game.Logic.ClassUtils.GetClass(Game.Logic.AssemblyType.CSharp, "Game.Bussiness." + targetLuaEvent);
                if (Game.Logic.ClassUtils.HasMethod(type, "StrategyInit"))
                {
                    Game.Logic.ClassUtils.InvokeMethod(Game.Logic.AssemblyType.CSharp, eventBase, eventName, "StrategyInit", baseId);
                }
                if (Game.Logic.ClassUtils.HasMethod(type, "OnInitComponent"))
                {
                    Game.Logic.ClassUtils.InvokeMethod(Game.Logic.AssemblyType.CSharp, eventBase, eventName, "OnInitComponent");
                }
                strategyEvents.Add(eventBase);
            };

            //配置添加事件
            foreach (int item in strategyUnitInfo.event_list)
            {
                addEvent(item);
            }

            //外部添加事件
            if (events != null)
            {
                foreach (int item in events)
                {
                    addEvent(item);
                }
            }
            // The event list is written by reflection into the strategyEvents field of the
            // entity's concrete type. CheckoutDie later walks that list to tear the events down.
            if (entity.IsRoleStrategy())
            {
                Game.Logic.ClassUtils.SetFieldValue<BattleRoleStrategyEntity>(entity, "strategyEvents", strategyEvents);
            }
            else if (entity.IsRampartStrategyUnit())
            {
                Game.Logic.ClassUtils.SetFieldValue<BattleRampartStrategyEntity>(entity, "strategyEvents", strategyEvents);
            }
            else
            {
                Game.Logic.ClassUtils.SetFieldValue<BattleStrategyEntity>(entity, "strategyEvents", strategyEvents);
            }

            // OnInitComplete runs only after every event is attached.
            entity.OnInitComplete();
            #region 策略单位打断格子上的怪物并弹开
            if (isDestroyAtk)
            {
                // Monsters on the unit's grid and hero summons on the same grid are collected into
                // pooled lists. The summon list goes back to its pool before the loop; the other
                // list is released at the end.
                List<BattleBaseEntity> checkEntitys = FindEntityPool.Get();
                foreach (var item in battleMonsterGridCtrl.GetGridEntitys(groupIndex, grid))
                {
                    checkEntitys.Add(item);
                }
                List<BattleNpcEntity> sumonList = FindNpcEntityPool.Get();
                battleEntityProxy.GetHeroSummonListByGroupIndex(groupIndex, sumonList);
                foreach (BattleNpcEntity battleNpcEntity in sumonList)
                {
                    if (battleNpcEntity.curGrid == grid)
                    {
                        checkEntitys.Add(battleNpcEntity);
                    }
                }
                FindNpcEntityPool.Release(sumonList);

                // Push targets are the grids returned for Orientation4 around this grid. Each
                // selectable monster or hero summon gets buff 210002 aimed at a random one. If no
                // grid comes back, the chosen target is 0 and that unit isn't pushed.
                List<int> brickWallTargetGrids = BattleUtils.GetRangeGrids(grid, BattleDefine.Orientation4);
                foreach (var item in checkEntitys)
                {
                    if (item.IsMonster() || item.IsHeroSummonMonster())
                    {
                        if (item.CanSelect())
                        {
                            int index = BattleHelper.Random(0, brickWallTargetGrids.Count - 1);
                            int targetIndex = brickWallTargetGrids.Count > 0 ? brickWallTargetGrids[index] : 0;
                            if (targetIndex != 0)
                            {
                                Dictionary<string, object> dict = new Dictionary<string, object>()
                                {
                                    { "targetGrid",targetIndex},
                                };
                                BuffBase.Create(210002, item, dict, false);
                            }
                        }
                    }
                }

                FindEntityPool.Release(checkEntitys);
            }
            #endregion
            // The cast is a runtime cast. T has to match the concrete class chosen by
            // strategy_type, or the cast throws InvalidCastException.
            return (T)entity;
        }
        /// <summary>
        /// 创建PVE站位怪物
        /// </summary>
        private BattleNpcEntity CreatePveStandUnit(int baseId, int groupIndex, int monsterLev, int grid, int targetGrid, Dictionary<string, object> param, int mapHp)
        {
            // Builds an enemy monster standing on a fixed grid and facing another grid, at round 0
            // and gate 1, flagged as cooperate group and source. Attributes follow monsterLev.
            UnitInfo unitInfo = battleConfigProxy.Get_UnitData_data_unit_data(baseId);
            int _road_index = 0;
            int round = 0;
            int gateId = 1;
            int offsetX = ConfigUtils.GetParamInt(param, "offsetX", 0);
            int offsetZ = ConfigUtils.GetParamInt(param, "offsetZ", 0);

            MonsterEntityData entityData = new MonsterEntityData();
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.baseId = baseId;
            entityData.rotateSpeed = unitInfo.rotate_speed;
            entityData.group = BattleDefine.EntityGroup.enemy;
            entityData.round = round;
            entityData.gateId = gateId;
            entityData.entityType = BattleDefine.EntityType.monster;
            entityData.isFly = unitInfo.walk_type == 1;
            entityData.config = unitInfo;
            entityData.attrCalLev = monsterLev;
            entityData.groupIndex = groupIndex;
            entityData.routeIndex = _road_index;
            entityData.source = true;
            entityData.lineNodeIndex = 1;
            entityData.genFrame = BattleDefine.logicFrame;
            entityData.attrCalLev = monsterLev; //策划要求属性跟摆位根p等级走
            entityData.lev = monsterLev;
            entityData.isCooperateGroup = true;

            entityData.attr = new EntityAttrDataInfo();
            UnitAttrData unitAttrData = new UnitAttrData()
            {
                baseId = entityData.baseId,
                attrDict = entityData.attr,
                lev = entityData.lev,
                attrCalLev = entityData.attrCalLev,
                groupIndex = entityData.groupIndex,
                gateId = entityData.gateId
            };
            battleProxy.SetUnitAttr(unitAttrData);

            // Each param key is written by reflection to the MonsterEntityData field of the same
            // name, so every key must match a field of that class.
            if (param != null)
            {
                //设置扩展属性
                foreach (var item in param)
                {
                    Game.Logic.ClassUtils.SetFieldValue<MonsterEntityData>(entityData, item.Key, item.Value);
                }
            }

            TinyPos gridPos = battleLevelProxy.GetGridPos(grid);
            int posX = gridPos.x;
            int posZ = gridPos.z;
            //create unit
            BattleNpcEntity entity;
            entity = new BattleNpcEntity(entityData);
            entity.Create();
            //init pos
            //Y坐标
            int posY = BattleDefine.offsetY;
            entity.InitPos(posX, posY, posZ);
            //朝向
            TinyPos rotatePos = battleLevelProxy.GetGridPos(targetGrid);
            posX = rotatePos.x;
            posZ = rotatePos.z;
            VInt3 rot = VInt3.Pop(posX, 0, posZ);

            // The facing target is the centre of targetGrid at height 0.
            entity.RotateToPos(rot);
            battleEntityProxy.AddEntity(entityData.id, entity);
            entity.InitGrid();
            // The monster is entered into the monster grid table and the overhead type display
            // before its skills and AI are set up.
            battleMonsterGridCtrl.EnterGrid(entity, grid, entity.entityData.groupIndex);

            battleMonsterSpecTypeCtrl.PutIntoWar(entity);

            //创建跑图AI
            if (param == null)
            {
                HashSet<int> priorityMap = new HashSet<int>();
                foreach (var item in unitInfo.skill_list)
                {
                    int baseSkillId = item[0];
                    int skillLevel = item[1];
                    SkillInfo baseSkillInfo = battleConfigProxy.Get_SkillData_data_skill_base(baseSkillId);
                    AssertExUtils.IsNotNull(baseSkillInfo, "怪物技能不存在[怪物ID:{0}][技能ID:{1}]", entity.entityData.baseId, baseSkillId);
                    //被动技能
                    if (baseSkillInfo.rel_type == 1)
                    {
                        //被动技能加入被动逻辑
                        GeometryPassiveSkill passiveSkillWrap = new GeometryPassiveSkill(baseSkillId, skillLevel, entity);
                        entity.AddPassiveSkill(passiveSkillWrap);
                        continue;
                    }
                    //优先级不允许配置相同,自动AI选择(相同优先级控制策划去规避读表异常)
                    if (priorityMap.Contains(baseSkillInfo.priority))
                    {
                        AssertExUtils.IsTrue(false, "怪物存在相同优先级技能[怪物ID:{0}][技能ID:{1}]", baseId, baseSkillId);
                    }
                    else
                    {
                        priorityMap.Add(baseSkillInfo.priority);
                    }

                    #region 新的技能逻辑
                    GeometryEntitySkill entitySkill = new GeometryEntitySkill(baseSkillId, skillLevel, entity);
                    entity.AddSkill(entitySkill);
                    #endregion

                }
                // Skills are sorted once, after all of them have been added, so the AI sees them
                // in its expected order.
                entity.SortSkills();
                //跑图AI
                AIBase.Create(AIDefine.NameToId.FloorPveUnitAi, entity, new AiCreateParam() { x = posX, z = posZ });
            }

            //event msg
            battleEventCtrl.OnCreateUnit(entity.entityData.id, entity.entityData.baseId, entity.entityData.groupIndex,
                BattleDefine.EntityType.monster, grid);
            //add round num
            battleLevelProxy.AddRoundUnitNum(entity.GetEntityData().round, (BattleDefine.UnitCategoryType)unitInfo.unit_category_type, 1,
                groupIndex, BattleDefine.EntityType.monster, false);

            //重新设置怪物血量 用于模型渲染
            if (mapHp != 0)
            {
                entity.SetAttr(BattleDefine.Attr.max_hp, mapHp);
                entity.SetAttr(BattleDefine.Attr.hp, mapHp);
                if (entity.entityTop != null)
                {
                    entity.entityTop.RefreshHp();
                }
            }
            return entity;
        }

        /// <summary>
        /// 创建UI摆位佣兵
        /// </summary>
        /// <param name="grid">摆放的格子</param>
        public void CreateMainUIStandUnit(int baseId, int grid, int targetGrid, MainUIStandUnitParam param)
        {
            // Builds a decorative monster for the main UI in group 1 at level 1. It doesn't count
            // toward round unit totals, and it shows late unless this is the first UI battle.
            UnitInfo unitInfo = battleConfigProxy.Get_UnitData_data_unit_data(baseId);
            int _road_index = 0;
            int round = 0;
            int gateId = 1;
            int offsetX = param.offsetX;
            int offsetZ = param.offsetZ;
            int showOffsetX = param.showOffsetX ?? 0;
            int showOffsetZ = param.showOffsetZ ?? 0;
            int scale = param.scale ?? 1000;
            int groupIndex = 1;
            int monsterLev = 1;

            MonsterEntityData entityData = new MonsterEntityData();
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.baseId = baseId;
            entityData.rotateSpeed = unitInfo.rotate_speed;
            entityData.group = BattleDefine.EntityGroup.enemy;
            entityData.round = round;
            entityData.gateId = gateId;
            entityData.entityType = BattleDefine.EntityType.monster;
            entityData.isFly = unitInfo.walk_type == 1;
            entityData.config = unitInfo;
            entityData.attrCalLev = monsterLev;
            entityData.groupIndex = groupIndex;
            entityData.routeIndex = _road_index;
            entityData.lineNodeIndex = 1;
            entityData.genFrame = BattleDefine.logicFrame;
            entityData.attrCalLev = monsterLev; //策划要求属性跟摆位根p等级走
            entityData.lev = monsterLev;

            entityData.attr = EntityData.CreateEntityAttr();
            UnitAttrData unitAttrData = new UnitAttrData()
            {
                baseId = entityData.baseId,
                attrDict = entityData.attr,
                lev = entityData.lev,
                attrCalLev = entityData.attrCalLev,
                groupIndex = entityData.groupIndex,
                gateId = entityData.gateId,
            };
            battleProxy.SetUnitAttr(unitAttrData);

            // 不计入回合数
            entityData.notCalRoundUnit = true;
            // 是否延后显示
            entityData.delayShow = !BattleDefine.isFirstUiBattle;

            entityData.showName = param.showName;

            entityData.isMainUIStandUnit = true;

            TinyPos gridPos = battleLevelProxy.GetGridPos(grid);
            int posX = gridPos.x;
            int posZ = gridPos.z;

            //create unit
            BattleMainuiStandNpcEntity entity;
            entity = new BattleMainuiStandNpcEntity(entityData);
            entity.Create();
            //init pos
            //Y坐标
            int posY = BattleDefine.offsetY;
            // The logical position includes offsetX and offsetZ. The render position is then
            // shifted again by showOffset times 0.001, so a showOffsetX of 500 moves it 0.5 along
            // X.
            entity.InitPos(posX + offsetX, posY, posZ + offsetZ);
            //朝向
            TinyPos rotatePos = battleLevelProxy.GetGridPos(targetGrid);
            posX = rotatePos.x;
            posZ = rotatePos.z;
            VInt3 rot = VInt3.Pop(posX, 0, posZ);

            entity.RotateToPos(rot);
            battleEntityProxy.AddEntity(entityData.id, entity);
            entity.InitGrid();

            //add round num
            battleLevelProxy.AddConfigMonsterNum(entityData.groupIndex, 1);

            // An AI is attached only when createAI is non-zero.
            if (param.createAI != 0)
            {
                // 挂载AI
                AIBase.Create(param.createAI, entity);
            }
            // disableBeAtkSelect stops the unit from moving and from being selected as an attack
            // target.
            if (param.disableBeAtkSelect)
            {
                entity.SetState(BattleDefine.EntityState.disable_move);
                entity.SetState(BattleDefine.EntityState.disable_be_atk_select);
            }

            Vector3 v = entity.GetRenderPos();
            float x = v.x + showOffsetX * 0.001f;
            float y = v.y;
            float z = v.z + showOffsetZ * 0.001f;
            CustomUnityUtils.SetLocalPosition(entity.transform, x, y, z);
            // A missing scale defaults to 1000 and is passed with 100000 as the second argument.
            entity.SetScale(scale, 100000);

            entity.PlayAnim("stand", 0.0f);

            // The new id is saved with the hero skill preview controller.
            Facade.GetCtrl<BattleHeroSkillPreviewCtrl>().SaveMonster(entity.entityData.id);
        }

        /// <summary>
        /// 创建PVP怪物
        /// </summary>
        public BattleNpcEntity CreatePvpUnit(int baseId, int round, int gateId, int attrCalLev, int tempRouteIndex, int groupIndex,int lineId,
            BattleDefine.GridOffsetDir offsetDir = BattleDefine.GridOffsetDir.none,
            float pvpHpFix = 0)
        {
            // Unit category 4 counts as boss and 3 as elite; this only affects the lane offset
            // below.
            UnitInfo unitInfo = battleConfigProxy.Get_UnitData_data_unit_data(baseId);
            bool isBoss = unitInfo.unit_category_type == 4;
            bool isElite = unitInfo.unit_category_type == 3;
            int nodeIndex = 1;
            MonsterEntityData entityData = new MonsterEntityData();
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.baseId = baseId;
            entityData.rotateSpeed = unitInfo.rotate_speed;
            entityData.group = BattleDefine.EntityGroup.enemy;
            entityData.round = round;
            entityData.gateId = gateId;
            entityData.entityType = BattleDefine.EntityType.monster;
            entityData.isFly = unitInfo.walk_type == 1;
            entityData.config = unitInfo;
            entityData.lineNodeIndex = nodeIndex;
            entityData.isNotPingPong = true;
            // With random offsets on, an explicit direction from the caller wins. Otherwise normal
            // monsters get a random side and bosses or elites walk the centre. With random offsets
            // off, every monster uses the right offset.
            if (BattleDefine.monsterRandomOffset)
            {
                if (offsetDir != BattleDefine.GridOffsetDir.none)
                {
                    entityData.offsetDir = offsetDir;
                }
                else if (!isBoss && !isElite)
                {
                    entityData.offsetDir = BattleUtils.GetRandomOffsetDir();
                }
                else
                {
                    entityData.offsetDir = BattleDefine.GridOffsetDir.none;
                }
            }
            else
            {
                entityData.offsetDir = BattleDefine.GridOffsetDir.right;
            }
            //属性等级强制读取摆位配置
            entityData.attrCalLev = attrCalLev;
            //数值怪等级读等级表配置
            entityData.lev = entityData.attrCalLev;

            // A lineId of 0 means the PVP proxy picks the current line for this group and
            // temporary route index.
            if (lineId == 0)
            {
                lineId = battlePvpProxy.GetChangeLine(groupIndex, tempRouteIndex);
            }
            entityData.routeIndex = lineId;
            entityData.tempRouteIndex = tempRouteIndex;
            entityData.groupIndex = groupIndex;

            GateElement gate = battleLevelProxy.GetGate(gateId);
            // A pvpHpFix of 0 counts as 1, so hpFactor is just the gate's factor. For example, a
            // gate factor of 1.2 with a fix of 1.5 gives 1.8.
            if (pvpHpFix == 0)
                pvpHpFix = 1;
            float hpFactor = gate.hpFactor * pvpHpFix;
            float phyFactor = gate.phyFactor;

            entityData.attr = EntityData.CreateEntityAttr();
            UnitAttrData unitAttrData = new UnitAttrData()
            {
                hpFactor = hpFactor,
                phyFactor = phyFactor,
                baseId = entityData.baseId,
                attrDict = entityData.attr,
                lev = entityData.lev,
                attrCalLev = entityData.attrCalLev,
                groupIndex = entityData.groupIndex,
                gateId = entityData.gateId
            };
            battleProxy.SetUnitAttr(unitAttrData);

            RouteElement route = battleLevelProxy.GetLine(entityData.routeIndex);
            entityData.lineNodeIndex = nodeIndex;
            // An unknown route logs every input and returns null. Callers must handle a null
            // monster.
            if (route == null)
            {
                PrintUtils.LogErrorFormat("CreatePvpUnit出错.[baseId.{0}][round.{1}][gateId.{2}][routeIndex.{3}][groupIndex.{4}][tempRouteIndex.{5}][lev.{6}][attrCalLev.{7}]",
                    baseId, round, gateId, entityData.routeIndex, groupIndex, tempRouteIndex, entityData.lev, entityData.attrCalLev);
                return null;
            }

            // Monsters start on route node 1 and face node 2, so the route needs at least three
            // nodes.
            int fromGrid = route.nodes[nodeIndex].grid;
            int targetGrid = route.nodes[nodeIndex + 1].grid;

            VInt3 fromPos = BattleUtils.GetGridPosByOffset(fromGrid, targetGrid, 0, entityData.offsetDir, fromGrid, battleProxy.battleType);
            VInt3 toPos = BattleUtils.GetGridPosByOffset(fromGrid, targetGrid, 0, entityData.offsetDir, targetGrid, battleProxy.battleType);
            int posY = BattleDefine.offsetY;

            BattleNpcEntity entity = new BattleNpcEntity(entityData);
            entity.Create();
           
            // The route is stored as move_lineing state before the entity is positioned and
            // queued. DieHandle later reads the same state to find the route's end grid.
            entity.SetState(BattleDefine.EntityState.move_lineing, route);

            entity.InitPos(fromPos.x, posY, fromPos.z);
            entity.RotateToPos(toPos);

            battleEventCtrl.OnQueueCreateUnit(entity.entityData.groupIndex, entity);

            // The creation event fires first. The monster then goes into the multi-unit or the
            // single generation queue, depending on BattleDefine.isUseMultiGenUnit.
            if (BattleDefine.isUseMultiGenUnit)
            {
                MultiGenUnitQueue.Instance.InitUnit(entity, fromGrid);
            }
            else
            {
                GenUnitQueue.Instance.InitUnit(entity, fromGrid);
            }
            return entity;
        }
        //技能打断处理
        public bool CheckoutBreakSkill(BattleBaseEntity entity, BattleDefine.EntityState state)
        {
            // Returns true when there is no linked skill, the skill can't be found, or it was
            // broken. It returns false only when the linked skill's config sets do_break to 0.
            int skillId = entity.GetStateInt(BattleDefine.EntityState.rel_skill);
            if (skillId == 0)
            {
                //没有技能关联处理
                return true;
            }
            GeometryEntitySkill activeSkill = entity.GetSkillById(skillId);
            if (activeSkill == null)
            {
                return true;
            }
            AssertExUtils.IsNotNull(activeSkill, "entity[{0}] groupIndex[{1}]无法通过技能id[{2}]获取到技能", entity.entityData.baseId, entity.entityData.groupIndex, skillId);
            if (activeSkill.GetBaseConfig().do_break == 0)
            {
                //无打断效果
                return false;
            }
            activeSkill.RelBreak();
            return true;
        }

        //取消战斗中的所有操作
        public void CancelOperate()
        {
            // Outside a battle this does nothing. Inside one, it notifies listeners first, then
            // cancels the map click operation.
            if (!Facade.GetProxy<BattleProxy>().isBattle)
            {
                return;
            }
            NotifyEvent("CancelOperate");
            MapClick.Instance.CancelOperate();
        }

        public bool CheckShowMonsterTips()
        {
            // Monster tips show in single mode for missions of type 1 whose chapter is at least
            // the first value of chess constant 101. They show unconditionally in PVP, gold
            // dungeon, guild challenge, weekly challenge, tower and Christmas challenge.
            bool isShow = false;
            int needChapterId = BattleData.data_chess_const[101].GetArrayInt()[0];
            Game.BussinessData.MissionInfo missionInfo = battleProxy.missionConfig;
            if ((battleProxy.IsSingleMode() && missionInfo != null && missionInfo.chapter_id >= needChapterId
                && missionInfo.mission_type == 1))
            {
                isShow = true;
            }
            if (battleProxy.IsPvp()
                || battleProxy.IsSingleGoldDungeon()
                || battleProxy.IsSingleGuildChallenge()
                || battleProxy.IsSingleWeekChallenge()
                || battleProxy.IsSingleTower()
                || battleProxy.IsSingleChristmasChallenge())
            {
                isShow = true;
            }
            return isShow;
        }


        #region 配置保护

        /// <summary>
        /// 检查是否存在配置修改痕迹 返回true说明有痕迹
        /// </summary>
        public bool CheckMonsterConfig()
        {
            // Returns true if a public static bool field on KvData, with its name built from
            // characters, is set to true. Otherwise it reads a public static string field and
            // scans its UTF-8 bytes for a fixed byte run.
            System.Type type = typeof(KvData);
            string className = new string(new char[]{
                    'K', 'v', 'D', 'a', 't', 'a'
                });
            string testFieldName = new string(new char[]
               {
                    't', 'e', 's', 't', 'i', 'n'
               });
            Type except = type;
            if (except != null)
            {
                var testField = except.GetField(testFieldName, BindingFlags.Public | BindingFlags.Static);
                if (testField != null && testField.FieldType == typeof(bool) && (bool)testField.GetValue(null) == true)
                    return true;
            }
            string activeUrl = (type.GetField(new string(new char[]{
            'a', 'c', 't', 'i', 'v', 'e','U','r','l'}),
                BindingFlags.Public | BindingFlags.Static))?.GetValue(null) as string;

            // A missing or empty string counts as no match.
            if (string.IsNullOrEmpty(activeUrl))
                return false;

            int[] targetSequence = new[] { 49, 50, 55, 46, 48, 46, 48, 46, 49 };
            int matchIndex = 0;

            // Matching advances one position for each byte equal to the next expected value. On a
            // mismatch after a partial match it starts over, and the current byte can begin a new
            // match. The method returns true once the whole run has appeared in consecutive bytes.
            foreach (byte b in Encoding.UTF8.GetBytes(activeUrl))
            {
                if (matchIndex < targetSequence.Length)
                {
                    if (b == targetSequence[matchIndex])
                    {
                        matchIndex++;
                    }
                    else if (matchIndex > 0)
                    {
                        matchIndex = 0;
                        if (b == targetSequence[0])
                        {
                            matchIndex = 1;
                        }
                    }
                }

                if (matchIndex == targetSequence.Length)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 宝箱掉落后周围怪物弹开的目标范围
        /// </summary>

        private static readonly int[][] BoxJumpTargetRange =
              {
                    new[] { -2, 0 },new[] { -2, -1 },new[] { -2, -2 },
                    new[] { 2,  0 },new[] { 2,  -1 },new[] { 2,  -2 },
                    new[] { 0, -2 },new[] { -1,  -2 },new[] { 1,  -2 },
                };
        #endregion

    }
}
