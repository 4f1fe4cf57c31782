/*
 * Moves a summoning projectile from its caster to a grid cell, then queues the creation of a unit
 * there. Create places the entity at the caster plus an offset, targets the grid position held in
 * summon.grid, and derives a speed from the distance and the configured fall time. For the
 * parabola mode it also builds a Bezier control point. UpdateLogic then advances either a
 * straight-line or a curved move until progress reaches 1000, and OnMoveComplete plays the landing
 * effect, removes this entity and adds a CreateOppositeUnitFrameAction. Pooled VInt3 values are
 * returned in __delete.
 */
using System;
using UnityEngine;
using ConfigUtils = Game.Bussiness.ConfigUtils;
using UtilsPath = Game.Bussiness.UtilsPath;

namespace Game.Bussiness
{
    /// <summary>
    /// Placement data for a summoned unit; this file reads only grid, gateId, lineId, gridIndex and
    /// tempRouteIndex.
    /// </summary>
    public class SummonParamElement
    {
        public int groupIndex = 0;
        public int lineId = 0;
        public int gridIndex;
        public int relatedLevFactor;
        public int relatedLevFixValue;
        public int tempRouteIndex;
        public int relatedLevAtkFactor;
        public int relatedLevAtkFixValue;
        public int relatedMoveSpeedFactor; // 根据已有兵力增加移速比例
        public int level;
        public int initOffset;
        public int mergeCount;
        public int gateId = 0;
        public int grid; // 会自动合并的格子序号
        public int buffId;
        public int buffValue;
    }

    public class BattleSummonActionEntity : BattleBaseAtkEntity
    {
        private enum FlyMode
        {
            StraightLine = 0,   // 直线
            Parabola = 1,       // 抛物线
        }

        private VInt3 summonBeginPos = VInt3.Pop();
        private VInt3 summonCenterPos;
        private bool isSummonUnitRun = false;
        private int maxMoveTime = 0;
        /// <summary>
        /// Move progress in thousandths; 1000 means the target has been reached.
        /// </summary>
        private int moveRate = 0;
        private int speed;
        private int poolEffectId;
        private TinyPos tpos;
        public SummonParamElement summon = new SummonParamElement();
        private int flyMode; // 飞行模式，0直线  1抛物线
        private int grid; // 会自动合并的格子序号

        public BattleSummonActionEntity(SkillEntityData entityData) : base(entityData)
        {
            this.entityData = entityData;
        }

        /// <summary>
        /// When the VInt3 pool is in use, the vectors taken with Pop are returned. summonCenterPos
        /// exists only in parabola mode, which is why it is null-checked.
        /// </summary>
        protected override void __delete()
        {
            if(BattleDefine.isUseVIntPool)
            {
                VInt3.Push(summonBeginPos);
                summonBeginPos = null;

                if (summonCenterPos != null)
                {
                    VInt3.Push(summonCenterPos);
                    summonCenterPos = null;
                }
            }

            base.__delete();
        }

