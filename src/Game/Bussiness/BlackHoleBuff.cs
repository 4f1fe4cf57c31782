/*
 * Pulls the bound entity into a black hole cast by the entity named in param "entityId", then
 * spits it back near the caster's grid. OnAwake rejects the pull for a missing caster, a boss or
 * elite, a real resist of 1000 or more, or a failed control check, flagging notCreateBlackHole and
 * removal. Otherwise it starts a parabola toward a mouth point, shrinks the entity and makes it
 * unselectable. OnUpdate drives the parabola and hides the entity once the suck ends. After
 * "释放等待时间" it calls ReleaseEntity, which flies the entity out on a line shortened by resistRatio.
 * OnDestroy restores the entity and adds follow-up buffs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class BlackHoleBuff : BuffBase
    {
        private int startScale;
        private BattleBaseEntity relEntity;
        private int resistRatio;
        private int relGrid;

        private int suckTime;
        private int changeScale;

        private int releaseWaitTime;

        private MoveBase jumpAction;

        private MoveBase releaseJumpAction;
        /// <summary>
        /// centerPos is taken from the pool at construction and reused as the parabola's middle
        /// point.
        /// </summary>
        private VInt3 centerPos = VInt3.Pop();
        private bool isMoving;

        private bool isReleaseEntity;
        /// <summary>
        /// When set, OnUpdate does nothing and OnDestroy skips all restoration, because the entity
        /// was never moved.
        /// </summary>
        private bool notCreateBlackHole;

        protected override void __delete()
        {
            
            base.__delete();
        }

        public override void OnAwake()
        {

            int relEntityId = ConfigUtils.GetParamInt(param, "entityId");
            relEntity = battleEntityProxy.GetEntity(relEntityId);
            // A caster that no longer resolves leaves nothing to pull towards.
            if (relEntity == null)
            {
                SetRemove(true);
                notCreateBlackHole = true;
                return;
            }
            VInt3 relEntityPos = relEntity.GetPos();
            relGrid = relEntity.curGrid;

            // Defaults to 2000. This value also sets the shrink duration and decides in OnDestroy
            // whether "BUFFIDS" are added.
            suckTime = ConfigUtils.GetParamInt(configParam, "吸收时间", 2000);

            if (FindEntityUtils.IsBossOrElite(bindEntity))
            {
                SetRemove(true);
                notCreateBlackHole = true;
                return;
            }

            // A value of 1000 or more cancels the pull. A value from 1 to 999 becomes the starting
            // resistRatio, and negative values are ignored.
            int resistRate = (int)bindEntity.GetTotalAttr(BattleDefine.Attr.real_all_resist, config.defense_id);
            if (resistRate != 0)
            {
                if (resistRate >= 1000)
                {
                    SetRemove(true);
                    notCreateBlackHole = true;
                    return;
                }
                else if(resistRate > 0)
                {
                    resistRatio = resistRate;
                }
            }

            // On false, ComputeControlRatio has already flagged removal and notCreateBlackHole.
            if (!ComputeControlRatio())
                return;

            int mouthOffset = ConfigUtils.GetParamInt(configParam, "嘴巴偏移", 1200);
            int centerOffset = ConfigUtils.GetParamInt(configParam, "中心偏移", 5000);
            int flyTime = ConfigUtils.GetParamInt(configParam, "飞行时间", 2000);
            changeScale = ConfigUtils.GetParamInt(configParam, "缩放倍率", 700);
            releaseWaitTime = ConfigUtils.GetParamInt(configParam, "释放等待时间", 0);
            VInt3 beginPos = bindEntity.GetPos();
            VInt3 beginPosClone = VInt3.Pop(beginPos.x, beginPos.y, beginPos.z);
            // The mouth sits mouthOffset ahead in z of the caster and keeps the entity's own
            // height.
            VInt3 mouthPos = VInt3.Pop(relEntityPos.x, beginPos.y, relEntityPos.z + mouthOffset);

            VInt3 targetDir = mouthPos - beginPosClone;
            int distance = targetDir.magnitude;
            targetDir.Normalize();

            // The parabola's middle point is the start plus the normalized direction, pushed
            // centerOffset further in z.
            VInt3.Add(beginPosClone, targetDir, centerPos);
            centerPos.z = centerPos.z + centerOffset;

            MoveBaseCreateParam createParam = new MoveBaseCreateParam();
            createParam.beginPos = beginPosClone;
            createParam.centerPos = centerPos;
            createParam.targetPos = mouthPos;
            // Example: the default flyTime of 2000 gives speed 33.
            createParam.speed = IntMath.Divide(66000, flyTime);
            jumpAction = MoveBase.Create(MoveBaseType.parabola, bindEntity, createParam);
            jumpAction.onComplete = OnMoveComplete;

            bindEntity.SetHoleMove(false);
            bindEntity.SetState(BattleDefine.EntityState.disable_be_atk_select);
            isMoving = true;
            startScale = bindEntity.curScale;
            // The shrink takes half the suck time, so a suck time of 2000 gives 1000.
            bindEntity.ChangeScale(changeScale, suckTime / 2);

            bindEntity.HideShadow();
        }

        /// <summary>
        /// Applies only when "控制率" is nonzero and returns false only when the pull is rejected.
        /// ignoreResist combines the caster hero's ignore_resist_ratio with "忽视抗控率"; in cross PVP a
        /// value of 950 adds 800 instead. Example: repel resist 300 plus all resist 200, with
        /// ignoreResist 200, gives 500 * 800 / 1000 = 400. Above 1000 the pull is cancelled.
        /// </summary>
        public bool ComputeControlRatio()
        {
            if (ConfigUtils.GetParamInt(configParam, "控制率", 0) != 0)
            {
                int ignoreResist = relEntity != null && relEntity.IsHero() ? ((BattleHeroEntity)relEntity).GetConfigData().ignore_resist_ratio : 0;
                if (GetInt("忽视抗控率", 0) != 0)
                {
                    if (battleProxy.IsCrossPvp() && GetInt("忽视抗控率") == 950)
                    {
                        ignoreResist += 800; //收广播和跨界的解控的影响
                    }
                    else
                    {
                        ignoreResist += GetInt("忽视抗控率");
                    }
                }
                int controlResist = (int)bindEntity.GetTotalAttr(BattleDefine.Attr.repel_resist, config.defense_id);
                int normalResist = (int)bindEntity.GetTotalAttr(BattleDefine.Attr.all_resist, config.defense_id);
                int resist = (controlResist + normalResist) * (1000 - ignoreResist);
                resist = IntMath.Divide(resist, 1000);
                if (resist > 1000)
                {
                    SetRemove(true);
                    notCreateBlackHole = true;
                    return false;
                }
                if (resistRatio != 0)
                {
                    // With a prior real resist the ratio becomes real*1000/resist, capped at 1000;
                    // resist 0 keeps the real resist.
                    if (resist != 0)
                        resistRatio = Mathf.Min(IntMath.Divide(resistRatio * 1000, resist), 1000);
                }
                else
                {
                    resistRatio = resist;
                }
            }
            return true;
        }

        protected override void OnUpdate(int delta)
        {
            if (notCreateBlackHole)
                return;

            // The caster's grid is tracked while the caster is valid and placed. The release
            // target then follows the caster, and the last known grid survives its death.
            if(relEntity != null && relEntity.isValid && relEntity.curGrid != 0)
            {
                relGrid = relEntity.curGrid;
            }

            if (isMoving)
            {
                if (jumpAction != null)
                {
                    jumpAction.Update(delta);
                }
                
                // suckTime stops counting once OnMoveComplete clears isMoving. If the parabola
                // lands first, suckTime stays above 0 and OnDestroy will add "BUFFIDS".
                suckTime -= delta;
                if (suckTime <= 0)
                {
                    isMoving = false;

                    bindEntity.SetActive(false);
                    bindEntity.HideShadow();
                }
            }

            // A wait of 0 disables timed release. After release the counter keeps running
            // negative, but ReleaseEntity returns early once isReleaseEntity is set.
            if (releaseWaitTime != 0)
            {
                releaseWaitTime -= delta;
                if (releaseWaitTime <= 0)
                {
                    ReleaseEntity();
                }
            }

            if (releaseJumpAction != null)
            {
                releaseJumpAction.Update(delta);
            }

            //回收buff
            if(relEntity == null || relEntity.IsState(BattleDefine.EntityState.die))
            {
                // While the spit-out move runs, the buff survives its caster's death and removes
                // itself in OnReleaseMoveComplete.
                if (releaseJumpAction == null)
                {
                    SetRemove(true);
                }
            }
        }

        protected void OnMoveComplete(BattleBaseEntity entity = null)
        {
            // The guard makes hiding happen once, whichever of the timer or the parabola's end
            // comes first.
            if (!isMoving)
                return;

            isMoving = false;

            bindEntity.SetActive(false);
            bindEntity.HideShadow();
        }

        /// <summary>
        /// Move actions are always deleted. Restoration runs only in battle, for entities that are
        /// not boss or elite and were actually pulled. An entity never released is placed directly
        /// on a GetTargetPos point. changeLine assumes a BattleNpcEntity.
        /// </summary>
        protected override void OnDestroy()
        {
            if (jumpAction != null)
            {
                jumpAction.DeleteMe();
                jumpAction = null;
            }

            if (releaseJumpAction != null)
            {
                releaseJumpAction.DeleteMe();
                releaseJumpAction = null;
            }

            if (!battleProxy.IsBattle())
                return;

            if (FindEntityUtils.IsBossOrElite(bindEntity))
                return;

            if (notCreateBlackHole)
                return;

            bindEntity.ClearState(BattleDefine.EntityState.disable_be_atk_select);

            if (!isReleaseEntity)
            {
                VInt3 pos = GetTargetPos();
                bindEntity.InitPos(pos.x, pos.y, pos.z);
            }

            bindEntity.SetScale(startScale, 100000);
            bindEntity.SetHoleMove(true);
            bindEntity.UpdateGrid();
            bindEntity.UpdateRange();
            bindEntity.SetActive(true);
            bindEntity.ShowShadow();

            ((BattleNpcEntity)bindEntity).changeLine = true;

            if (suckTime > 0)
            {
                List<int> buffIds = ConfigUtils.GetParamIntArray(configParam, "BUFFIDS");
                if (buffIds != null)
                {
                    foreach (int buffId in buffIds)
                    {
                        Create(buffId, bindEntity, null);
                    }
                }
            }
        }

        /// <summary>
        /// Candidate grids are offsets from the caster's grid, taken from "目标格子" or the four
        /// defaults. Grids with a barrier are dropped. Cooperative mode also drops highland grids
        /// of types 1 and 2, while other modes drop hero platforms. One candidate is picked at
        /// random, or the caster's grid is used when none remain. About ±800 of jitter is then
        /// added, clamped inside the scene border inset by one grid height. In cooperative mode the
        /// top border is inset by four heights, and in other modes it is not inset.
        /// </summary>
        private VInt3 GetTargetPos()
        {
            VInt3 beginPos = bindEntity.GetPos();
            int groupIndex = bindEntity.entityData.groupIndex;

            int[][] grids = null;
            if (configParam.TryGetValue("目标格子", out var value))
                grids = value.ToArrayArrayInt();
            else
                grids = new[] { new[] { -1, -2 }, new[] { 0, -2 }, new[] { 0, -1 }, new[] { 1, -2 } };

            List<int> targetGrids = BattleUtils.GetRangeGrids(relGrid, grids);
            List<int> list = new List<int>();
            bool isCooperate = battleProxy.IsCooperate();
            foreach (int id in targetGrids)
            {
                BattleStrategyEntity barrierEntity = battleChessProxy.GetBarrierStrategyEntityByGrid(id, groupIndex);
                bool isValid = false;
                if (barrierEntity == null)
                {
                    if (isCooperate)
                    {
                        isValid = !battleLevelProxy.IsHighlandGrid(id, 1) && !battleLevelProxy.IsHighlandGrid(id, 2);
                    }
                    else
                    {
                        BattleStrategyEntity platformEntity = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(id, groupIndex);
                        isValid = platformEntity == null;
                    }
                }

                if (isValid)
                {
                    list.Add(id);
                }
            }

            int targetGrid = 0;
            if (list.Count == 0)
            {
                targetGrid = relGrid;
            }
            else
            {
                int n = BattleHelper.Random(0, list.Count - 1);
                targetGrid = list[n];
            }

            TinyPos gridPos = battleLevelProxy.GetGridPos(targetGrid);

            int rangeX = BattleHelper.Random(1, 1600) - 800;
            int rangeZ = BattleHelper.Random(1, 1600) - 800;

            int x = gridPos.x + rangeX;
            int z = gridPos.z + rangeZ;

            int height = battleLevelProxy.gridInfo.gridHeight;
            int borderRight = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right) - height;
            int borderLeft = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left) + height;
            int borderUp = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up) - (battleProxy.IsCooperate() ? height * 4 : 0);
            int borderDown = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down) + height;

            if (x < borderLeft)
                x = borderLeft;
            else if (x > borderRight)
                x = borderRight;

            if (z < borderDown)
                z = borderDown;
            else if (z > borderUp)
                z = borderUp;

            return VInt3.Pop(x, beginPos.y, z);
        }

        /// <summary>
        /// Runs once. Example: with resistRatio 400, a 5000-unit offset becomes 5000 * 600 / 1000 =
        /// 3000. The line speed is distance * 1000 / time, with time defaulting to 300. The scale
        /// change restores startScale over the same time.
        /// </summary>
        private void ReleaseEntity()
        {
            if (isReleaseEntity)
                return;

            if (jumpAction != null)
            {
                jumpAction.DeleteMe();
                jumpAction = null;
            }
            if (releaseJumpAction != null)
            {
                releaseJumpAction.DeleteMe();
                releaseJumpAction = null;
            }

            isReleaseEntity = true;
            VInt3 mouthPos = bindEntity.GetPos();
            VInt3 mouthPosClone = VInt3.Pop(mouthPos.x, mouthPos.y, mouthPos.z);
            VInt3 targetPos = GetTargetPos();

            int distance;
            if (resistRatio != 0)
            {
                int subPosX = targetPos.x - mouthPos.x;
                int subPosY = targetPos.y - mouthPos.y;
                int subPosZ = targetPos.z - mouthPos.z;
                subPosX = IntMath.Divide(subPosX * (1000 - resistRatio), 1000);
                subPosY = IntMath.Divide(subPosY * (1000 - resistRatio), 1000);
                subPosZ = IntMath.Divide(subPosZ * (1000 - resistRatio), 1000);
                targetPos.Set(mouthPos.x + subPosX, mouthPos.y + subPosY, mouthPos.z + subPosZ);
                distance = (targetPos - mouthPosClone).magnitude;
            }
            else
            {
                distance = (targetPos - mouthPosClone).magnitude;
            }
            
            int time = ConfigUtils.GetParamInt(configParam, "释放时间", 300);
            MoveBaseCreateParam createParam = new MoveBaseCreateParam();
            createParam.targetPos = targetPos;
            createParam.time = time;
            createParam.speed = IntMath.Divide(distance * 1000, time);
            
            bindEntity.ChangeScale(startScale - bindEntity.curScale, time);
            releaseJumpAction = MoveBase.Create(MoveBaseType.line, bindEntity, createParam);
            releaseJumpAction.onComplete  = OnReleaseMoveComplete;
            // The entity stays unselectable until OnDestroy clears the state.
            bindEntity.SetState(BattleDefine.EntityState.disable_be_atk_select);
            bindEntity.SetHoleMove(false);
            bindEntity.SetActive(true);
            bindEntity.ShowShadow();
        }

        /// <summary>
        /// "吐出BUFFIDS" are added only while still in battle, and then the buff removes itself so
        /// OnDestroy restores the entity.
        /// </summary>
        private void OnReleaseMoveComplete(BattleBaseEntity entity = null)
        {
            if (releaseJumpAction != null)
            {
                releaseJumpAction.DeleteMe();
                releaseJumpAction = null;
            }

            if (battleProxy.IsBattle())
            {
                List<int> buffIds = ConfigUtils.GetParamIntArray(configParam, "吐出BUFFIDS");
                if (buffIds != null)
                {
                    foreach (int buffId in buffIds)
                    {
                        Create(buffId, bindEntity, null);
                    }
                }
            }

            SetRemove(true);
        }
    }
}
