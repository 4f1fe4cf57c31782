/*
 * These buffs act on the single entity they are bound to. FollowMoveBuff pulls its entity toward a
 * point captured from the attacker at awake. It shrinks the pull distance through resistances and
 * a repeat-count table, locks the entity's own movement while active, and restores it on destroy.
 * HideEntityBuff and HideModelBuff hide the entity, or its bones and shadow, on execute and show
 * them again on destroy. ImmuneTypeBuff turns on immunity to the listed special-effect types on
 * awake and turns it off on cancel or destroy.
 */
using System;
using System.Linq;
using Game.Bussiness;
using static Game.BussinessData.DT;
using Game.Logic;
using Newtonsoft.Json;
using UnityEngine;

namespace Game.Bussiness
{
    public class FollowMoveBuff : BuffBase
    {
        /// <summary>
        /// Pull length. It starts from 数值 and is scaled down in ComputeControlRatio.
        /// </summary>
        private int distance;
        private int speed;
        /// <summary>
        /// Attacker position captured once in OnAwake. The pull aims at this point, not at where
        /// the attacker moves later.
        /// </summary>
        private VInt3 entityPos;
        /// <summary>
        /// True when the buff bailed out in OnAwake or in the control check. Movement was never
        /// locked in that case, so OnDestroy skips restoring it.
        /// </summary>
        private bool isNotAdd;
        private IEntityAble atkEntity;
        public override void OnAwake()
        {
            if (FindEntityUtils.IsBossOrElite(bindEntity))//buff的绑定实体为Boss则移除并且不添加非空保护
            {
                SetRemove(true);
                isNotAdd = true;
                return;
            }

            // In cooperate battles, a unit standing on grid 0 is not pulled.
            if(battleProxy.IsCooperate() && bindEntity.curGrid == 0)
            {
                SetRemove(true);
                isNotAdd = true;
                return;
            }

            // The attacker comes from the atkEntity param, or else from the entityId param looked
            // up in the proxy. With neither, the buff removes itself.
            atkEntity = (IEntityAble)ConfigUtils.GetParamObject(param, "atkEntity");
            if (atkEntity == null)
            {
                atkEntity = battleEntityProxy.GetEntity(ConfigUtils.GetParamInt(param, "entityId", 0));
            }
            if (atkEntity == null)
            {
                SetRemove(true);
                isNotAdd = true;
                return;
            }
            distance = GetInt("数值", 0);
            speed = GetInt("速度", 0);
            isNotAdd = !ComputeControlRatio();
            if (isNotAdd)
                return;
            entityPos = atkEntity.GetPos();

            // Movement is locked only after every check has passed, which matches the isNotAdd
            // guard in OnDestroy.
            this.bindEntity.SetState(BattleDefine.EntityState.disable_move, null);
            this.bindEntity.SetMovable(false);
        }

