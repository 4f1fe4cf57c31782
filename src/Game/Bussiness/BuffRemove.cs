/*
 * Decides whether a buff should be removed by checking its configured removal conditions against
 * the buff and the entity it is bound to. A shared instance caches battle proxies, a controller
 * and a facade, then maps each condition-name string to a handler method. IsRemove walks the
 * condition array and stops at the first handler that returns true, so the conditions combine as a
 * logical OR. Handlers read their parameters either from the buff's param data or from the
 * condition record, and most of them treat a missing entity as grounds for removal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

namespace Game.Bussiness
{
    public class BuffRemove :BaseClass
    {
        /// <summary>
        /// Created when the type is initialized, and its constructor fills the handler table, so
        /// the handlers are registered before any IsRemove call.
        /// </summary>
        public static BuffRemove Instance = new BuffRemove();

        private BattlePvpProxy battlePvpProxy;
        private BattleEntityProxy battleEntityProxy;
        private BattleFacade battleFacade;
        private BattleLevelProxy battleLevelProxy;
        private BattleProxy battleProxy;
        private BattleLiveHeroDataCtrl battleLiveHeroDataCtrl;       

        /// <summary>
        /// Keys are the strings stored in BuffRemoveCondInfo.条件, and assigning an existing key
        /// replaces its handler.
        /// </summary>
        private Dictionary<string, Func<BuffBase, BussinessData.BuffRemoveCondInfo, bool>> removeHandles = new(); 
        
        public BuffRemove()
        {
            // Runs before the handlers are registered, so the cached proxies exist before any
            // handler can use them.
            OnLuaReload();
            removeHandles["离开触发者范围"] = ExitSrcRange;
            removeHandles["普攻切换目标"] = NormalAtkChangeTarget;
            removeHandles["目标离开触发者范围"] = TargetExitSrcRange;
            removeHandles["不存在被动"] = NotExistPassive;
            removeHandles["无法攻击"] = CantAttack;
            removeHandles["剩余1星"] = HeroToOneStar;
            removeHandles["存在英雄"] = ExistHero;
            removeHandles["不存在BUFF"] = NotExistBuff;
            removeHandles["被击飞"] = IsLevitate;
            removeHandles["被冰冻"] = IsFrozen;
            removeHandles["距离城墙距离"] = RampartLength;
        }

        void OnLuaReload()
        {
            // Each ?? keeps a reference that is already cached and only looks one up while the
            // field is still null, so calling this again does not replace existing references.
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battleFacade = battleFacade ?? Facade.GetFacade<BattleFacade>();
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battleLiveHeroDataCtrl = battleLiveHeroDataCtrl ?? Facade.GetCtrl<BattleLiveHeroDataCtrl>();
        }
       
        /// <summary>
        /// 判读是否符合移除逻辑
        /// </summary>
        /// <param name="buff"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public bool IsRemove(BuffBase buff, BussinessData.BuffRemoveCondInfo[] param)
        {
            // An empty condition array means there is no removal rule, and the buff is kept.
            if (param.Length == 0)
            {
                return false;
            }
            // For example, with conditions [A false, B true, C] the loop returns at B, and C is
            // never evaluated.
            foreach (var removeParam in param)
            {
                if (CheckoutRemove(buff, removeParam))
                    return true;
            }

            return false;
        }

        private bool CheckoutRemove(BuffBase buff, BussinessData.BuffRemoveCondInfo removeParam)
        {
            var conditionType = removeParam.条件;

            // A null or empty condition name falls through to the log call and keeps the buff.
            if (!string.IsNullOrEmpty(conditionType))
            {
                // A condition name with no registered handler keeps the buff.
                if (!removeHandles.TryGetValue(conditionType, out var handle))
                    return false;
                return handle(buff, removeParam);
            }

            PrintUtils.Log("在removeParam里找不到'条件'");
            return false;
        }

        /// <summary>
        /// 离开触发者范围
        /// </summary>
        public bool ExitSrcRange(BuffBase buff, BussinessData.BuffRemoveCondInfo removeParam)
        {
            // The source entity id is read from the buff's params and defaults to 0 when absent;
            // if that entity is not found, the buff is removed.
            var entityId = ConfigUtils.GetParamInt(buff.param, "entityId", 0);
            var ett = battleEntityProxy.GetEntity(entityId);
            if (ett == null)
            {
                return true;
            }

            // The range is anchored at the source entity's position and facing, and only the X and
            // Z components of the facing are copied.
            var relSrc = new SkillRelTransInfo();
            var pos = ett.GetPos();
            var dir = ett.GetForward();
            relSrc.posX = pos.x;
            relSrc.posY = pos.y;
            relSrc.posZ = pos.z;
            relSrc.dirX = dir.x;
            relSrc.dirZ = dir.z;
            var rangeInfo = ConfigUtils.GetParamRangeInfo(buff.param, "range");

            // The result is negated, so the buff is removed when the bound entity lies outside the
            // range around the source.
            return !GeometryFindEntity.InRangeEntity(buff.bindEntity.GetPos(),
                relSrc, rangeInfo);
        }
        
        public bool NormalAtkChangeTarget(BuffBase buff, BussinessData.BuffRemoveCondInfo removeParam)
        {
            var targetId = ConfigUtils.GetParamInt(buff.param, "targetId", 0);
            var entity = battleEntityProxy.GetEntity(targetId);
            // The buff is removed when the stored target no longer exists or when the bound entity
            // has no current normal-attack target (id 0).
            if (entity == null || buff.bindEntity.normalAtkTargetId == 0)
            {
                return true;
            }

            var curTarget = buff.bindEntity.normalAtkTargetId;
            // For example, a stored targetId of 12 and a current normal-attack target of 15 gives
            // true and removes the buff, while 12 and 12 keeps it.
            return targetId != curTarget;
        }

        /// <summary>
        /// 目标离开触发者范围
        /// </summary>
        private bool TargetExitSrcRange(BuffBase buff, BussinessData.BuffRemoveCondInfo removeParam)
        {
            var targetId = ConfigUtils.GetParamInt(buff.param, "targetId", 0);
            var ett = battleEntityProxy.GetEntity(targetId);
            if (ett == null)
            {
                return true;
            }

            // Unlike ExitSrcRange, the range is centred on the bound entity, and the tested point
            // is the target's position.
            var relSrc = new SkillRelTransInfo();
            var pos = buff.bindEntity.GetPos();
            var dir = buff.bindEntity.GetForward();
            relSrc.posX = pos.x;
            relSrc.posY = pos.y;
            relSrc.posZ = pos.z;
            relSrc.dirX = dir.x;
            relSrc.dirZ = dir.z;
            var rangeInfo = ConfigUtils.GetParamRangeInfo(buff.param, "range");

            return !GeometryFindEntity.InRangeEntity(ett.GetPos(), relSrc, rangeInfo);
        }

        /// <summary>
        /// 不存在被动
        /// </summary>
        public bool NotExistPassive(BuffBase buff, BussinessData.BuffRemoveCondInfo removeParam)
        {
            var bindEntity = buff.bindEntity;
            if (bindEntity == null)
            {
                return true;
            }
            
            // The passive id comes from the condition record, not from the buff's params.
            var passiveId = removeParam.被动ID;
            var passive = bindEntity.GetPassive(passiveId);

            return passive == null;
        }

        /// <summary>
        /// 无法攻击
        /// </summary>
        public bool CantAttack(BuffBase buff, BussinessData.BuffRemoveCondInfo removeParam)
        {
            var targetEntity = buff.bindEntity;
            if (targetEntity == null)
            {
                return true;
            }
            
            // Returns the negated CanTakeAttack result, so the buff is removed whenever
            // that call returns false.
            return !targetEntity.CanTakeAttack();
        }

        /// <summary>
        /// 剩余1星
        /// </summary>
        public bool HeroToOneStar(BuffBase buff, BussinessData.BuffRemoveCondInfo removeParam)
        {
            var targetEntity = (BattleHeroEntity)buff.bindEntity;
            if (targetEntity == null)
            {
                return true;
            }
            // The buff is removed only when step equals exactly 1.
            return targetEntity.GetEntityData().step == 1;
        }

        /// <summary>
        /// 存在英雄
        /// </summary>
        public bool ExistHero(BuffBase buff, BussinessData.BuffRemoveCondInfo removeParam)
        {
            var bindEntity = (BattleHeroEntity)buff.bindEntity;
            var baseId = bindEntity.entityData.baseId;
            // The threshold comes from the condition record, and it is compared with the live-hero
            // count looked up by the bound hero's group index and base id.
            var count = removeParam.数量;

            var heroCount = battleLiveHeroDataCtrl.GetHeroData(bindEntity.entityData.groupIndex, baseId).heroCount;
            var judgeCondition = removeParam.判断;
           
            var status = false;
            // The operator string chooses the comparison; for example, "大于等于" with a threshold of
            // 2 and a heroCount of 3 gives 3 >= 2, which is true. An unmatched string leaves
            // status false, so the buff is kept.
            if (judgeCondition == "大于")
            {
                status = heroCount > count;
            }
            else if (judgeCondition == "小于")
            {
                status = heroCount < count;
            }
            else if (judgeCondition == "等于")
            {
                status = heroCount == count;
            }
            else if (judgeCondition == "不等于")
            {
                status = heroCount != count;
            }
            else if (judgeCondition == "大于等于")
            {
                status = heroCount >= count;
            }
            else if (judgeCondition == "小于等于")
            {
                status = heroCount <= count;
            }

            return status;
        }
        
        /// <summary>
        /// 判断挂载实体是否没有指定buff 队列ID,
        /// </summary>
        private bool NotExistBuff(BuffBase buff, BussinessData.BuffRemoveCondInfo removeParam)
        {
            // On the first evaluation the flag is still false, so it is set and false is returned;
            // the buff survives at least one check before any buff presence is tested.
            if (!buff.isFirstFrame)
            {
                buff.isFirstFrame = true;
                return false;
            }
            var buffEntity = buff.bindEntity;
            if (buffEntity == null)
            {
                return true;
            }            
            var buffIdArr = removeParam.buffId;
            var notExistBuff = true;
            // Any listed id whose buff is present and not already flagged for removal keeps this
            // buff. For example, ids [5, 7] with 5 absent and 7 active give false. An empty id
            // list leaves the result true, so the buff is removed.
            foreach (var buffId in buffIdArr)
            {
                var rBuff = buffEntity.GetBuffById(buffId);
                if (rBuff != null && rBuff.IsRemove() == false)
                {
                    notExistBuff = false;
                    break;
                }
            }

            return notExistBuff;
        }
        
        /// <summary>
        /// 判断是否被击飞
        /// </summary>
        private bool IsLevitate(BuffBase buff, BussinessData.BuffRemoveCondInfo removeParam)
        {
            var entity = buff.bindEntity;
            if(entity == null)
            {
                return true;
            }

            // The buff is removed while the bound entity is in the levitate state, and likewise in
            // the frozen handler below.
            return entity.IsState(BattleDefine.EntityState.levitate);
        }
        
        /// <summary>
        /// 判断是否被冰冻
        /// </summary>
        private bool IsFrozen(BuffBase buff, BussinessData.BuffRemoveCondInfo removeParam)
        {
            var entity = buff.bindEntity;
            if(entity == null)
            {
                return true;
            }

            return entity.IsState(BattleDefine.EntityState.frozen);
        }
        
        /// <summary>
        /// 距离城墙距离
        /// </summary>
        private bool RampartLength(BuffBase buff, BussinessData.BuffRemoveCondInfo removeParam)
        {
            // The threshold 数值 is compared with the bound entity's rampartLength.
            var gridRange = removeParam.数值;
            var grid = buff.bindEntity.curGrid;
            var rampartLength = buff.bindEntity.rampartLength;
            var status = false;
            var judgeCondition = removeParam.判断;
            // These are the same operator strings as in ExistHero; for example, "小于" with 数值 3 and
            // a rampartLength of 2 gives true. An unmatched string keeps the buff.
            if (judgeCondition == "大于")
            {
                status = rampartLength > gridRange;
            }
            else if (judgeCondition == "小于")
            {
                status = rampartLength < gridRange;
            }
            else if (judgeCondition == "等于")
            {
                status = rampartLength == gridRange;
            }
            else if (judgeCondition == "不等于")
            {
                status = rampartLength != gridRange;
            }
            else if (judgeCondition == "大于等于")
            {
                status = rampartLength >= gridRange;
            }
            else if (judgeCondition == "小于等于")
            {
                status = rampartLength <= gridRange;
            }
            return status;
        }
    }
}
