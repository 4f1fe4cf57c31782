/*
 * Holds a skill-spawned battle entity whose logic runs on integer coordinates in thousandths, and
 * renders it through a Unity transform. Each logic step, UpdateMoveLogic moves frameTargetPos from
 * lastPos toward targetPos by a speed-derived distance. UpdateMoveRender then interpolates
 * renderPos between lastPos and frameTargetPos, and RecordLastPos commits the step. Scale and yaw
 * ease toward targets during rendering, while state flags and per-entity attributes live in
 * dictionaries. Attributes are stored multiplied by encryptMultNum and divided on read. Entities
 * can also be linked as followers or trackers of another entity, and those links are torn down
 * from the leader's side.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Debug=UnityEngine.Debug;
using Unity.Mathematics;

namespace Game.Bussiness
{
    /// <summary>
    /// Base for attack entities. Subclasses hook in through Create, OnMoveComplete, OnEnterNewGrid,
    /// OnUpdateMoveRenderEnd, GetTposeOffsetY and SetRemove, which are empty or return neutral
    /// values here.
    /// </summary>
    public class BattleBaseAtkEntity : IEntityAble
    {
        /// <summary>
        /// Pooled object returned to the "empty_bound" pool by DeleteObject; SetActive toggles it.
        /// </summary>
        public GameObject gameObject;
        /// <summary>
        /// Transform that UpdateMoveRender positions, with renderPos scaled by 0.001; GetBone also
        /// returns it for every bone type.
        /// </summary>
        public Transform transform;
        /// <summary>
        /// Child transform that receives scale, rotation and the tpose offset; several paths skip
        /// their Unity update when it is missing.
        /// </summary>
        public Transform tposeTransform;
        /// <summary>
        /// Reference direction for lerped turns in RotateToPos; when null, VInt3.forward is used
        /// instead.
        /// </summary>
        protected Vector3? tposeTransformForward;
        protected Transform forwardTrans;
        protected Transform tposeRootTransform;
        protected GameObject tposeRoot;
        protected const string boundPoolKey = "empty_bound";
        public SkillEntityData entityData;
        // 属性加密数
        public long encryptMultNum;
        /// <summary>
        /// Start point that ClearFollowSubEntity uses to rebuild a follower's range when its leader
        /// goes away.
        /// </summary>
        public VInt3 beginPos;
        /// <summary>
        /// Position committed by the last RecordLastPos or positioning call; GetPos, ToEntityDis
        /// and the grid lookup all read it.
        /// </summary>
        protected VInt3 lastPos = VInt3.Pop();
        /// <summary>
        /// Final destination set by the MoveTo family; UpdateMoveLogic steps toward it until
        /// arrival.
        /// </summary>
        protected VInt3 targetPos = VInt3.Pop();
        /// <summary>
        /// Position at the end of the current logic step; rendering interpolates from lastPos
        /// toward it.
        /// </summary>
        protected VInt3 frameTargetPos = VInt3.Pop();
        /// <summary>
        /// Interpolated position written to transform each render call.
        /// </summary>
        protected VInt3 renderPos = VInt3.Pop();
        protected Vector3 tposeOffsetPos;
        /// <summary>
        /// Unit direction recomputed by InitRotate and RotateToPos, and exposed through GetForward
        /// and SetForward.
        /// </summary>
        protected VInt3 forward = VInt3.Pop();
        /// <summary>
        /// Accumulates the degrees already turned during rendering.
        /// </summary>
        protected float lastRotate = 0;
        /// <summary>
        /// Remaining degrees still to turn, signed; UpdateMoveRender consumes it until it reaches
        /// zero.
        /// </summary>
        protected float targetRotate = 0;
        /// <summary>
        /// Facing angle in degrees, wrapped to the range -180 to 180.
        /// </summary>
        protected int forwardAngle = 0;
        /// <summary>
        /// Gates UpdateMoveLogic, while canMove gates the position and rotation part of
        /// UpdateMoveRender; scale still updates when canMove is false.
        /// </summary>
        protected bool isMovable = true;
        protected bool canMove = true;
        protected bool isMove;
        /// <summary>
        /// The static proxies and controllers are shared by every instance and are resolved once,
        /// in OnLuaReload.
        /// </summary>
        protected static BattleProxy battleProxy;
        protected static BattleChessProxy battleChessProxy;
        protected static BattleEntityProxy battleEntityProxy;
        protected static BattlePvpProxy battlePvpProxy;
        protected static BattleConfigProxy battleConfigProxy;
        protected static BattleLevelProxy battleLevelProxy;
        protected static BattleMonsterSpecTypeCtrl battleMonsterSpecTypeCtrl;
        protected static BattleMonsterGridCtrl battleMonsterGridCtrl;
        protected static BattleEventCtrl battleEventCtrl;
        protected static BattleFrameActionCtrl battleFrameActionCtrl;
        protected static BattleHitResultCtrl battleHitResultCtrl;
        protected static BattleEffectCtrl battleEffectCtrl;
        protected static BattleAtkRangeCtrl battleAtkRangeCtrl;
        protected static BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;
        protected static BattleLiveHeroDataCtrl battleLiveHeroDataCtrl;
        protected static BattleFacade battleFacade;
        protected bool isUpdateRenderRotate;
        protected VInt3 renderTargetRotatePos = VInt3.Pop();
        /// <summary>
        /// State flags keyed by enum; presence means the state is on, and the value carries an
        /// optional parameter.
        /// </summary>
        protected Dictionary<BattleDefine.EntityState, object> states = new Dictionary<BattleDefine.EntityState, object>();
        public Dictionary<string, Game.BussinessData.DynamicValueInfo> nodeParam;
        protected int lastGrid = 0;
        protected int nextGrid = 0;
        protected bool isDisableRemove;
        protected VInt3 endPos;
        protected VInt3 targetVIntDir = VInt3.Pop();
        protected int scaleSpeed;
        /// <summary>
        /// Scale values are in thousandths, so 1000 renders as a scale of 1.0.
        /// </summary>
        protected int curScale = 1000;
        protected int targetScale = 1000;
        // 是否改变大小
        protected bool changeScale;
        /// <summary>
        /// Accumulates intDelta from render calls and divides by 66 to get the interpolation
        /// factor; ResetMoveStep zeroes it.
        /// </summary>
        protected int moveStep;
        public int frame = BattleDefine.logicFrame;
        /// <summary>
        /// Y used by the lock-Y moves and SetPos, set by InitPos and SetPos.
        /// </summary>
        protected int posY;
        protected Quaternion rotationQuat;
        protected Quaternion forwardQuat;
        /// <summary>
        /// Active effects keyed by effect id; each effect removes itself through EffectPlayComplete
        /// when it finishes.
        /// </summary>
        protected Dictionary<int, EffectBase> effectPlays = new Dictionary<int, EffectBase>();
        protected BulletEffect bulletEffect;
        /// <summary>
        /// Per-turn rotation speed that overrides entityData.rotateSpeed; it is set by a timed
        /// RotateToPos and cleared once the turn ends.
        /// </summary>
        protected float? tempRotateSpeed;
        public string dumpStr;

        /// <summary>
        /// Set when a move reaches targetPos; the callback fires later, in ResetMoveStep, not at
        /// arrival.
        /// </summary>
        protected bool isMoveArrived = false;
        protected Action<BattleBaseAtkEntity> moveCallback;
        /// <summary>
        /// followEntityList and followEntity link a leader with the entities following it;
        /// SetFollowEntity writes both sides.
        /// </summary>
        public List<BattleBaseAtkEntity> followEntityList;
        protected BattleBaseAtkEntity followEntity;
        /// <summary>
        /// trackEntityList and trackEntity do the same for tracking, which orbits the tracked
        /// entity's frame target.
        /// </summary>
        public List<BattleBaseAtkEntity> trackEntityList;
        public BattleBaseAtkEntity trackEntity;
        /// <summary>
        /// Orbit offset on the XZ plane, with y holding Z; UpdatePosByTrackEntity rotates it every
        /// call.
        /// </summary>
        protected VInt2 trackForward;
        public bool isRemove = false;
        public bool isStartHide;
        public bool isFollowAtkRange;
        public BaseTpose tpose;
        /// <summary>
        /// Scratch vectors reused by RotateToPos across all instances instead of being created per
        /// call.
        /// </summary>
        private static VInt3 rotateToPosV31 = new VInt3(0, 0, 0);
        private static VInt3 rotateToPosV32 = new VInt3(0, 0, 0);
        public bool isMonsterSkillAtk;
        public int moveIndex;
        public int penetrateNum;
        public int penetrateMaxNum;
        public bool isReturn;
        public int mark;

        public BattleBaseAtkEntity(SkillEntityData entityData)
        {
            this.entityData = entityData;
            // Runs before anything else so the static proxies are available to the rest of the
            // constructor.
            OnLuaReload();
            effectScale = 1;

            // 加密数
            long encryptMultNum;
            // Reuses a multiplier already stored in the attribute dictionary so that existing
            // encoded values still decode. Otherwise it draws a new one and stores it raw under
            // its own key.
            if (!entityData.attr.TryGetValue("encryptMultNum", out encryptMultNum))
            {
                // All later attribute reads divide by this number, so it must be nonzero; the
                // range starts at 1.
                encryptMultNum = BaseUtils.MathRandom(1, 1000);
                entityData.attr["encryptMultNum"] = encryptMultNum;
            }
            this.encryptMultNum = encryptMultNum;

            // A skill that already has a follow entity links this entity as that entity's follower
            // right away.
            var skill = this.entityData.skill;
            if (skill != null)
            {
                var followEntity = skill.GetFollowEntity();
                if (followEntity != null)
                {
                    SetFollowEntity(followEntity);
                }

                if (skill.bindEntity != null)
                {
                    this.isMonsterSkillAtk = skill.bindEntity.IsMonster();
                }
                else
                {
                    PrintUtils.LogErrorFormat("技能绑定的实体不存在，技能id:{0}", skill.skillId);
                }
            }

            // Identity fields are copied once here, while GetGroup reads entityData live on every
            // call.
            this.entityId = entityData.id;
            this.baseId = entityData.baseId;
            this.groupIndex = entityData.groupIndex;
            this.entityType = entityData.entityType;
            this.entitySubType = entityData.subType;
        }

        protected override void __delete()
        {
            // When pooling is on, the position vectors go back to the VInt3 pool and the fields
            // are nulled. Any later use of this entity's positions then fails instead of reading a
            // vector the pool may have reissued.
            if (BattleDefine.isUseVIntPool)
            {
                VInt3.Push(this.lastPos);
                VInt3.Push(this.targetPos);
                VInt3.Push(this.frameTargetPos);
                VInt3.Push(this.renderPos);
                VInt3.Push(this.forward);
                VInt3.Push(this.renderTargetRotatePos);
                VInt3.Push(this.targetVIntDir);
                
                this.targetPos = null;
                this.lastPos = null;
                this.frameTargetPos = null;
                this.renderPos = null;
                this.forward = null;
                this.renderTargetRotatePos = null;
                this.targetVIntDir = null;
            }
            // The object is released before isValid is cleared and the entity is handed to the
            // invalid list.
            this.DeleteObject();
            if (bulletEffect != null)
            {
                bulletEffect.DeleteMe();
                bulletEffect = null;
            }
            this.isValid = false;
            battleEntityProxy.AddToInvalidAtkEntityList(this);
            base.__delete();
        }

        public override void OnCompleteClean()
        {
            // Clears and drops the data separately from __delete, so attribute and state access
            // after this point has no data to read.
            this.entityData?.Clear();
            this.entityData = null;
        }
        
        protected virtual void OnLuaReload()
        {
            // Each proxy and controller is fetched only while its static field is null, so every
            // instance after the first reuses the same references.
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battleChessProxy = battleChessProxy ?? Facade.GetProxy<BattleChessProxy>();
            battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battleMonsterSpecTypeCtrl = battleMonsterSpecTypeCtrl ?? Facade.GetCtrl<BattleMonsterSpecTypeCtrl>();
            battleMonsterGridCtrl = battleMonsterGridCtrl ?? Facade.GetCtrl<BattleMonsterGridCtrl>();
            battleEventCtrl = battleEventCtrl ?? Facade.GetCtrl<BattleEventCtrl>();

            if (battleAtkRangeCtrl == null)
            {
                battleAtkRangeCtrl = Facade.GetCtrl<BattleAtkRangeCtrl>();
            }

            if (battleHitResultCtrl == null)
            {
                battleHitResultCtrl = Facade.GetCtrl<BattleHitResultCtrl>();
            }
            if (battleEffectCtrl == null)
            {
                battleEffectCtrl = Facade.GetCtrl<BattleEffectCtrl>();
            }
            battleFrameActionCtrl = battleFrameActionCtrl ?? Facade.GetCtrl<BattleFrameActionCtrl>();
            battleHeroEchoAttributeCtrl = battleHeroEchoAttributeCtrl ?? Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            battleLiveHeroDataCtrl = battleLiveHeroDataCtrl ?? Facade.GetCtrl<BattleLiveHeroDataCtrl>();
            battleFacade = battleFacade ?? Facade.GetFacade<BattleFacade>();
        }

        public virtual void Create()
        {
        }

        /// <summary>
        /// Returns the pooled object under the shared key and restores the tpose scale to 1 when a
        /// scale change was in effect, so the pooled object does not keep this entity's scale.
        /// </summary>
        protected void DeleteObject()
        {
            if (gameObject != null)
            {
                if (Logic.DebugUtils.IS_DEBUG)
                {
                    AssertExUtils.IsNotNull(boundPoolKey, "boundPoolKey不能为nil[{0}]", gameObject.name);
                }
                BattleUtils.PushBound(boundPoolKey, gameObject);
                gameObject = null;
            }
            if (changeScale && tposeTransform != null)
            {
                CustomUnityUtils.SetLocalScaleSingle(tposeTransform, 1);
            }
            gameObject = null;
        }

        /// <summary>
        /// Ends with isDisableRemove set to true in both branches; the force flag only decides
        /// whether the assignment is repeated.
        /// </summary>
        public void DisableRemove(bool force)
        {
            if (isDisableRemove && !force)
            {
                return;
            }

            isDisableRemove = true;
        }

        protected virtual int GetTposeOffsetY()
        {
            return 0;
        }

        /// <summary>
        /// A null argument keeps that component of the current offset. InitPos passes only y, so x
        /// and z stay as they were.
        /// </summary>
        public virtual void SetTposeOffsetPos(float? _x, float? _y, float? _z)
        {
            var x = _x ?? tposeOffsetPos.x;
            var y = _y ?? tposeOffsetPos.y;
            var z = _z ?? tposeOffsetPos.z;
            tposeOffsetPos.Set(x, y, z);
            if (tposeTransform != null)
            {
                CustomUnityUtils.SetLocalPosition(tposeTransform, tposeOffsetPos.x, tposeOffsetPos.y, tposeOffsetPos.z);
            }
        }

        /// <summary>
        /// First placement. It sets every position buffer, zeroes renderPos, applies the tpose Y
        /// offset and snaps the transform through an immediate render.
        /// </summary>
        public void InitPos(int x, int y, int z)
        {
            posY = y;
            lastPos.Set(x, y, z);
            frameTargetPos.Set(x, y, z);
            renderPos.Set(0, 0, 0);
            // GetTposeOffsetY is in thousandths; an offset of 500 becomes 0.5 on the local Y.
            SetTposeOffsetPos(null, GetTposeOffsetY() * 0.001f, null);
            // With immediate set, the interpolation factor is 1, so renderPos jumps to
            // frameTargetPos. The snap is skipped entirely if canMove is false.
            UpdateMoveRender(0, 1, 0, true);
            InitGrid();
            // The start point is kept only when the skill's extra_param contains that key.
            if (entityData.skill != null && entityData.skill.GetBaseConfig().extra_param.ContainsKey("记录初始位置"))
            {
                this.initPos = new VInt3(x, y, z);
            }
        }

        /// <summary>
        /// Repositions without zeroing renderPos or touching the tpose offset, then refreshes the
        /// grid from the new lastPos.
        /// </summary>
        private void SetPos(int x, int y, int z)
        {
            posY = y;
            lastPos.Set(x, y, z);
            frameTargetPos.Set(x, y, z);
            UpdateMoveRender(0, 1, 0, true);
            UpdateGrid();
        }

        private void InitGrid()
        {
            UpdateGrid();
        }
        
        /// <summary>
        /// Faces the entity from beginPos toward firstPos on the XZ plane. It returns without any
        /// change when the two points share X and Z.
        /// </summary>
        public void InitRotate(VInt3 beginPos, VInt3 firstPos)
        {
            targetVIntDir.x = firstPos.x - beginPos.x;
            targetVIntDir.y = 0;
            targetVIntDir.z = firstPos.z - beginPos.z;

            if (targetVIntDir.x == 0 && targetVIntDir.y == 0 && targetVIntDir.z == 0)
            {
                return;
            }

            // AngleInt gives an unsigned angle. When the cross-product Y sign is positive, it is
            // replaced with twoPi minus itself, which turns the result into a full-turn angle
            // measured one way round.
            var vIntFactor = VInt3.AngleInt(VInt3.forward, targetVIntDir);
            if (VInt3.forward.x * targetVIntDir.z - targetVIntDir.x * VInt3.forward.z > 0)
            {
                vIntFactor = VFactor.twoPi - vIntFactor;
            }

            forward = VInt3.RotateYVFactor(VInt3.forward, vIntFactor, forward);
            forward.Normalize();
            vIntFactor *= VFactor.rad2Deg;

            // The factor's roundInt divided by 1000 gives whole degrees. A result of 270 then
            // becomes forwardAngle -90 below, while lastRotate keeps 270.
            int angle = IntMath.Divide(vIntFactor.roundInt, 1000);
            lastRotate = angle;
            forwardAngle = angle;

            if (forwardAngle > 180)
            {
                forwardAngle -= 360;
            }

            var quaternion = Quaternion.AngleAxis(forwardAngle, Vector3.up);
            this.rotationQuat = quaternion;
            this.forwardQuat = quaternion;
            // The rotation is applied immediately; no render-time turn is queued.
            SetRotate();
        }

        public virtual void OnMoveComplete(BattleBaseAtkEntity entity)
        {
        }

        /// <summary>
        /// Advances one logic step. A step is skipped when no move is pending or the entity is not
        /// movable.
        /// </summary>
        public virtual void UpdateMoveLogic(int delta)
        {
            if (!isMove || !isMovable)
            {
                return;
            }

            VInt3 dir = targetPos - lastPos;

            // Negative totals are clamped to zero, so a zero speed produces a zero-length step.
            // The check below then takes whichever branch FasterMagnitude(0) selects.
            int speed = (int) GetTotalAttr(BattleDefine.Attr.move_speed);
            if (speed < 0)
            {
                speed = 0;
            }

            StringBuilder stringBuilder = null;
            if (BattleDefine.isMemoryCollector)
            {
                stringBuilder = new StringBuilder();
                stringBuilder.AppendFormat("frameTargetPos({0},{1},{2}),", this.frameTargetPos.x, this.frameTargetPos.y, this.frameTargetPos.z);
                stringBuilder.AppendFormat("VInt3.SafeSub('{0},{1},{2}','{3},{4},{5}')=('{6},{7},{8}'),", this.targetPos.x, this.targetPos.y, this.targetPos.z, this.lastPos.x, this.lastPos.y, this.lastPos.z, dir.x, dir.y, dir.z);
            }

            // Step length is speed times 66 divided by 1000. With a speed of 3000, the entity
            // advances 198 units per step.
            int distance = IntMath.Divide(speed * 66, 1000);
            // While FasterMagnitude reports the remaining vector longer than the step, the entity
            // advances by exactly the step length from lastPos. Otherwise it lands on targetPos
            // and flags arrival.
            if (dir.FasterMagnitude(distance))
            {
                dir.NormalizeTo(distance);
                // This writes frameTargetPos from lastPos, so repeated calls without RecordLastPos
                // recompute the same step rather than moving further.
                VInt3.Add(lastPos, dir, frameTargetPos);
                if (BattleDefine.isMemoryCollector)
                {
                    stringBuilder.AppendFormat("VInt3.Add('{0},{1},{2}','{3}')=('{4},{5},{6}'))", this.lastPos.x, this.lastPos.y, this.lastPos.z, distance, this.frameTargetPos.x, this.frameTargetPos.y, this.frameTargetPos.z);
                }

                // The grid comes from lastPos, so it reflects the position at the start of the
                // step, not frameTargetPos.
                UpdateGrid();
            }
            else
            {
                // Arrival stops movement here, but the move callback waits for ResetMoveStep.
                isMove = false;
                SetFrameTargetPos(targetPos.x, targetPos.y, targetPos.z);
                isMoveArrived = true;
                UpdateGrid();
            }

            if (BattleDefine.isMemoryCollector)
            {
                this.dumpStr = stringBuilder.ToString();
            }
        }

        private void UpdateGrid()
        {
            // OnEnterNewGrid fires only when the cell index changes, not on every step.
            int grid = battleLevelProxy.PosToGrid(lastPos.x, lastPos.z);
            if (grid != curGrid)
            {
                curGrid = grid;
                OnEnterNewGrid();
            }
        }

        protected virtual void OnEnterNewGrid()
        {
        }

        public void SetFrameTargetPos(int x, int y, int z)
        {
            frameTargetPos.Set(x, y, z);
        }
        
        public override Vector3 GetForwardEulerAngles()
        {
            return tposeTransform.localEulerAngles;
        }

        /// <summary>
        /// Eases curScale toward targetScale by scaleSpeed times delta, floored and clamped so it
        /// never overshoots. Example: from 1000 toward 1500 at speed 2000 with delta 0.1, curScale
        /// becomes 1200.
        /// </summary>
        protected void UpdateScale(float delta, float frameLerp = 0)
        {
            if (curScale == targetScale)
            {
                return;
            }

            // Flooring means a small delta can yield zero, which leaves the scale unchanged for
            // that call.
            int scaleVal = (int) Math.Floor(scaleSpeed * delta);
            if (targetScale > curScale)
            {
                if (curScale + scaleVal > targetScale)
                {
                    scaleVal = targetScale - curScale;
                }
            }
            else if (targetScale < curScale)
            {
                // When shrinking, the step is negated and then clamped from below at targetScale.
                scaleVal = -scaleVal;
                if (curScale + scaleVal < targetScale)
                {
                    scaleVal = targetScale - curScale;
                }
            }

            curScale += scaleVal;

            float scale = curScale * 0.001f;
            // curScale keeps advancing even without a tpose transform; only the visual update is
            // skipped.
            if (tposeTransform != null)
            {
                CustomUnityUtils.SetLocalScaleSingle(tposeTransform, scale);
            }
        }

        /// <summary>
        /// value is added to targetScale, so it is relative, not absolute. When only a time is
        /// given, the speed comes from it: a value of 500 over time 250 gives a speed of 500 times
        /// 1000 divided by 250, which is 2000.
        /// </summary>
        public void ChangeScale(int value, int speed, int time = 0)
        {
            if (speed == 0 && time != 0)
            {
                speed = IntMath.Divide(math.abs(value) * 1000, time);
            }

            // A speed of 10000 or more applies the whole change at once and syncs curScale. This
            // path calls SetLocalScaleSingle without checking tposeTransform.
            if (speed >= 10000)
            {
                targetScale += value;
                float scale2 = targetScale * 0.001f;
                CustomUnityUtils.SetLocalScaleSingle(tposeTransform, scale2);
                curScale = targetScale;
                return;
            }

            targetScale += value;
            // scaleSpeed is only ever raised, so overlapping changes keep the fastest requested
            // speed.
            if (this.scaleSpeed < speed)
            {
                this.scaleSpeed = speed;
            }
        }

        public Vector3 GetRenderPos()
        {
            return renderPos.vec3;
        }

        public Vector3 GetRenderChestPos()
        {
            return GetRenderPos();
        }

        /// <summary>
        /// Commits the current step: the next UpdateMoveLogic and render interpolation start from
        /// the frame target.
        /// </summary>
        public void RecordLastPos()
        {
            lastPos.Set(frameTargetPos.x, frameTargetPos.y, frameTargetPos.z);
        }

        public VInt3 GetFrameTargetPos()
        {
            return frameTargetPos;
        }

        /// <summary>
        /// Turns the entity to face pos on the XZ plane using the same full-turn angle math as
        /// InitRotate. With isLerp, it queues a render-time turn; otherwise it sets the rotation
        /// immediately.
        /// </summary>
        protected void RotateToPos(VInt3 pos, bool isLerp = false, int time = 0)
        {
            rotateToPosV31.Set(pos.x, 0, pos.z);
            rotateToPosV32.Set(lastPos.x, 0, lastPos.z);
            var dir = rotateToPosV31 - rotateToPosV32;
            // If pos and lastPos share X and Z, there is no direction to face, and the method
            // returns with no change.
            if (dir.x == 0 && dir.y == 0 && dir.z == 0)
            {
                return;
            }

            var vIntFactor = VInt3.AngleInt(VInt3.forward, dir);
            if (VInt3.forward.x*dir.z - dir.x*VInt3.forward.z > 0)
            {
                vIntFactor = VFactor.twoPi - vIntFactor;
            }

            forward = VInt3.RotateYVFactor(VInt3.forward, vIntFactor, forward);
            forward.Normalize();
            vIntFactor *= VFactor.rad2Deg;

            int angle = IntMath.Divide(vIntFactor.roundInt, 1000);
            // Any speed override left from an earlier timed turn is dropped first.
            tempRotateSpeed = null;
            if (isLerp)
            {
                forwardAngle = angle;

                // The lerped turn is measured from the tpose's current forward with Y flattened,
                // so targetRotate holds the signed remaining turn, not an absolute heading.
                VInt3 up;
                if (tposeTransformForward != null)
                {
                    up = VInt3.FromVector3(tposeTransformForward.Value);
                }
                else
                {
                    up = new VInt3(VInt3.forward);
                }

                up.y = 0;
                vIntFactor = VInt3.AngleInt(up, dir);
                if (up.x * dir.z - dir.x * up.z > 0)
                {
                    vIntFactor = VFactor.twoPi - vIntFactor;
                }
                vIntFactor *= VFactor.rad2Deg;
                int angle2 = IntMath.Divide(vIntFactor.roundInt, 1000);
                // Wrapping to the range -180 to 180 makes the render turn take the short way; a
                // raw 300 becomes -60.
                if (angle2 > 180)
                {
                    angle2 -= 360;
                }
                // Uses Unity's object truth check, so a missing or destroyed tpose leaves
                // targetRotate unchanged.
                if (tposeTransform)
                {
                    targetRotate = angle2;
                }

                if (forwardAngle > 180)
                {
                    forwardAngle -= 360;
                }

                // Sets a speed that finishes the turn over time: turning 90 degrees with a time of
                // 2 gives 45 per unit of render delta.
                if (time != 0 && forwardAngle != 0)
                {
                    tempRotateSpeed = Mathf.Abs(targetRotate) / time * 1f;
                }
            }
            else
            {
                lastRotate = angle;
                forwardAngle = angle;
                if (forwardAngle > 180)
                {
                    forwardAngle -= 360;
                }

                var quaternion = Quaternion.AngleAxis(forwardAngle, Vector3.up);
                this.rotationQuat = quaternion;
                this.forwardQuat = quaternion;
                // Clearing targetRotate cancels any render-time turn still pending, so it cannot
                // fight the immediate rotation.
                targetRotate = 0;
                SetRotate();
            }
        }

        private void RotateToTarget()
        {
        }

        private void SetGrid(int curGrid, int lastGrid, int nextGrid)
        {
            this.curGrid = curGrid;
            this.lastGrid = lastGrid;
            this.nextGrid = nextGrid;
        }

        private Quaternion GetRotate()
        {
            return rotationQuat;
        }

        /// <summary>
        /// Starts a move. Any earlier pending callback is replaced without being invoked.
        /// </summary>
        public void MoveToXYZ(int x, int y, int z, Action<BattleBaseAtkEntity> callBack = null)
        {
            targetPos.Set(x, y, z);
            moveCallback = callBack;
            isMove = true;
        }

        public void MoveTo(VInt3 targetPos, Action<BattleBaseAtkEntity> callBack = null)
        {
            MoveToXYZ(targetPos.x, targetPos.y, targetPos.z, callBack);
        }

        /// <summary>
        /// Keeps the current posY and ignores the target's Y.
        /// </summary>
        public void MoveToLockY(VInt3 targetPos, Action<BattleBaseAtkEntity> callBack = null)
        {
            this.targetPos.Set(targetPos.x, posY, targetPos.z);
            this.moveCallback = callBack;
            this.isMove = true;
        }

        public void MoveToXZ(int x, int z, Action<BattleBaseAtkEntity> callBack = null)
        {
            targetPos.Set(x, posY, z);
            this.moveCallback = callBack;
            isMove = true;
        }

        public void SetMovable(bool flag)
        {
            this.isMovable = flag;
        }

        /// <summary>
        /// Clearing the flag stops movement without setting arrival, so no move callback fires.
        /// </summary>
        public void SetMove(bool flag)
        {
            this.isMove = flag;
        }

        public override bool IsState(BattleDefine.EntityState state)
        {
            return states.ContainsKey(state);
        }

        public void SetState(BattleDefine.EntityState state, object param = null)
        {
            // A null param is stored as true, so IsState still sees the state as set.
            states[state] = param == null ? true : param;
        }

        /// <summary>
        /// Returns null when the state is absent. A stored value of another type makes the cast
        /// throw.
        /// </summary>
        public T GetStateParam<T>(BattleDefine.EntityState state) where T : class
        {
            object param;
            if (!states.TryGetValue(state, out param))
            {
                return null;
            }

            return (T) param;
        }

        /// <summary>
        /// Returns 0 when the state is absent, but the state must have been set with an int
        /// parameter. A state set without one holds true, and unboxing it to int throws.
        /// </summary>
        public override int GetStateInt(BattleDefine.EntityState state)
        {
            object param;
            if (!states.TryGetValue(state, out param))
            {
                return 0;
            }
            return (int) param;
        }

        public string GetStateString(BattleDefine.EntityState state)
        {
            object param;
            if (!states.TryGetValue(state, out param))
            {
                return null;
            }
            return (string) param;
        }

        public void ClearState(BattleDefine.EntityState state)
        {
            if (!states.ContainsKey(state))
            {
                return;
            }

            states.Remove(state);
        }

        /// <summary>
        /// Any blocking state prevents movement. Releasing a skill blocks movement only when
        /// move_rel_skill is not also set.
        /// </summary>
        public bool CanMove()
        {
            if (states.ContainsKey(BattleDefine.EntityState.die))
            {
                return false;
            }

            if (states.ContainsKey(BattleDefine.EntityState.hero_reviving))
            {
                return false;
            }

            if (states.ContainsKey(BattleDefine.EntityState.dizziness))
            {
                return false;
            }

            if (states.ContainsKey(BattleDefine.EntityState.frozen))
            {
                return false;
            }

            if (states.ContainsKey(BattleDefine.EntityState.diaup))
            {
                return false;
            }

            var hasRSkill = states.ContainsKey(BattleDefine.EntityState.rel_skill);
            var hasMRSkill = states.ContainsKey(BattleDefine.EntityState.move_rel_skill);
            if (hasRSkill && !hasMRSkill)
            {
                return false;
            }

            if (states.ContainsKey(BattleDefine.EntityState.disable_move))
            {
                return false;
            }

            if (states.ContainsKey(BattleDefine.EntityState.transmiting))
            {
                return false;
            }

            if (states.ContainsKey(BattleDefine.EntityState.levitate))
            {
                return false;
            }

            if (states.ContainsKey(BattleDefine.EntityState.jump))
            {
                return false;
            }

            return true;
        }

        public bool ExistAttr(string attrName)
        {
            return entityData.attr.ContainsKey(attrName);
        }

        /// <summary>
        /// Creates or overwrites the attribute, stored as value times encryptMultNum.
        /// </summary>
        public void InitAttr(string attrName, int value = 0)
        {
            entityData.attr[attrName] = value * encryptMultNum;
        }

        /// <summary>
        /// Only existing attributes can be written; an unknown name logs an error and is left
        /// absent.
        /// </summary>
        public void SetAttr(string attrName, long value = 0)
        {
            long temp;
            if (!entityData.attr.TryGetValue(attrName, out temp))
            {
                PrintUtils.LogErrorFormat("未知的属性类型[type.{0}]", attrName);
                return;
            }

            entityData.attr[attrName] = value * encryptMultNum;
        }

        /// <summary>
        /// Decodes by dividing by the multiplier: a stored 350 with a multiplier of 7 reads as 50.
        /// A missing name logs an error and returns 0.
        /// </summary>
        public long GetAttr(string attrName)
        {
            long temp;
            if (!entityData.attr.TryGetValue(attrName, out temp))
            {
                PrintUtils.LogErrorFormat("未知的属性类型[baseId.{0}][type.{1}]", this.entityData.baseId, attrName);
                return 0;
            }
            return temp / encryptMultNum;
        }
        
        /// <summary>
        /// 战斗属性中“基础”属性的值
        /// </summary>
        public virtual long GetBaseAttr(string attrName)
        {
            // The base, add and mult readers map the public name to an internal key first. A
            // missing mapping or a missing key returns 0 without logging.
            string realAttrName;
            if (!BattleDefine.BaseAttrName.Dict.TryGetValue(attrName, out realAttrName))
            {
                return 0;
            }

            long temp;
            if (!entityData.attr.TryGetValue(realAttrName, out temp))
            {
                return 0;
            }

            return temp / encryptMultNum;
        }

        /// <summary>
        /// 战斗属性中“附加”属性的值
        /// </summary>
        public long GetAddAttr(string attrName)
        {
            string realAttrName;
            if (!BattleDefine.AddAttrName.Dict.TryGetValue(attrName, out realAttrName))
            {
                return 0;
            }

            long temp;
            if (!entityData.attr.TryGetValue(realAttrName, out temp))
            {
                return 0;
            }

            return temp / encryptMultNum;
        }

        /// <summary>
        /// 战斗属性中“加成”属性的值
        /// </summary>
        public long GetMultAttr(string attrName)
        {
            string realAttrName;
            if (!BattleDefine.MultAttrName.Dict.TryGetValue(attrName, out realAttrName))
            {
                return 0;
            }

            long temp;
            if (!entityData.attr.TryGetValue(realAttrName, out temp))
            {
                return 0;
            }

            return temp / encryptMultNum;
        }

        /// <summary>
        /// 战斗属性中“总共”属性的值
        /// </summary>
        public long GetTotalAttr(string attrName, int skillId = 0)
        {
            // Names listed in GetBaseAttrName are read directly. All others combine base plus add,
            // with a percentage of 100 plus mult. For example, base 1000, add 200 and mult 50
            // become CalPctValue(1200, 150).
            if (BattleDefine.GetBaseAttrName.Contains(attrName))
            {
                return GetAttr(attrName);
            }
            var baseValue = GetBaseAttr(attrName);
            var addValue = GetAddAttr(attrName);
            var multValue = GetMultAttr(attrName);
            return BattleHelper.CalPctValue(baseValue + addValue, 100 + multValue);
        }

        /**
         * 修改一个属性，类型到对应的*加成，+基础*
         */
        public void ChangeAttr(string attrName, int value, BattleDefine.AttrType type)
        {
            // Names listed in GetBaseMulAttrName are always changed directly, whatever type was
            // requested.
            if (BattleDefine.GetBaseMulAttrName.Contains(attrName))
            {
                type = BattleDefine.AttrType.None;
            }
            if (type == BattleDefine.AttrType.Mult)
            {
                // The Mult, Add and Base branches index their name tables directly, so an unmapped
                // name throws KeyNotFoundException. The value is decoded, adjusted, then
                // re-encoded through SetAttr.
                var realAttrName = BattleDefine.MultAttrName.Dict[attrName];
                var temp = GetAttr(realAttrName);
                temp += value;
                SetAttr(realAttrName, temp);
            }
            else if (type == BattleDefine.AttrType.Add)
            {
                var realAttrName = BattleDefine.AddAttrName.Dict[attrName];
                var temp = GetAttr(realAttrName);
                temp += value;
                SetAttr(realAttrName, temp);
            }
            else if (type == BattleDefine.AttrType.Base)
            {
                var realAttrName = BattleDefine.BaseAttrName.Dict[attrName];
                var temp = GetAttr(realAttrName);
                temp += value;
                SetAttr(realAttrName, temp);
            }
            else
            {
                var temp = GetAttr(attrName);
                temp += value;
                SetAttr(attrName, temp);
            }
        }

        /// <summary>
        /// Horizontal distance from lastPos to the other entity's position; the Y difference is
        /// zeroed before the magnitude is taken.
        /// </summary>
        public int ToEntityDis(BattleBaseEntity entity)
        {
            VInt3 otherPos = entity.GetPos();
            VInt3 dir = lastPos - otherPos;
            dir.y = 0;
            return dir.magnitude;
        }

        public virtual void UpdateLogic(int delta)
        {
            UpdateMoveLogic(delta);
        }
        
        /// <summary>
        /// Fires the pending move callback once after arrival. The callback is cleared before it is
        /// invoked, so a callback that starts a new move with a new callback does not have that
        /// callback erased.
        /// </summary>
        public void ResetMoveStep()
        {
            this.moveStep = 0;
            if (this.isMoveArrived)
            {
                this.isMoveArrived = false;
                Action<BattleBaseAtkEntity> tmpMoveCallback = this.moveCallback;
                this.moveCallback = null;
                tmpMoveCallback?.Invoke(this);
            }
        }
        
        public virtual void OnBattleOver()
        {
        }
        
        public virtual void SetActive(bool flag)
        {
            if (gameObject != null)
            {
                gameObject.SetSmartActive(flag);
            }
        }

        public int GetOffsetAngle()
        {
            return BattleDefine.offsetAngle;
        }

        /// <summary>
        /// The render pass runs in order: scale first, then an optional facing update, then
        /// position interpolation between lastPos and frameTargetPos, and finally the queued yaw
        /// turn. When canMove is false, only scale updates.
        /// </summary>
        public virtual void UpdateMoveRender(float delta, float frameLerp, int intDelta = 0, bool immediate = false)
        {
            UpdateScale(delta, 0);
            if (!canMove)
            {
                return;
            }

            if (isUpdateRenderRotate)
            {
                RenderRotateToPos(renderTargetRotatePos);
                isUpdateRenderRotate = false;
            }

            moveStep += intDelta;
            // moveStep divided by 66 is the interpolation factor; a moveStep of 33 puts renderPos
            // halfway. A frameLerp of 1 or more, or immediate, forces the factor to 1.
            float perFrameLerp = 1.0f * moveStep / 66;
            if (frameLerp >= 1)
            {
                perFrameLerp = 1;
            }
            if (renderPos != frameTargetPos || immediate)
            {
                if (immediate)
                {
                    perFrameLerp = 1;
                }
                VInt3.LerpNumber(lastPos, frameTargetPos, perFrameLerp, renderPos);
                var pos2 = renderPos;
                CustomUnityUtils.SetLocalPosition(transform, pos2.x * 0.001f, pos2.y * 0.001f, pos2.z * 0.001f);
            }

            if (targetRotate != 0)
            {
                // The turn step is the rotation speed times delta. For example, with targetRotate
                // -30, speed 90 and delta 0.1, the step becomes -9, targetRotate becomes -21 and
                // lastRotate changes by -9.
                float? distance = tempRotateSpeed ?? entityData.rotateSpeed;
                distance *= delta;
                // If the step covers the rest of the turn, it takes exactly the remainder and the
                // turn ends.
                if (distance >= Mathf.Abs(targetRotate))
                {
                    distance = targetRotate;
                    targetRotate = 0;
                }
                else
                {
                    if (targetRotate < 0)
                    {
                        distance *= -1;
                    }

                    targetRotate -= (float) distance;
                }

                lastRotate += (float) distance;
                // This hook runs only while a turn is in progress, not on every render call.
                OnUpdateMoveRenderEnd(delta, frameLerp, intDelta, immediate);
            }
            else
            {
                if (tempRotateSpeed != null)
                {
                    tempRotateSpeed = null;
                }
            }
        }

        protected virtual void OnUpdateMoveRenderEnd(float delta, float frameLerp, int intDelta, bool immediate)
        {
        }

        /// <summary>
        /// Only re-aims when the target is at least 0.5 units from the render position. The squared
        /// distance is compared with 0.25 to avoid a square root.
        /// </summary>
        protected void RenderRotateToPos(VInt3 pos)
        {
            var offset = GetRenderPos();
            var diffX = pos.x * 0.001f - offset.x;
            var diffY = pos.y * 0.001f - offset.y;
            var diffZ = pos.z * 0.001f - offset.z;
            if (diffX * diffX + diffY * diffY + diffZ * diffZ < 0.5f * 0.5f)
            {
                return;
            }
            LogicUtils.SetAtkEntityForward(tposeTransform, diffX, diffY, diffZ);
        }

        /// <summary>
        /// A given rotation is stored even when there is no tpose, so a later call without an
        /// argument applies it.
        /// </summary>
        protected void SetRotate(Quaternion? rotateQuat = null)
        {
            if (rotateQuat != null)
            {
                this.rotationQuat = rotateQuat.Value;
            }

            if (!tposeTransform)
            {
                return;
            }

            var quaternion = rotationQuat;
            
            LogicUtils.SetAtkEntityRotate(tposeTransform, quaternion.x, quaternion.y, quaternion.z, quaternion.w);
        }

        /// <summary>
        /// Writes both sides of the link; the leader's list is created on first use.
        /// </summary>
        protected void SetFollowEntity(BattleBaseAtkEntity entity)
        {
            if (entity.followEntityList == null)
            {
                entity.followEntityList = new List<BattleBaseAtkEntity>();
            }
            this.followEntity = entity;
            entity.followEntityList.Add(this);
        }

        protected void ClearFollowSubEntity()
        {
            if (this.followEntityList == null)
            {
                return;
            }

            // Each follower's range is rebuilt before its followEntity is cleared, because
            // UpdateRangeByFollowEntity returns early once the link is null. Its skill is then
            // unlinked and broken off.
            foreach (var followSubEntity in this.followEntityList)
            {
                if (followSubEntity.isFollowAtkRange && followSubEntity.beginPos != null)
                {
                    followSubEntity.UpdateRangeByFollowEntity(followSubEntity.beginPos);
                }
                followSubEntity.followEntity = null;
                if (followSubEntity.GetEntityData().skill != null)
                {
                    followSubEntity.GetEntityData().skill.SetFollowEntity(null);
                    followSubEntity.GetEntityData().skill.RelBreak();
                }
            }

            this.followEntityList = null;
        }

        /// <summary>
        /// Sets the transform info to the midpoint between beginPos and the leader, with the
        /// direction covering the full span. With beginPos (0,0,0) and a leader at X 4000, Z 2000,
        /// the position becomes (2000, 0, 1000) and the direction (4000, 2000).
        /// </summary>
        protected void UpdateRangeByFollowEntity(VInt3 beginPos)
        {
            if (followEntity == null)
            {
                return;
            }
            VInt3 followEntityPos = followEntity.GetPos();
            VInt3 vInt3 = VInt3.Pop(followEntityPos.x - beginPos.x, 0, followEntityPos.z - beginPos.z);
            SkillRelTransInfo skillRelTransInfo = new SkillRelTransInfo();
            skillRelTransInfo.posX = beginPos.x + IntMath.Divide(vInt3.x, 2);
            skillRelTransInfo.posY = beginPos.y;
            skillRelTransInfo.posZ = beginPos.z + IntMath.Divide(vInt3.z, 2);
            skillRelTransInfo.dirX = vInt3.x;
            skillRelTransInfo.dirZ = vInt3.z;
            entityData.transInfo = skillRelTransInfo;
        }

        /// <summary>
        /// InitTrack runs before this entity is added to the target's list; the flag argument does
        /// not affect the result.
        /// </summary>
        protected void SetTrackEntity(BattleBaseAtkEntity entity, bool flag)
        {
            if (entity.trackEntityList == null)
            {
                entity.trackEntityList = new List<BattleBaseAtkEntity>();
            }
            trackEntity = entity;
            InitTrack();
            entity.trackEntityList.Add(this);
        }

        protected void ClearTrackSubEntity()
        {
            if (trackEntityList == null)
            {
                return;
            }
            foreach (var subEntity in trackEntityList)
            {
                subEntity.trackEntity = null;
                subEntity.FinishTrack();
            }
            trackEntityList = null;
        }

        /// <summary>
        /// Places the tracker on a ring around the tracked entity and sets its speed from it. This
        /// requires entityData to be a LineTrackAtkEntityData, and the cast throws otherwise.
        /// </summary>
        private void InitTrack()
        {
            VInt3 pos = trackEntity.GetPos();
            // The ring radius is the skill's damage-range radius plus 200. The anchor sits at X
            // minus that radius and Z plus 1000 from the tracked position.
            int trackRadius = entityData.skill.GetDmgRange().radius + 200;
            int x = pos.x - trackRadius;
            int z = pos.z + 1000;
            var lineTrackEntityData = (LineTrackAtkEntityData) (object) entityData;
            
            if (lineTrackEntityData.tornadoIndex == 1)
            {
                SetPos(x, pos.y, z);
                trackForward = VInt2.Pop(0, trackRadius);
            }
            else
            {
                // Trackers are spread evenly around the ring by index: with tornadoCount 3, index
                // 2 is rotated by 120 and index 3 by 240. Index 1 keeps the unrotated offset.
                int rotateAngle = (lineTrackEntityData.tornadoIndex - 1) * IntMath.Divide(360, lineTrackEntityData.tornadoCount);
                var trackPos = VInt2.Pop(0, trackRadius);
                IntMath.VecRotationMatrix(trackPos, rotateAngle, trackPos);
                SetPos(x + trackPos.x, pos.y, z + trackPos.y);
                trackForward = trackPos;
            }

            // The tracked entity's base speed, plus any bulletSpeed skill parameter, is stored
            // times 10. A speed of 300 with no bonus is stored as 3000.
            var speed = trackEntity.GetAttr("base_move_speed");
            int skillBulletSpeed = entityData.skill.GetSkillParamsInt("bulletSpeed", 0);
            if (skillBulletSpeed != 0)
            {
                speed += skillBulletSpeed;
            }

            SetAttr("base_move_speed", speed * 10);
        }

        /// <summary>
        /// Ends tracking. With no windBladeFlyOut parameter, the tracker moves to its own position,
        /// so arrival comes on the next logic step. That path returns with base_move_speed still at
        /// the tracking value.
        /// </summary>
        private void FinishTrack()
        {
            int windBladeFlyOut = entityData.skill.GetSkillParamsInt("windBladeFlyOut", 0);
            if (windBladeFlyOut == 0)
            {
                MoveToLockY(GetPos(), OnMoveComplete);
                return;
            }
            else
            {
                VInt3 flyTargetPos = VInt3.Pop();
                VInt3 dir = VInt3.Pop();
                VInt3 trackFY = VInt3.Pop(trackForward.x, 0, trackForward.y);
                // Computes a fly-out point and direction from the current position along the last
                // orbit offset. The result is written into the transform info before the entity
                // turns and moves there.
                BattleUtils.GetLineFlyTargetPos(GetPos(), trackFY, true, windBladeFlyOut, ref  flyTargetPos, ref  dir);
                entityData.transInfo.posX = flyTargetPos.x;
                entityData.transInfo.posY = flyTargetPos.y;
                entityData.transInfo.posZ = flyTargetPos.z;
                entityData.transInfo.dirX = dir.x;
                entityData.transInfo.dirZ = dir.z;
                entityData.targetPos = endPos;
                RotateToPos(flyTargetPos);
                MoveToLockY(flyTargetPos, OnMoveComplete);
            }

            // Clearing the arrival flag keeps an earlier arrival from firing the fly-out's
            // OnMoveComplete before the fly-out move reaches its target.
            isMoveArrived = false;
            // Speed is restored from the node parameter moveSpeed; GetInt returns 0 when that key
            // is missing.
            SetAttr("base_move_speed", GetInt("moveSpeed"));
            if (entityData.skillId == 13001 && bulletEffect != null)
            {
                bulletEffect.SetSortingOrder(0);
                bulletEffect.SetRotate(0, 0, 0);
            }
        }

        /// <summary>
        /// Each call advances the orbit by 15, as passed to VecRotationMatrix, and moves toward a
        /// point on an ellipse around the tracked entity's frame target.
        /// </summary>
        protected void UpdatePosByTrackEntity()
        {
            if (trackEntity == null)
            {
                return;
            }
            VInt3 trackFrameTargetPos = trackEntity.GetFrameTargetPos();
            int trackIndex = 15;
            trackForward = IntMath.VecRotationMatrix(trackForward, trackIndex);

            VInt3 newXZ = VInt3.Pop(trackForward.x, 0, trackForward.y);

            VFactor vFactor = VInt3.AngleInt(VInt3.forward, newXZ);
            if (VInt3.forward.x * newXZ.z - newXZ.x * VInt3.forward.z > 0)
            {
                vFactor = VFactor.twoPi - vFactor;
            }
                
            VFactor.MulNumber(vFactor, VFactor.rad2Deg, vFactor);
            int angle = IntMath.Divide(vFactor.roundInt, 1000);
            // The ellipse spans 2000 on X and 1200 on Z, shifted 800 further on Z. At angle 0 the
            // offset is (2000, 800); at 90 it is (0, 2000).
            int offsetX = (int)(2000 * Mathf.Cos(angle * Mathf.Deg2Rad));
            int offsetZ = (int)(1200 * Mathf.Sin(angle * Mathf.Deg2Rad));
            VInt3 offset = new VInt3(offsetX, 0, offsetZ);
            int undeadTrackOffsetZ = 800;
            VInt3 targetPos = VInt3.Pop(trackFrameTargetPos.x + offset.x, trackFrameTargetPos.y, trackFrameTargetPos.z + offset.z + undeadTrackOffsetZ);
            // MoveToLockY keeps this entity's posY, so the Y taken from the tracked entity is not
            // used.
            MoveToLockY(targetPos);
            if (entityData.skillId == 13001 && bulletEffect != null)
            {
                // For this skill id, the effect draws behind when the offset is on the positive Z
                // side and in front otherwise.
                if (offset.z > 0)
                {
                    bulletEffect.SetSortingOrder(-1);
                }
                else
                {
                    bulletEffect.SetSortingOrder(1);
                }
            }
        }

        /// <summary>
        /// An effect with the same id replaces the earlier entry, and its completion callback
        /// removes it by id.
        /// </summary>
        public override void AddEffect(EffectBase effect)
        {
            effectPlays[effect.id] = effect;
            effect.SetComplete(EffectPlayComplete);
        }

        private void EffectPlayComplete(int id, int assetId)
        {
            effectPlays.Remove(id);
        }

        public override Transform GetBone(BattleDefine.BoneNameToType boneType)
        {
            return transform;
        }

        public bool ExistTpose()
        {
            return true;
        }

        public virtual SkillEntityData GetEntityData()
        {
            return entityData;
        }

        /// <summary>
        /// Every nodeParam accessor requires nodeParam to be set. Missing keys return null, a
        /// default or a fresh vector instead of throwing.
        /// </summary>
        protected bool ExistsParam(string key)
        {
            return nodeParam.ContainsKey(key);
        }

        protected string GetString(string key)
        {
            Game.BussinessData.DynamicValueInfo val;
            if (!nodeParam.TryGetValue(key, out val))
            {
                return null;
            }

            return val.GetString();
        }

        protected Game.BussinessData.IntMixArray GetIntMixArray(string key)
        {
            Game.BussinessData.DynamicValueInfo val;
            if (!nodeParam.TryGetValue(key, out val))
            {
                return null;
            }

            return val.GetIntMixArray();
        }

        protected List<Game.BussinessData.IntMixArray> GetListIntMixArray(string key)
        {
            Game.BussinessData.DynamicValueInfo val;
            if (!nodeParam.TryGetValue(key, out val))
            {
                return null;
            }

            return val.GetListIntMixArray();
        }

        protected List<int> GetIntArray(string key)
        {
            Game.BussinessData.DynamicValueInfo val;
            if (!nodeParam.TryGetValue(key, out val))
            {
                return null;
            }

            return val.GetArrayInt();
        }

        protected List<List<int>> GetInt2DArray(string key)
        {
            Game.BussinessData.DynamicValueInfo val;
            if (!nodeParam.TryGetValue(key, out val))
            {
                return null;
            }

            return val.GetArrayArrayInt();
        }

        protected List<List<List<int>>> GetInt3DArray(string key)
        {
            Game.BussinessData.DynamicValueInfo val;
            if (!nodeParam.TryGetValue(key, out val))
            {
                return null;
            }

            return val.GetArrayArrayArrayInt();
        }

        protected List<Dictionary<string, object>> GetListDictionary(string key)
        {
            Game.BussinessData.DynamicValueInfo val;
            if (!nodeParam.TryGetValue(key, out val))
            {
                return null;
            }

            return val.GetListDictionary();
        }

        protected List<List<int>> TryGetInt2DArray(string key)
        {
            Game.BussinessData.DynamicValueInfo val;
            if (!nodeParam.TryGetValue(key, out val))
            {
                return null;
            }

            return val.GetArrayArrayInt();
        }

        /// <summary>
        /// Unlike GetString, this also requires the stored value to be of type String and returns
        /// null otherwise.
        /// </summary>
        public string TryGetString(string key)
        {
            Game.BussinessData.DynamicValueInfo val;
            if (nodeParam.TryGetValue(key, out val) && val.type == Game.BussinessData.DynamicValueType.String)
            {
                return val.GetString();
            }

            return null;
        }

        public Game.BussinessData.RangeInfo TryGetRange(string key)
        {
            Game.BussinessData.DynamicValueInfo val;
            if (nodeParam.TryGetValue(key, out val))
            {
                return val.GetRangeInfo();
            }

            return null;
        }

        /// <summary>
        /// A missing key returns defaultValue, which is 0 unless one is passed.
        /// </summary>
        protected int GetInt(string key, int defaultValue = 0)
        {
            Game.BussinessData.DynamicValueInfo val;
            if (nodeParam.TryGetValue(key, out val))
            {
                return val.GetInt();
            }

            if (defaultValue != 0)
            {
                return defaultValue;
            }

            return 0;
        }

        protected bool GetBool(string key, bool defaultValue = false)
        {
            Game.BussinessData.DynamicValueInfo val;
            if (nodeParam.TryGetValue(key, out val))
            {
                return val.GetBool();
            }

            return defaultValue;
        }

        protected VInt3 GetVInt3(string key)
        {
            Game.BussinessData.DynamicValueInfo val;
            if (nodeParam.TryGetValue(key, out val))
            {
                return val.GetVInt3();
            }

            // A missing key yields a newly popped vector rather than null.
            return VInt3.Pop();
        }

        public virtual void SetRemove(bool flag, bool force = false)
        {
        }

        public virtual object GetConfig()
        {
            // Throws for any entity that does not override this, naming the game object in the
            // message.
            throw new Exception(string.Format("此Entity[{0}]暂未实现GetConfig方法，如有需要请实现", gameObject.name));
        }

        public override VInt3 GetPos()
        {
            return lastPos;
        }

        public override VInt3 GetForward()
        {
            return forward;
        }

        public override void SetForward(int x, int y, int z)
        {
            forward.Set(x, y, z);
        }

        public override void SetForwardNormalize(int x, int y, int z)
        {
            forward.Set(x, y, z);
            forward.Normalize();
        }

        /// <summary>
        /// Every role query below returns false except IsSkillTree, which returns true.
        /// </summary>
        public override bool IsHero()
        {
            return false;
        }

        public override bool IsSupport()
        {
            return false;
        }

        public override bool IsMage()
        {
            return false;
        }

        public override bool IsWarlock()
        {
            return false;
        }

        public override bool IsController()
        {
            return false;
        }

        public override bool IsWarrior()
        {
            return false;
        }

        public override bool IsSummon()
        {
            return false;
        }

        public override bool IsArcher()
        {
            return false;
        }

        public override bool IsSkillTree()
        {
            return true;
        }

        public override bool IsStrategyUnit()
        {
            return false;
        }

        public override bool IsRampartStrategyUnit()
        {
            return false;
        }

        public override bool IsHeroSummonMonster()
        {
            return false;
        }

        public override bool IsMonster()
        {
            return false;
        }

        public override bool IsRoleStrategy()
        {
            return false;
        }

        public override bool IsSummonUnit()
        {
            return false;
        }

        public override bool IsConfigSummonMonster()
        {
            return false;
        }

        /// <summary>
        /// Read from entityData on each call, unlike the identity fields cached in the constructor.
        /// </summary>
        public override BattleDefine.EntityGroup GetGroup()
        {
            return entityData.group;
        }

        public override BattleDefine.EntityType GetEntityType()
        {
            return entityType;
        }

        public override BattleDefine.EntitySubType GetEntitySubType()
        {
            return entitySubType;
        }

        public override int GetEntityId()
        {
            return entityId;
        }

        public override int GetBaseId()
        {
            return baseId;
        }

        public override int GetGroupIndex()
        {
            return groupIndex;
        }

        public override EntityData GetBaseEntityData()
        {
            return entityData;
        }
    }
}