        /// <summary>
        /// Scales distance in per-mille steps. Returns false, after calling SetRemove, when the
        /// pull is fully resisted. Three stages apply in order: real_all_resist first, then the
        /// control-rate resist when 控制率 is set, then a repeat falloff when the attacker is a hero.
        /// </summary>
        public bool ComputeControlRatio()
        {
            // A real_all_resist of 1000 or more cancels the pull. Example: 400 turns a distance of
            // 300 into 300*600/1000 = 180. Negative values change nothing.
            var _follow_move_resist = (int)bindEntity.GetTotalAttr(BattleDefine.Attr.real_all_resist, config.defense_id);
            if(_follow_move_resist != 0)
            {
                if (_follow_move_resist >= 1000)
                {
                    SetRemove(true);
                    return false;
                }
                else if(_follow_move_resist > 0)
                {
                    distance = IntMath.Divide(distance * (1000 - _follow_move_resist), 1000);
                }
            }

            //强制位移
            if (GetInt("控制率", 0) != 0)
            {
                var entity = battleEntityProxy.GetEntity(ConfigUtils.GetParamInt(param, "entityId", 0));
                // The ignore rate starts from the hero's ignore_resist_ratio when the entityId
                // unit is a hero, and from 0 otherwise.
                var hero_ignore_rate = entity != null && entity.IsHero() ? ((BattleHeroEntity)entity).GetConfigData().ignore_resist_ratio : 0;   
                
                if (GetInt("忽视抗控率", 0) != 0)
                {
                    // When IsCrossPvp() is true, a 忽视抗控率 of exactly 950 adds 800 instead of 950.
                    if (battleProxy.IsCrossPvp() && GetInt("忽视抗控率", 0) == 950)
                    {
                        hero_ignore_rate += 800;
                    }
                    else
                    {
                        hero_ignore_rate += GetInt("忽视抗控率", 0);
                    }
                }

                var follow_move_resist = (int)bindEntity.GetTotalAttr(BattleDefine.Attr.follow_move_resist, config.defense_id);
                var all_resist = (int)bindEntity.GetTotalAttr(BattleDefine.Attr.all_resist, 0);

                // Example: follow_move_resist 300, all_resist 200 and an ignore rate of 200 give
                // 500*800/1000 = 400, so distance becomes distance*600/1000. Only a result above
                // 1000 cancels the pull; exactly 1000 leaves a distance of 0.
                follow_move_resist = IntMath.Divide((follow_move_resist + all_resist) * (1000 - hero_ignore_rate), 1000);

                if (follow_move_resist > 1000)
                {
                    SetRemove(true);
                    return false;
                }

                if (follow_move_resist > 0)
                {
                    distance = IntMath.Divide(distance * (1000 - follow_move_resist), 1000);
                }
            }
            //强制lunac位移
            if(atkEntity != null && atkEntity.IsHero())
            {
                // Row 0 of constant 130 holds per-mille factors, indexed by how many times this
                // unit was already pulled by a hero and clamped to the last entry. Example: a
                // count of 0 applies no factor, and a count of 1 uses entry 1. A factor of 0 or
                // less cancels the pull without raising the count.
                var descList = BattleData.data_chess_const[130].GetArrayArrayInt()[0];
                var beFollowMove = bindEntity.beFollowMoveCount;
                if (beFollowMove > 0)
                {
                    var index = beFollowMove;
                    if(beFollowMove >= descList.Count())
                    {
                        index = descList.Count() - 1;
                    }
                    var descRate = descList[index];
                    if(descRate > 0)
                    {
                        distance = IntMath.Divide(distance * descRate, 1000);
                    }
                    else
                    {
                        SetRemove(true);
                        return false;
                    }
                }
                bindEntity.beFollowMoveCount = beFollowMove + 1;
            }

            return true;
        }

        protected override bool OnExecute()
        {
            return true;
        }

        /// <summary>
        /// Each frame the target is re-derived as distance ahead of the current position, along the
        /// horizontal line to entityPos. The entity moves one step of speed*66/1000, or jumps
        /// straight to the target when that step is not shorter than distance. Example: speed 1500
        /// gives a step of 99. Arriving does not end the buff; here, only a blocked grid does.
        /// </summary>
        protected override void OnUpdate(int delta)
        {
            var bossPos = bindEntity.GetPos();

            var direction = VInt3.Pop(entityPos.x - bossPos.x, 0, entityPos.z - bossPos.z);
            direction.NormalizeTo(distance);

            //求出位于直线上的唯一目标点
            var target = VInt3.Pop(bossPos.x + direction.x, bossPos.y, bossPos.z + direction.z);

            //求出起始点指向目标点的方向矢量
            var dirDistance = VInt3.SafeSub(target, bossPos);

            //求出帧精度
            var singleFrameDistance = IntMath.Divide(speed * 66, 1000);

            if (singleFrameDistance < distance)
            {
                var pos = bossPos + dirDistance.NormalizeTo(singleFrameDistance);

                // A step that lands on a highland grid in cooperate battles, or on a hero platform
                // grid otherwise, ends the buff without moving this frame.
                var grid = battleLevelProxy.PosToGrid(pos.x, pos.z);

                if (battleProxy.IsCooperate())
                {
                    if (battleLevelProxy.IsHighlandGrid(grid, 1) || battleLevelProxy.IsHighlandGrid(grid, 2))
                    {
                        SetRemove(true);
                        return;
                    }
                }
                else
                {
                    if (battleChessProxy.IsHeroPlatformByGrid(grid, 1) || battleChessProxy.IsHeroPlatformByGrid(grid, 2)) //设置坐标到英雄平台上不移动
                    {
                        SetRemove(true);
                        return;
                    }
                }

                bindEntity.SetFrameTargetPos(pos.x, pos.y, pos.z);
                bindEntity.UpdateGrid();
                bindEntity.UpdateRange();
            }
            else
            {
                // The jump path applies the same blocked-grid checks, but to the full target
                // position.
                var grid = battleLevelProxy.PosToGrid(target.x, target.z);

                if (battleProxy.IsCooperate())
                {
                    if (battleLevelProxy.IsHighlandGrid(grid, 1) || battleLevelProxy.IsHighlandGrid(grid, 2))
                    {
                        SetRemove(true);
                        return;
                    }
                }
                else
                {
                    if (battleChessProxy.IsHeroPlatformByGrid(grid, 1) || battleChessProxy.IsHeroPlatformByGrid(grid, 2)) //设置坐标到英雄平台上不移动
                    {
                        SetRemove(true);
                        return;
                    }
                }

                bindEntity.SetFrameTargetPos(target.x, target.y, target.z);
                bindEntity.UpdateGrid();
                bindEntity.UpdateRange();
            }
        }