        public override void Create()
        {
            CreateObject();

            BattleBaseEntity relEntity = battleEntityProxy.GetEntity(entityData.relId);
            VInt3 relEntityPos = relEntity.GetPos();
            VInt3 relEntityForward = relEntity.GetForward();

            VInt3 beginPos = relEntityPos + GetVInt3("beginOffsetPos");
            InitPos(beginPos.x, beginPos.y, beginPos.z);

            summonBeginPos.Set(beginPos.x, beginPos.y, beginPos.z);

            tpos = battleLevelProxy.GetGridPos(summon.grid);

            // The target height is the fixed BattleDefine.offsetY, not the grid's own height.
            targetPos.Set(tpos.x, BattleDefine.offsetY, tpos.z);

            this.maxMoveTime = GetInt("downTime", 0);

            VInt3 difVec3 = VInt3.SafeSubDir(targetPos, summonBeginPos, relEntityForward);

            int vecMagnitude = difVec3.magnitude;
            difVec3.Normalize();

            flyMode = GetInt("flyMode", 0);
            if ( flyMode == (int)FlyMode.Parabola)  // 如果是抛物线，夯实距离增加，计算增加，例如5秒要减小到25米，那么飞行时间大概增加为1.414倍，同时弧度需要增加到2倍距离
            {
                int flyHeight = 500; // 默认2000-5000 的情况下飞行2.92秒，4对4战斗框里最多展示2000-6000 做参考来计算飞行时间和飞行高度
                // Distance beyond 2000 lengthens the flight: at 6000, nums is 2, so the move time
                // triples and flyHeight becomes 1500.
                int nums = IntMath.Divide(vecMagnitude - 2000, 2000);
                if ( nums > 0)
                {
                    maxMoveTime *= (1 + nums);
                    flyHeight *= (1 + nums);
                }

                int summonSpeedyByHeight = IntMath.Divide(vecMagnitude * 1000, flyHeight); // 计算出抛物线需要的最大弧度斜率

                // The control point sits halfway along the path in a local frame; at distance 6000
                // with height 1500 it is (0, 8000, 3000) before Transform places it using the
                // direction and start position.
                VInt3 summonCenterPosCenterY = VInt3.Pop(0, summonSpeedyByHeight * 2, IntMath.Divide(vecMagnitude, 2));
                summonCenterPos = IntMath.Transform(summonCenterPosCenterY, difVec3, summonBeginPos);
            }

            // Speed is distance per time scaled by 1000; 6000 over 3000 gives 2000, which is also
            // written to base_move_speed.
            speed = IntMath.Divide(vecMagnitude * 1000, maxMoveTime);

            SetAttr("base_move_speed", speed);
        }

        private void CreateObject()
        {
            poolEffectId = GetInt("flyEffectId", 0);

            gameObject = null;
            bool hasCreateEmpty = false;
            if (gameObject == null)
            {
                // An empty pooled body is used, and the flying effect is attached to its
                // tposeTransform so it moves with the entity.
                BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
                hasCreateEmpty = true;
            }
            // 下落当然不需要渲染模型

            if (hasCreateEmpty)
            {
                if (poolEffectId != 0)
                {
                    int effectLayer = KvData.Layer.customLayer3;
                    string effectName = UtilsPath.GetSkillEffect(poolEffectId);

                    bulletEffect = new BulletEffect(entityData.groupIndex);
                    bulletEffect.SetEffectPath(effectName, poolEffectId);
                    bulletEffect.SetLayer(effectLayer, false);
                    bulletEffect.BindParent(tposeTransform);
                    bulletEffect.Play();
                }
            }
        }
        
        public void OnMoveComplete()
        {
            // Set first so UpdateLogic stops advancing the move after this point.
            isSummonUnitRun = true;

            PlayDownEffect();

            battleEntityProxy.RemoveAtkEntity(this, true);

            int round = battlePvpProxy.round;
            // A zero gateId in the summon data falls back to the current gate.
            int gateId = summon.gateId != 0 ? summon.gateId : battlePvpProxy.curGateId;

            CreateOppositeUnitFrameAction action = new CreateOppositeUnitFrameAction()
            {
                round = round,
                gateId = gateId,
                baseId = GetInt("baseId", 0),
                groupIndex = entityData.groupIndex,
                lineId = summon.lineId,
                gridIndex = summon.gridIndex,
                hasTransmitEffect = false,
                parentEntityId = entityData.relId,
                tempRouteIndex = summon.tempRouteIndex
            };

            battleFrameActionCtrl.AddCreateOppositeUnit(action);
        }

        public override void UpdateLogic(int delta)
        {
            if (isSummonUnitRun)
            {
                return;
            }

            if (flyMode == (int)FlyMode.Parabola)
            {
                UpdateParabolaLogic( delta );
            }
            else if( flyMode == (int)FlyMode.StraightLine)
            {
                UpdateStraightLineLogic(delta);
            }
        }

