/*
 * Teleports the bound entity to another grid of its route along a parabolic flight. OnExecute
 * picks the destination, takes the entity off its current grid, marks it transmiting and
 * unselectable, and freezes its movement. OnUpdate waits out the configured delay, then builds a
 * single parabola MoveBase and ticks it on each later update. The move's completion callback drops
 * the entity onto the new grid, restores its states and removes the buff. The fields newGrid,
 * transmiting and canTransmit carry this hand-off between the three steps, and OnDestroy runs the
 * completion path if the buff ends mid-flight so the entity is not left hidden or frozen.
 */
using DG.Tweening;
using System;
using UnityEngine;

namespace Game.Bussiness
{
    /**
     * 移动传送，直接传送到目标点
     * 格子数0或者nil：传送到场上最前端格子
     * > 0：往前传送x格
     * < 0：往后传送x格
     */
    public class MoveTransmitBuff : BuffBase
    {
        /// <summary>
        /// Set by OnExecute and cleared on completion; OnUpdate does nothing while it is false.
        /// </summary>
        bool canTransmit;
        /// <summary>
        /// Sum of update deltas, compared with delayTime before the flight starts; it is not reset,
        /// as each instance makes one flight and then removes itself.
        /// </summary>
        int timeCount;
        int delayTime;              // 延迟时间

        /// <summary>
        /// Null until the delay passes; once it exists, OnUpdate only forwards deltas to it.
        /// </summary>
        MoveBase moveAction;

        int gridIndex;
        int newGrid;
        bool transmiting;
        bool isSwitchLine;
        RouteElement targetLine;

        int maxMoveTime;
        int gridCount;

        SimpleEffect flyEffect;

        MonsterEntityData currentEntityData;

        public MoveTransmitBuff()
        {
        }

        public override void OnAwake()
        {
            // 跳转延迟
            delayTime = ConfigUtils.GetParamInt(configParam, "延迟时间", 0);
            // 移动时间
            maxMoveTime = ConfigUtils.GetParamInt(configParam, "传送时间", 0);
            // 0 means fly to route index 1; any other value is subtracted from the current grid
            // index in OnExecute.
            gridCount = ConfigUtils.GetParamInt(configParam, "格子数", 0);
        }

        protected override bool OnExecute()
        {
            // 在传送的时候也不让重复触发
            if (transmiting)
            {
                return false;
            }
            // An entity already mid-transfer or unselectable is left alone.
            if (bindEntity.IsState(BattleDefine.EntityState.transmiting))
            {
                return true;
            }
            if (bindEntity.IsState(BattleDefine.EntityState.disable_be_atk_select))
            {
                return true;
            }

            // Route index to fly to. Example: gridIndex 5 with 格子数 2 gives 3, with -2 gives 7, and
            // with 10 is clamped to 1; 格子数 0, or an entity at index 0, goes straight to index 1.
            int targetIndex = 1;
            if (gridCount != 0 && bindEntity.gridIndex != 0) {
                targetIndex = Mathf.Max(1, bindEntity.gridIndex - gridCount);
            }

            // 检测在原路线内是否能进行传送，不在原路线就在当前路线传送
            RouteElement line = battleLevelProxy.GetLine(bindEntity.entityData.routeIndex);
            int targetGrid = battleLevelProxy.GetLineGridByIndex(line, targetIndex);
            // 目的地和传送点相同则中断
            if (targetGrid == bindEntity.curGrid) {
                SetRemove(true);
                return true;
            }

            // 1.离开当前格子
            int groupIndex = bindEntity.entityData.groupIndex;
            // The grid is left before the flight while the entity is airborne; EnterNewGrid on
            // completion is the matching step.
            battleMonsterGridCtrl.ExitGrid(bindEntity, bindEntity.gridIndex, groupIndex, bindEntity.curGrid);

            // 不可被攻击/不可选中/传送中状态
            bindEntity.SetState(BattleDefine.EntityState.transmiting);
            bindEntity.SetState(BattleDefine.EntityState.disable_be_atk_select);

            // 设置不可移动的动作
            var actionName = ConfigUtils.GetParamString(configParam, "传送动作");
            if (!string.IsNullOrEmpty(actionName)) {
                bindEntity.PlayAnim(actionName, 0f, false);
            }

            newGrid = targetGrid;
            transmiting = true;
            canTransmit = true;

            // Movement stays locked until OnMoveTargetComplete calls SetMovable(true).
            bindEntity.SetMovable(false);
            return false;
        }