        /// <summary>
        /// Unlocks movement and records the current logic frame as last_state_frame. A dead unit is
        /// only removed and stays locked.
        /// </summary>
        protected void OnMoveComplete()
        {
            if (bindEntity.IsState(BattleDefine.EntityState.die))
            {
                SetRemove(true);
                return;
            }

            SetRemove(true);
            bindEntity.UpdateGrid();
            bindEntity.UpdateRange();
            bindEntity.ClearState(BattleDefine.EntityState.disable_move);
            bindEntity.SetState(BattleDefine.EntityState.last_state_frame, BattleDefine.logicFrame);
            bindEntity.SetMovable(true);
            (bindEntity as BattleNpcEntity).changeLine = true;
        }

        /// <summary>
        /// The unlock runs only when movement was actually locked and the battle is still in
        /// progress.
        /// </summary>
        protected override void OnDestroy()
        {
            if (isNotAdd)
                return;
            if (battleProxy.isBattle)
            {
                OnMoveComplete();
            }
        }
    }


    public class HideEntityBuff : BuffBase
    {
        public override void OnAwake()
        {

        }

        protected override bool OnExecute()
        {
            this.bindEntity.SetActive(false);
			return true;
        }
        protected override void OnDestroy()
        {
            // The entity is shown again on destroy unless 移除时显示 is 否.
            if(ConfigUtils.GetParamString(this.configParam, "移除时显示") == "否"){
                return;
            }
            this.bindEntity.SetActive(true);
        }
    }


    public class HideModelBuff : BuffBase
    {
        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {
            this.bindEntity.HideBone();
            this.bindEntity.HideShadow();
			return true;
        }

        /// <summary>
        /// Bones and shadow are shown again on destroy, with no config check.
        /// </summary>
        protected override void OnDestroy()
        {
            this.bindEntity.ShowBone();
            this.bindEntity.ShowShadow();
        }
    }


    public class ImmuneTypeBuff : BuffBase
    {
        /// <summary>
        /// Each name in 特殊效果类型 is mapped through BuffDefine.NameToSpecType and set as immune on the
        /// bound entity. OnCancel clears the same list of types.
        /// </summary>
        public override void OnAwake()
        {
            if (ExistsParam("特殊效果类型"))
            {
                var strs = ConfigUtils.GetParamStringArray(configParam, "特殊效果类型");
                foreach (var str in strs)
                {
                    var type = BuffDefine.NameToSpecType[str];
                    bindEntity.SetImmuneSpecType(type, true);
                }
            }
        }

        protected override void OnCancel()
        {
            if (ExistsParam("特殊效果类型"))
            {
                var strs = ConfigUtils.GetParamStringArray(configParam, "特殊效果类型");
                foreach (var str in strs)
                {
                    var type = BuffDefine.NameToSpecType[str];
                    bindEntity.SetImmuneSpecType(type, false);
                }
            }
        }

        /// <summary>
        /// Destroy clears the immunities by calling OnCancel.
        /// </summary>
        protected override void OnDestroy()
        {
            OnCancel();
        }
    }
}