        private void UpdateParabolaLogic( int delta )
        {
            // With speed 2000 and delta 66, progress grows by 66 per update, capped at 1000.
            int dis = IntMath.Divide(speed * delta, 2000);
            this.moveRate += dis;
            if( this.moveRate > 1000 )
            {
                this.moveRate = 1000;
            }

            int nextXValue;
            int nextYValue;
            int nextZValue;
            BattleUtils.GetBezierCurveNextPos(moveRate, summonBeginPos, summonCenterPos, targetPos, out nextXValue, out nextYValue, out nextZValue );
            frameTargetPos.Set(nextXValue, nextYValue, nextZValue);

            // 缩放更加自然
            float radio = moveRate / 1000f;
            if( radio > 1f )
            {
                radio = 1f;
            }
            // The scale follows y = -2r² + 2r + 1 through (0,1), (0.5,1.5) and (1,1), so the
            // projectile grows to 1.5 at mid-flight and returns to 1.
            double oldY = 1d;
            float C = 1.5f;     // 当C过小时（比如1.0f时，中间部分就出现了一段平滑）
            double cVale = (oldY - C) / 0.25;   // 由节点（0，1）、（1，1） 和 峰值点（0.5, C） 决定方程
            double g = C + 0.25 * cVale;    // 初始化y式子
            double chooseY = cVale * radio * radio - cVale * radio + g; // 通过坐标系运用式子求出曲线方程在0，1范围内经历的坐标

            // The curve value in thousandths minus targetScale is passed, so the change is
            // relative to the current target scale.
            this.ChangeScale( (int)(chooseY * 1000d - targetScale), 0, delta);

            if (moveRate >= 1000)
            {
                OnMoveComplete();
            }
        }

        private void UpdateStraightLineLogic( int delta )
        {
            // Completion is checked before moving, so the update that snaps to the target triggers
            // OnMoveComplete on the next update.
            if (moveRate >= 1000)
            {
                OnMoveComplete();
            }

            VInt3 moveDir = VInt3.SafeSub(targetPos, lastPos);
            int dis = moveDir.magnitude;
            // The step uses a fixed 66 rather than delta; speed 2000 gives a step of 132.
            int deltaDis = IntMath.Divide(speed * 66, 1000);
            if (deltaDis < dis)
            {
                VInt3 frameTargetPos = lastPos + moveDir.NormalizeTo(deltaDis);
                SetFrameTargetPos(frameTargetPos.x, frameTargetPos.y, frameTargetPos.z);
            }
            else
            {
                // When the remaining distance is no more than one step, the entity snaps to the
                // target and progress is marked complete.
                SetFrameTargetPos(targetPos.x, targetPos.y, targetPos.z);
                moveRate = 1000;
            }
        }

        private void PlayDownEffect()
        {
            // A zero downEffectId means no landing effect is shown.
            int downEffectId = GetInt("downEffectId", 0);
            if (downEffectId == 0)
            {
                return;
            }

            int groupIndex = entityData.groupIndex;
            Transform effectNode = MultiPlayer.Instance.GetEffectNode(groupIndex);
            string effectName = UtilsPath.GetSkillEffect(downEffectId);
            int effectLayer = KvData.Layer.customLayer3;

            SimpleEffect effect = new SimpleEffect(groupIndex);
            effect.SetEffectPath(effectName, downEffectId);
            effect.SetPos(targetPos.x * 0.001f, targetPos.y * 0.001f, targetPos.z * 0.001f);
            // The landing effect's life is downEffectLastTime in thousandths, converted to
            // seconds, with no delay.
            effect.SetTime(GetInt("downEffectLastTime", 0) * 0.001f, 0f);
            effect.SetLayer(effectLayer, false);
            effect.BindParent(effectNode);
            effect.Play();
            EffectManager.Instance.AddHostingEffect(effect);
        }
    }
}