        protected override void OnUpdate(int delta)
        {
            if (!canTransmit) {
                return;
            }

            if (moveAction != null) {
                moveAction.Update(delta);
                return;
            }

            timeCount += delta;
            if (timeCount < delayTime) {
                return;
            }

            var newGridPos = battleLevelProxy.GetGridPosByXYZ(newGrid);
            var beginPos = bindEntity.GetPos();

            var startPos = VInt3.Pop(beginPos.x, beginPos.y, beginPos.z);          // 开始
            // The target keeps the start height, so only x and z come from the destination grid.
            var targetPos = VInt3.Pop(newGridPos.x, beginPos.y, newGridPos.z);     // 结果

            var line = VInt3.SafeSub(targetPos, startPos);
            var length = line.magnitude;
            line.Normalize();
            var r = 500;
            // Control point for the parabola: halfway along the travel direction and raised in
            // proportion to the distance, so longer jumps arc higher.
            var centerH = IntMath.Divide((length * 1000), r);
            var centerPos = IntMath.Transform(new VInt3(0, centerH * 2, IntMath.Divide(length, 2)), line, startPos);

            var param = new MoveBaseCreateParam();
            param.beginPos = startPos;
            param.centerPos = centerPos;
            param.targetPos = targetPos;
            // 时间转换速度
            param.speed = BattleUtils.Divide(66000, maxMoveTime);

            moveAction = MoveBase.Create(MoveBaseType.parabola, bindEntity, param);
            // This callback is the normal end of the flight, and it also removes the buff.
            moveAction.onComplete = OnMoveTargetComplete;

            bindEntity.SetMovable(false);
            bindEntity.RotateToPos(targetPos, true, 0.1f);     // 传送朝向

            PlayFlyEffect();

            // The bones and the top view stay hidden until completion shows them again.
            bindEntity.HideBone();
            bindEntity.HideEntityTop();
        }

        private void OnMoveTargetComplete(BattleBaseEntity entity)
        {
            bindEntity.ShowBone();
            bindEntity.ShowEntityTop();
            RemoveEffect();

            // 到传送点触发传送流程
            if (bindEntity != null && !bindEntity.IsState(BattleDefine.EntityState.die)) {
                bindEntity.EnterNewGrid(newGrid, 0);

                bindEntity.ClearState(BattleDefine.EntityState.disable_be_atk_select);
                bindEntity.ClearState(BattleDefine.EntityState.transmiting);
                bindEntity.SetMovable(true);
                bindEntity.SetState(BattleDefine.EntityState.last_state_frame, BattleDefine.logicFrame);
            }
            // Clearing the flags before SetRemove keeps OnDestroy from running this path a second
            // time.
            canTransmit = false;

            if (moveAction != null)
            {
                moveAction.DeleteMe();
                moveAction = null;
            }

            transmiting = false;
            SetRemove(true);
        }

        protected override void OnDestroy()
        {
            // Still waiting for the delay or still in flight: finish the transfer now so that
            // states, visibility and movement are restored.
            if (canTransmit || transmiting)
            {
                OnMoveTargetComplete(null);
            }
        }

        /// <summary>
        /// 播放全屏特效
        /// </summary>
        private void PlayFlyEffect()
        {
            int effiectID = 310034;
            int layer = KvData.Layer.customLayer5;       // 屏幕特效层级

            var effectPath = UtilsPath.GetSkillEffect(effiectID);
            var flyEffect = new SimpleEffect(bindEntity.entityData.groupIndex);
            flyEffect.SetEffectPath(effectPath, effiectID);
            flyEffect.SetLayer(layer, false);
            // The effect lasts as long as the flight, with 传送时间 converted from thousandths to
            // seconds.
            flyEffect.SetTime(ConfigUtils.GetParamInt(configParam, "传送时间", 0) * 0.001f, 0);
            flyEffect.BindParent(bindEntity.tposeTransform);
            flyEffect.Play();
            // 播放特效
            EffectManager.Instance.AddHostingEffect(flyEffect);
        }

        private void RemoveEffect(){
        }
    }
}
