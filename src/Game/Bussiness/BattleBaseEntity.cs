/*
 * Base battle unit that keeps a fixed-point logical position, an interpolated render position,
 * facing, scale and a temporary lift animation. It also holds a state table, its skills, buffs,
 * passives, AIs and effects, and attributes stored multiplied by a per-entity random factor. On
 * each logic step UpdateLogic calls UpdateMoveLogic, which advances frameTargetPos from lastPos
 * toward targetPos and updates the grid. Render frames call UpdateMoveRender to interpolate
 * renderPos between lastPos and frameTargetPos using moveStep, and ResetMoveStep zeroes moveStep
 * and fires the pending move callback once a move has ended. Positions are integers in thousandths
 * of a render unit, scaled by 0.001 when written to transforms, and the proxy and controller
 * references are static fields shared by every entity. Teardown is split between DisableRemove,
 * which strips behaviour; __delete, which releases skills, effects, pooled vectors and game
 * objects; and OnCompleteClean, which drops entityData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Unity.Mathematics;
using Game.BussinessData;
using Game.Logic;
using DG.Tweening;

namespace Game.Bussiness {
    using static BattleDefine;

    public class BattleBaseEntity : IEntityAble {

        /// <summary>
        /// Builds the entity around an existing EntityData. OnLuaReload runs first so the shared
        /// static proxies and controllers exist before any other step uses them.
        /// </summary>
        public BattleBaseEntity(EntityData entityData) {
            OnLuaReload();

            this.entityData = entityData;

            // Clears all 100 state flags; stateFlags is indexed by (int)EntityState, so every
            // state value used must stay below 100.
            for (int i = 0; i < 100; ++i) {
                stateFlags[i] = false;
            }
            // The multiplier is kept inside the attribute dictionary under "encryptMultNum", so an
            // EntityData that already carries one keeps it and its stored values stay decodable;
            // otherwise a new one comes from BaseUtils.MathRandom(1, 1000). Every attribute is
            // stored as value * encryptMultNum and read back by integer division, e.g. hp 500 with
            // multiplier 37 is stored as 18500.
            long encryptMultNum;
            // 获取加密属性倍数
            if (!entityData.attr.TryGetValue("encryptMultNum", out encryptMultNum)) {
                encryptMultNum = BaseUtils.MathRandom(1, 1000);
                entityData.attr["encryptMultNum"] = encryptMultNum;
            }
            this.encryptMultNum = encryptMultNum;

            // Fixed tilt about the X axis by BattleDefine.offsetAngle; InitRotate puts it in front
            // of the yaw to form rotationQuat.
            renderQuat = Quaternion.AngleAxis(BattleDefine.offsetAngle, Vector3.right);

            // Identity values are copied into fields so GetEntityId, GetBaseId, GetGroupIndex,
            // GetEntityType and GetEntitySubType keep answering after OnCompleteClean sets
            // entityData to null.
            entityId = entityData.id;
            baseId = entityData.baseId;
            groupIndex = entityData.groupIndex;
            entityType = entityData.entityType;
            entitySubType = entityData.subType;
        }
        /// <summary>
        /// Each static reference is looked up through Facade only while it is still null, so the
        /// lookup happens once for all entities, and every instance shares the same references.
        /// </summary>
        protected void OnLuaReload() {
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battleChessProxy = battleChessProxy ?? Facade.GetProxy<BattleChessProxy>();
            battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battleResultProxy = battleResultProxy ?? Facade.GetProxy<BattleResultProxy>();


            battleMonsterSpecTypeCtrl = battleMonsterSpecTypeCtrl ?? Facade.GetCtrl<BattleMonsterSpecTypeCtrl>();
            battleMonsterGridCtrl = battleMonsterGridCtrl ?? Facade.GetCtrl<BattleMonsterGridCtrl>();
            battleEventCtrl = battleEventCtrl ?? Facade.GetCtrl<BattleEventCtrl>();
            battleProfilerCtrl = battleProfilerCtrl ?? Facade.GetCtrl<BattleProfilerCtrl>();
            battleAiCtrl = battleAiCtrl ?? Facade.GetCtrl<BattleAiCtrl>();
            battleEnterCtrl = battleEnterCtrl ?? Facade.GetCtrl<BattleEnterCtrl>();
            battleAttrChangeCtrl = battleAttrChangeCtrl ?? Facade.GetCtrl<BattleAttrChangeCtrl>();
            battleRogueCtrl = battleRogueCtrl ?? Facade.GetCtrl<BattleRogueCtrl>();
            battleFrameActionCtrl = battleFrameActionCtrl ?? Facade.GetCtrl<BattleFrameActionCtrl>();
            battleReportCtrl = battleReportCtrl ?? Facade.GetCtrl<BattleReportCtrl>();
            battleHeroEchoAttributeCtrl = battleHeroEchoAttributeCtrl ?? Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            battleGuildChallengeCtrl = battleGuildChallengeCtrl ?? Facade.GetCtrl<BattleGuildChallengeCtrl>();
            battleReduceHpCtrl = battleReduceHpCtrl ?? Facade.GetCtrl<BattleReduceHpCtrl>();
            battleLiveHeroDataCtrl = battleLiveHeroDataCtrl ?? Facade.GetCtrl<BattleLiveHeroDataCtrl>();
            battleTowerCtrl = battleTowerCtrl ?? Facade.GetCtrl<BattleTowerCtrl>();
        }
        /// <summary>
        /// Releases the entity's resources in a fixed order before handing off to the base class.
        /// With isUseVIntPool set, the six position and direction vectors go back to the VInt3 pool
        /// and the fields are nulled, so this entity no longer refers to vectors the pool may hand
        /// to another owner.
        /// </summary>
        protected override void __delete() {
            if (isUseVIntPool) {
                VInt3.Push(lastPos);
                VInt3.Push(targetPos);
                VInt3.Push(frameTargetPos);
                VInt3.Push(renderPos);
                VInt3.Push(forward);
                VInt3.Push(targetVIntDir);
                lastPos = null;
                targetPos = null;
                frameTargetPos = null;
                renderPos = null;
                forward = null;
                targetVIntDir = null;
            }


            // Each action skill is deleted before the list is cleared.
            foreach (var v in actionSkills.Items())
                v.DeleteMe();
            actionSkills.Clear();

            hitEntitys?.Clear();
            hitEntitys = null;

            // Effects still playing are moved into hitEffects so that DeleteObject, called below,
            // deletes them together with the hit effects; this step has to come before
            // DeleteObject.
            foreach (var v in effectPlays) {
                var effect = v.Value;
                hitEffects.Add(effect);
            }

            effectPlays.Clear();

            // The top view goes back to its pool, then the model objects go back to their bound
            // pools in DeleteObject.
            DelEntityTop();
            DeleteObject();

            summonChildEntitys?.Clear();
            summonChildEntitys = null;

            specBuffCount?.Clear();
            specBuffCount = null;

            subAtkEntityList?.Clear();
            subAtkEntityList = null;

            parentStrategys?.Clear();
            parentStrategys = null;

            rampartLength = 0;

            // The entity is marked invalid, and only monsters are then queued on
            // battleEntityProxy's invalid-entity list.
            isValid = false;

            if (IsMonster()) {
                battleEntityProxy.AddToInvalidEntityList(this);
            }


            // base.__delete runs last, after this class has released everything it owns.
            base.__delete();
        }
        /// <summary>
        /// Drops the entity's data together with the remaining source buffs and fly-spine groups.
        /// Once entityData is null, methods that read it (GetAttr, IsHero and most others) can no
        /// longer be used, while the cached identity getters still work.
        /// </summary>
        public override void OnCompleteClean() {
            entityData?.Clear();
            entityData = null;

            sourceBuffList?.Clear();

            dicFlySpineIdAryEntity?.Clear();
        }
        /// <summary>
        /// Deletes the hit effects, then cancels and deletes the tpose with its animation speed
        /// reset to 1. Unless IsRemoveInCS returns true, it returns tposeRoot to the "empty_object"
        /// pool and gameObject to the pool named by boundPoolKey.
        /// </summary>
        protected void DeleteObject() {
            foreach (EffectBase effect in hitEffects) {
                effect.DeleteMe();
            }
            hitEffects.Clear();

            if (tpose != null) {
                SetAnimSpeed(1);
                TposeManager.Instance.CancelTpose(tpose);
                tpose.DeleteMe();
                tpose = null;
            }

            if (!IsRemoveInCS()) {
                if (tposeRoot != null) {
                    BattleUtils.PushBound("empty_object", tposeRoot);
                    tposeRoot = null;
                }

                if (gameObject != null) {
                    if (Game.Logic.DebugUtils.IS_DEBUG) {
                        AssertExUtils.IsNotNull(boundPoolKey, "boundPoolKey不能为null[{0}]", gameObject.name);
                    }
                    BattleUtils.PushBound(boundPoolKey, gameObject);
                    gameObject = null;
                }

                // Entities that changed scale reset tposeTransform and nodeTrans to unit scale, so
                // a pooled model is not handed out still scaled.
                if (changeScale) {
                    CustomUnityUtils.SetLocalScaleSingle(tposeTransform, 1);
                    if (nodeTrans != null) {
                        CustomUnityUtils.SetLocalScaleSingle(nodeTrans, 1);
                    }
                }

            }

            // gameObject is nulled in every case, including when IsRemoveInCS skipped pooling it.
            gameObject = null;

        }
        /// <summary>
        /// Subclasses return true to make DeleteObject skip returning tposeRoot and gameObject to
        /// their pools and skip the scale reset.
        /// </summary>
        protected virtual bool IsRemoveInCS() {
            return false;
        }
        public virtual void Create() {

        }
        #region 属性条



        /// <summary>
        /// Returns the top view to FastViewPool under its own poolKey; every top-view helper in
        /// this region does nothing when no top view exists.
        /// </summary>
        public virtual void DelEntityTop() {
            if (entityTop == null) {
                return;
            }
            FastViewPool.Instance.Push(entityTop.poolKey, entityTop);
            entityTop = null;
        }

        public void HideEntityTop() {
            if (entityTop == null) {
                return;
            }
            entityTop.Hide();
        }

        public void ShowEntityTop() {
            if (entityTop == null) {
                return;
            }
            entityTop.Show();
        }

        public void RefreshEntityTopPos() {
            if (entityTop == null) {
                return;
            }
            entityTop.RefreshPos();
        }
        public void RefreshEntityTopHp() {
            if (entityTop == null)
                return;
            entityTop.InitHp();
            entityTop.RefreshHp();
        }
        #endregion
        /// <summary>
        /// Strips behaviour while keeping the entity in the battle. It interrupts casting, disables
        /// the action skills (they stay in actionSkills), deletes passive skills, and removes AIs,
        /// buffs and passives. Once isDisableRemove is set, repeated calls do nothing unless force
        /// is true, and CanSelect returns false from then on.
        /// </summary>
        public void DisableRemove(bool force) {
            if (isDisableRemove && !force) {
                return;
            }

            BreakAllSkill();

            foreach (GeometryEntitySkill v in actionSkills.Items()) {
                v.SetDisable(true);
            }

            foreach (var v in pasvSkills.Items()) {
                v.Value.DeleteMe();
            }
            pasvSkills.Clear();

            if (aiDict.Count > 0) {
                // AIs are removed through a snapshot array, so changes to aiDict during
                // AIManager.Remove do not break the enumeration.
                foreach (AIBase ai in aiDict.Values.ToArray()) {
                    AIManager.Instance.Remove(ai);
                }

                aiDict.Clear();
            }

            // Each buff loses its effect reference and is flagged removed before the proxy drops
            // it by instance id; buffList itself is cleared in one step afterwards.
            foreach (FifoMap<int, BuffBase>.Node v in buffList.Items()) {
                v.Value.effect = null;
                v.Value.SetRemove(true);
                battleEntityProxy.RemoveBuffById(v.Value.id);
            }
            buffList.Clear();


            if (dicPassive.Count > 0) {
                // Passives are copied to a list first so the dictionary is not being enumerated
                // while RemoveEntityPassive and the proxy act on them.
                var delPassiveLst = new List<Passive>();
                foreach (var v in dicPassive.Items()) {
                    delPassiveLst.Add(v.Value);
                }
                foreach (var obj in delPassiveLst) {
                    obj.SetRemove(true);
                    obj.RemoveEntityPassive();
                    battleEntityProxy.RemovePassiveById(obj.id);
                }
                delPassiveLst.Clear();
                dicPassive.Clear();
            }

            isDisableRemove = true;
        }

        /// <summary>
        /// 初始化影子
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="pz"></param>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        /// <param name="scaleZ"></param>
        protected void BaseInitShadow(float px, float py, float pz, float scaleX, float scaleY, float scaleZ) {
            // Creates three shadow transforms on a layer translated for this entity's groupIndex.
            // scaleX is divided by 1.4 before it is passed on, so a scaleX of 1.4 gives a shadow X
            // scale of 1.
            shadowTrans = new Transform[3];
            var layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2, entityData.groupIndex);
            LogicUtils.BaseInitShadow(transform, CSModelShaderManager.Instance.shadowMat, layer, scaleX / 1.4f, scaleY, scaleZ, px, py, pz, out var shadowTrans1, out var shadowTrans2, out var shadowTrans3);
            shadowTrans[0] = shadowTrans1;
            shadowTrans[1] = shadowTrans2;
            shadowTrans[2] = shadowTrans3;
        }
        protected virtual float CalcOffsetY() {
            return 0;
        }
        public virtual int GetTposeOffsetY() {
            return 0;
        }

        #region Pos相关
        /// <summary>
        /// A null component keeps the current tposeOffsetPos value, so SetTposeOffsetPos(null, y,
        /// null) changes only y. The offset is applied to tposeTransform, nodeTrans and
        /// forwardTrans. It is also stored through SetTposeTransformPos as the baseline that the
        /// lift animation returns to.
        /// </summary>
        public virtual void SetTposeOffsetPos(float? _x, float? _y, float? _z) {
            float x = _x ?? tposeOffsetPos.x;
            float y = _y ?? tposeOffsetPos.y;
            float z = _z ?? tposeOffsetPos.z;
            tposeOffsetPos.Set(x, y, z);
            if (tposeTransform != null) {
                CustomUnityUtils.SetLocalPosition(tposeTransform, x, y, z);
                SetTposeTransformPos(x, y, z);
            }
            if (nodeTrans != null) {
                CustomUnityUtils.SetLocalPosition(nodeTrans, x, y, z);
            }
            if (forwardTrans != null) {
                CustomUnityUtils.SetLocalPosition(forwardTrans, x, y, z);
            }
        }
        /// <summary>
        /// Only a complete triple sets a temporary offset; any null component clears it.
        /// UpdateTransform, empty in this class, is then called so subclasses can apply the offset.
        /// </summary>
        protected void SetTempTposeOffsetPos(int? x, int? y, int? z) {
            if (x == null || y == null || z == null) {
                tempTposeOffsetPos = null;
            }
            else {
                tempTposeOffsetPos = new VInt3(x.Value, y.Value, z.Value);
            }
            UpdateTransform();
        }
        /// <summary>
        /// Places the entity at fixed-point (x, y, z), and y becomes posY, which MoveToXZ,
        /// MoveToLockY and SetEntityPos reuse. renderPos is zeroed, then UpdateMoveRender runs with
        /// immediate=true. That forces the lerp factor to 1 and copies frameTargetPos into
        /// renderPos and the transform, provided canMove is set and move_speed exists.
        /// GetTposeOffsetY is in thousandths, so 500 becomes a 0.5 local offset.
        /// </summary>
        public void InitPos(int x, int y, int z) {
            posY = y;
            lastPos.Set(x, y, z);
            frameTargetPos.Set(x, y, z);
            renderPos.Set(0, 0, 0);

            SetTposeOffsetPos(null, GetTposeOffsetY() * 0.001f, tposeOffsetZ);
            gridIndex = 0;
            UpdateMoveRender(0f, 1f, 0, true);
            // Quad models are tilted about X by GetOffsetAngle. With manualControlAnim the Y and Z
            // Euler angles are then zeroed, which keeps only the tilt.
            if (CheckQuadModel()) {
                if (tposeTransform != null) {
                    Quaternion quat = Quaternion.AngleAxis(GetOffsetAngle(), Vector3.right);
                    CustomUnityUtils.SetRotation(tposeTransform, quat.x, quat.y, quat.z, quat.w);
                    if (manualControlAnim) {
                        Vector3 tempRotateEuler = tposeTransform.localEulerAngles;
                        CustomUnityUtils.SetLocalEulerAngles(tposeTransform, tempRotateEuler.x, 0, 0);
                    }
                }
            }
            // Skill trees resolve their grid here, because EnterNewGrid only records curGrid for
            // them and returns.
            if (IsSkillTree()) {
                InitGrid();
            }
        }
        /// <summary>
        /// Converts lastPos to a grid index through battleLevelProxy and enters that grid
        /// unconditionally, even when curGrid already matches.
        /// </summary>
        public virtual void InitGrid() {
            int grid = battleLevelProxy.PosToGrid(lastPos.x, lastPos.z);
            EnterNewGrid(grid);
        }
        /// <summary>
        /// Faces the entity along the XZ direction from beginPos to firstPos. targetDir is the same
        /// object as targetVIntDir, so this overwrites the field. A zero direction returns without
        /// any change.
        /// </summary>
        public void InitRotate(VInt3 beginPos, VInt3 firstPos) {
            var targetDir = targetVIntDir;
            targetDir.x = firstPos.x - beginPos.x;
            targetDir.y = 0;
            targetDir.z = firstPos.z - beginPos.z;
            if (targetDir.x == 0 && targetDir.y == 0 && targetDir.z == 0) return;
            // AngleInt gives the unsigned angle to VInt3.forward. A positive forward.x*dir.z -
            // dir.x*forward.z marks the other side of forward, and there the angle becomes 2π
            // minus it, so the result covers the full circle.
            VFactor angle = VInt3.AngleInt(VInt3.forward, targetDir);
            if ((VInt3.forward.x * targetDir.z - targetDir.x * VInt3.forward.z) > 0) {
                angle = VFactor.twoPi - angle;
            }
            forward = VInt3.RotateYVFactor(VInt3.forward, angle, forward);
            forward.Normalize();
            angle *= VFactor.rad2Deg;

            // After rad2Deg, roundInt holds thousandths of a degree, so dividing by 1000 gives
            // whole degrees. Values above 180 are shifted down by 360, e.g. 270000 → 270 →
            // forwardAngle -90. forwardQuat holds only the yaw, while rotationQuat puts
            // renderQuat's tilt in front of it.
            int angleFac = IntMath.Divide(angle.roundInt, 1000);
            lastRotate = angleFac;
            forwardAngle = angleFac;
            if (forwardAngle > 180) forwardAngle -= 360;


            var rotateQuat = Quaternion.AngleAxis(forwardAngle, Vector3.up);

            rotationQuat = renderQuat * rotateQuat;
            forwardQuat = rotateQuat;

            SetRotate();
            UpdateForwardTrans();
        }
        /// <summary>
        /// Classifies the XZ direction from lastPos to toPos through BattleUtils.GetDirByAngle,
        /// using the same full-circle angle as InitRotate. targetVIntDir is used as scratch, and
        /// the same XZ position yields Dir.none.
        /// </summary>
        protected Dir GetToPosDir(VInt3 toPos) {
            if (toPos.x == lastPos.x && toPos.z == lastPos.z) {
                return Dir.none;
            }

            targetVIntDir.x = toPos.x - lastPos.x;
            targetVIntDir.y = 0;
            targetVIntDir.z = toPos.z - lastPos.z;
            if (targetVIntDir.x == 0 && targetVIntDir.y == 0 && targetVIntDir.z == 0) {
                return Dir.none;
            }

            VFactor angle = VInt3.AngleInt(VInt3.forward, targetVIntDir);
            if ((VInt3.forward.x * targetVIntDir.z - targetVIntDir.x * VInt3.forward.z) > 0) {
                angle = VFactor.twoPi - angle;
            }
            angle *= VFactor.rad2Deg;

            int targetAngle = IntMath.Divide(angle.roundInt, 1000);
            return BattleUtils.GetDirByAngle(targetAngle);
        }

        /// <summary>
        /// Based on forwardAngle, which the rotation methods keep within -179..180.
        /// </summary>
        public BattleDefine.Dir GetDir() {
            return BattleUtils.GetDirByAngle(forwardAngle);
        }

        /// <summary>
        /// 逻辑帧的更新
        /// </summary>
        public virtual void UpdateMoveLogic(int delta) {

            // 处理升高效果
            if (changeHeightTime != null) {
                // Lift countdown: while changeHeightTime is positive, only the countdown moves.
                // When it reaches zero, the queued buffs are created once and the trigger event is
                // raised, then the list is nulled so this cannot repeat. changeHeightFallTime, set
                // to 1000 by ChangeHeight, then counts down, and only when it also reaches zero
                // are both timers cleared and levitate lifted. On each of those frames the lift
                // data is dropped and the model is put back at tposeTransformPos with unit scale.
                changeHeightTime -= delta;
                if (changeHeightTime <= 0) {
                    if (changeHeightBuffIds != null) {
                        foreach (int id in changeHeightBuffIds) {
                            BuffBase.Create(id, this, changeHeightBuffParam, false);
                        }
                        battleEventCtrl.OnMonsterTriggerMode(entityData.id, changeHeightBuffIds, MonsterTriggerMode.changeHeightDown);
                        changeHeightBuffIds = null;
                    }
                    changeHeightFallTime -= delta;
                    if (changeHeightFallTime <= 0) {
                        changeHeightTime = null;
                        changeHeightFallTime = null;
                        ClearState(EntityState.levitate);
                    }
                    isChangeHeight = false;
                    changeHeightData = null;

                    CustomUnityUtils.SetLocalPosition(tposeTransform, tposeTransformPos.x, tposeTransformPos.y, tposeTransformPos.z);
                    CustomUnityUtils.SetLocalPosition(nodeTrans, tposeTransformPos.x, tposeTransformPos.y, tposeTransformPos.z);
                    CustomUnityUtils.SetLocalScaleSingle(transform, 1);
                }
            }

            // Movement needs a pending move (isMove), isMovable and isHoleMove together. canMove
            // records the result of CanMove for UpdateMoveRender, which skips interpolation while
            // it is false.
            if (!isMove || !isMovable || !isHoleMove) {
                return;
            }
            //移动不了，跳过
            if (!CanMove()) {
                canMove = false;
                return;
            }
            canMove = true;

            // A buff-forced run animation plays until changeAnimTime drops below zero, then "move"
            // resumes. Without one, "move" is replayed when another animation is playing or
            // isChangeForward is set.
            if (entityData.changeAnimRun != null) {
                entityData.changeAnimTime -= delta;
                if (entityData.changeAnimTime < 0) {
                    entityData.changeAnimRun = null;
                    entityData.changeAnimTime = 0;
                    PlayAnim("move");
                }
                else if (playAnimName != entityData.changeAnimRun) {
                    PlayAnim(entityData.changeAnimRun);
                }
            }
            else if (playAnimName != "move" || isChangeForward) {
                PlayAnim("move");
            }

            // Per-step move: distance is moveSpeed * 66 / 1000, so move_speed 1500 gives 99
            // thousandths per step, and negative speeds are clamped to 0. While the remaining
            // vector passes FasterMagnitude(distance), frameTargetPos becomes lastPos plus that
            // vector scaled to distance. Otherwise the step snaps to targetPos, isMove ends, and
            // noticeMoveComplete lets ResetMoveStep fire the callback.
            VInt3 newTargetPos = targetPos - lastPos;
            int moveSpeed = (int)GetTotalAttr(Attr.move_speed);
            if (moveSpeed < 0) {
                moveSpeed = 0;
            }
            // The trace string is built only when BattleDefine.isMemoryCollector is set, and ends
            // up in dumpStr.
            StringBuilder sb = null;
            if (BattleDefine.isMemoryCollector) {
                sb = new StringBuilder();
                sb.AppendFormat("frameTargetPos({0},{1},{2}),", frameTargetPos.x, frameTargetPos.y, frameTargetPos.z);
                sb.AppendFormat("VInt3.SafeSub('{0},{1},{2}','{3},{4},{5}')=('{6},{7},{8}'),",
                    targetPos.x, targetPos.y, targetPos.z,
                    lastPos.x, lastPos.y, lastPos.z,
                    newTargetPos.x, newTargetPos.y, newTargetPos.z);
            }

            int distance = IntMath.Divide(moveSpeed * 66, 1000);
            if (newTargetPos.FasterMagnitude(distance)) {
                VInt3.Add(lastPos, newTargetPos.NormalizeTo(distance), frameTargetPos);
                if (BattleDefine.isMemoryCollector) {
                    sb.AppendFormat("VInt3.Add('{0},{1},{2}','{3}')=('{4},{5},{6}'))",
                        lastPos.x, lastPos.y, lastPos.z,
                        distance, frameTargetPos.x, frameTargetPos.y, frameTargetPos.z);
                }

                // UpdateGrid and UpdateRange read lastPos, so grid membership reflects the
                // position at the start of this step, not frameTargetPos.
                UpdateGrid();
                UpdateRange();
            }
            else {
                isMove = false;
                SetFrameTargetPos(targetPos.x, targetPos.y, targetPos.z);

                noticeMoveComplete = true;

                // 结束移动时强制进入下一个格子
                UpdateGrid();
                UpdateRange();
            }

            if (BattleDefine.isMemoryCollector) {
                dumpStr = sb.ToString();
            }


            // OnMoveDis receives the per-step distance, also on the final snapping step where the
            // actual move can be shorter.
            battleEventCtrl.OnMoveDis(entityData.id, distance);
        }

        /// <summary>
        /// Counts atkIntervalTime down by delta and floors it at 0; values already at or below zero
        /// are left untouched.
        /// </summary>
        protected void UpdateAtkIntervalTime(int delta) {
            if (atkIntervalTime <= 0) return;
            atkIntervalTime -= delta;
            if (atkIntervalTime < 0) {
                atkIntervalTime = 0;
            }
        }

        /// <summary>
        /// Enters a new grid only when the grid under lastPos differs from curGrid.
        /// </summary>
        public virtual void UpdateGrid() {
            int newGrid = battleLevelProxy.PosToGrid(lastPos.x, lastPos.z);
            if (newGrid != curGrid) {
                EnterNewGrid(newGrid);
            }
        }
        // 更新自己周围格子里的信息
        public void UpdateRange() {
            // Skill trees are excluded. For other entities the range exit and enter events fire as
            // a pair whenever lastPos and frameTargetPos differ, which is the case during each
            // moving step.
            if (IsSkillTree()) return;

            if (lastPos != frameTargetPos) {
                battleEventCtrl.OnUnitExitRange(entityData.id, entityData.groupIndex);
                battleEventCtrl.OnUnitEnterRange(entityData.id, entityData.groupIndex);
            }
        }

        public void SetGridIndex(int index) {
            gridIndex = index;
        }
        /// <summary>
        /// curGrid is updated before any early return, so skill trees still track their grid. The
        /// optional step parameter is not used here.
        /// </summary>
        public virtual void EnterNewGrid(int newGrid, int step = 0) {
            int oldGrid = curGrid;
            curGrid = newGrid;

            if (IsSkillTree()) return;

            bool cooperate = battleProxy.IsCooperate();
            bool isMonster = IsMonster();
            // Monsters look up rampartLength for any nonzero grid. Until isAddAtkRampart is set,
            // they call AddAtkRampartSkill once their grid index reaches
            // checkAddAtkRampartGrids[0] (82), or [1] (185) in cooperate battles. This method
            // never sets isAddAtkRampart, so the check repeats on each later grid until something
            // else sets it.
            if (isMonster) {
                if (curGrid != 0) {
                    rampartLength = battleProxy.GetRampartLength(curGrid);
                }

                if (!isAddAtkRampart) {
                    bool rule;
                    if (cooperate) {
                        rule = newGrid >= checkAddAtkRampartGrids[1];
                    }
                    else {
                        rule = newGrid >= checkAddAtkRampartGrids[0];
                    }

                    if (rule) {
                        AddAtkRampartSkill();
                    }
                }
            }
            // In cooperate battles a monster on a highland grid of kind 1 or 2 gets buff 210000.
            // This runs on every call, including calls where the grid did not change.
            if (cooperate && isMonster) {
                if (battleLevelProxy.IsHighlandGrid(newGrid, 1) || battleLevelProxy.IsHighlandGrid(newGrid, 2)) {
                    BuffBase.Create(210000, this, null, false);
                }
            }

            // With an active route (the move_lineing state), a real grid change recomputes
            // gridIndex along the route and sets remainGridIndex to the route length minus it.
            // Monsters are also moved between battleMonsterGridCtrl grids using the old index. The
            // exit and enter grid events fire only on a real change.
            var lines = GetStateParam<RouteElement>(EntityState.move_lineing);
            if (oldGrid != curGrid) {
                if (lines != null) {
                    int oldGridIndex = gridIndex;
                    gridIndex = battleLevelProxy.GetGridIndex(lines, newGrid, oldGrid);
                    remainGridIndex = battleLevelProxy.GetLineGridCount(lines) - gridIndex;
                    if (entityData.entityType == EntityType.monster) {
                        battleMonsterGridCtrl.ExitGrid(this, oldGridIndex, entityData.groupIndex, oldGrid);
                        battleMonsterGridCtrl.EnterGrid(this, newGrid, entityData.groupIndex);
                        battleReportCtrl.UpdateRemainGridIndex(gridIndex, remainGridIndex);
                    }
                }

                battleEventCtrl.OnUnitExitGrid(entityData.id, entityData.baseId, oldGrid, curGrid);
                battleEventCtrl.OnUnitEnterGrid(entityData.id, entityData.baseId, curGrid, entityData.groupIndex);
            }

            // Entities in the be_move state stop here and keep their previous nextGrid and
            // lastGrid.
            if (IsState(EntityState.be_move)) {
                return;
            }

            //如果存在lines
            if (lines != null && !IsState(EntityState.jump)) {
                // Route neighbours: nextGrid falls back to curGrid when there is no later route
                // grid (lookup ≤ 0), and lastGrid keeps its old value when the earlier lookup
                // returns 0. Jumping entities skip this step.
                battleLevelProxy.GetGridColRow(curGrid);
                int nextG = battleLevelProxy.GetLineGridByIndex(lines, gridIndex + 1);
                nextGrid = nextG > 0 ? nextG : curGrid;

                int tempLastGrid = lastGrid;
                lastGrid = battleLevelProxy.GetLineGridByIndex(lines, gridIndex - 1);
                if (lastGrid == 0) {
                    lastGrid = tempLastGrid;
                }
            }
        }

        /// <summary>
        /// Empty hook reached from EnterNewGrid for monsters past the threshold grid.
        /// </summary>
        public virtual void AddAtkRampartSkill() {
        }

        /// <summary>
        /// Scale and lift animation always advance, even when the entity cannot move. Position
        /// interpolation needs canMove and a move_speed attribute.
        /// </summary>
        public virtual void UpdateMoveRender(float delta, float frameLerp, int intDelta = 0, bool immediate = false) {
            UpdateScale(delta);
            UpdateTposeHeight(delta, frameLerp, intDelta);

            if (!canMove) {
                return;
            }

            if (entityData.attr == null || !ExistAttr(Attr.move_speed)) return;

            // moveStep accumulates integer time since ResetMoveStep last zeroed it and is measured
            // against 66. For example, moveStep 33 gives lerp 0.5 and places renderPos halfway
            // from lastPos to frameTargetPos. A frameLerp of 1 or more forces the endpoint, and so
            // does immediate.
            moveStep += intDelta;
            float lerp = (frameLerp >= 1f ? 1f : (moveStep * 1f) / 66f);
            if (renderPos != frameTargetPos || immediate) {
                if (immediate) {
                    lerp = 1;
                }
                VInt3.Lerp(lastPos, frameTargetPos, lerp, renderPos);
                CustomUnityUtils.SetLocalPosition(transform, renderPos.x * 0.001f, renderPos.y * 0.001f, renderPos.z * 0.001f);

                RefreshEntityTopPos();
            }

            // 旋转
            float angle = targetRotate;

            // Smooth turning: targetRotate holds the degrees still to turn. Zero means there is
            // nothing to do and drops any temporary speed.
            if (targetRotate == 0) {
                if (tempRotateSpeed != null) {
                    tempRotateSpeed = null;
                }
                return;
            }

            // tempRotateSpeed, set by RotateToPos, overrides entityData.rotateSpeed, and with
            // neither there is no turning. The step is speed times delta: a remaining -30 with
            // speed 200 and delta 0.05 turns -10 and leaves -20. A step at least as large as the
            // remaining magnitude finishes the turn exactly.
            float? rotateSpeed = tempRotateSpeed ?? entityData.rotateSpeed;
            if (rotateSpeed == null) {
                return;
            }

            rotateSpeed *= delta;
            if (rotateSpeed >= Mathf.Abs(angle)) {
                rotateSpeed = targetRotate;
                targetRotate = 0;
            }
            else {
                if (angle < 0) {
                    rotateSpeed *= -1;
                }
                targetRotate = angle - (float)rotateSpeed;
            }

            // The step becomes a yaw quaternion multiplied onto both rotationQuat and forwardQuat,
            // and lastRotate accumulates the applied degrees.
            lastRotate += (float)rotateSpeed;
            var timeRotateQuat = BattleConst.AngleAxisToQuat((float)rotateSpeed, BattleConst.constUp);

            rotationQuat = BattleConst.MulToQuat(rotationQuat, timeRotateQuat);
            forwardQuat = BattleConst.MulToQuat(forwardQuat, timeRotateQuat);

            SetRotate();
            UpdateForwardTrans();
        }

        public void SetFrameTargetPos(int x, int y, int z) {
            frameTargetPos.Set(x, y, z);
        }

        /// <summary>
        /// Applies forwardQuat to forwardTrans, then lets subclasses react through
        /// UpdateTposeForward. Nothing happens without forwardTrans.
        /// </summary>
        protected void UpdateForwardTrans() {
            if (forwardTrans == null) {
                return;
            }

            CustomUnityUtils.SetRotation(forwardTrans, forwardQuat.x, forwardQuat.y, forwardQuat.z, forwardQuat.w);
            UpdateTposeForward();
        }

        protected virtual void UpdateTposeForward() {

        }
        /// <summary>
        /// Unity's bool conversion also treats a destroyed Transform as false. Such a reference is
        /// dropped and Vector3.zero is returned.
        /// </summary>
        public override Vector3 GetForwardEulerAngles() {
            if (!forwardTrans) {
                forwardTrans = null;
                return Vector3.zero;
            }
            return forwardTrans.localEulerAngles;
        }

        /// <summary>
        /// Scale values are thousandths, with 1000 meaning 1.0. The step is scaleSpeed * delta,
        /// clamped so curScale never passes targetScale: current 1000, target 1500, speed 2000 and
        /// delta 0.1 give 1200. The step is truncated to int, and scaleSpeed resets to 0 once the
        /// target is reached.
        /// </summary>
        protected void UpdateScale(float delta) {
            if (curScale == targetScale) {
                scaleSpeed = 0;
                return;
            }

            float deltaScale = scaleSpeed * delta;
            if (targetScale > curScale) {
                if (curScale + deltaScale > targetScale) {
                    deltaScale = targetScale - curScale;
                }
            }
            else if (targetScale < curScale) {
                deltaScale = -deltaScale;

                if (curScale + deltaScale < targetScale) {
                    deltaScale = targetScale - curScale;

                }
            }

            curScale += (int)deltaScale;

            float scaleVal = curScale * 0.001f;
            if (tposeTransform != null) {
                CustomUnityUtils.SetLocalScale(tposeTransform, scaleVal, scaleVal, scaleVal);

                // 给NodeTrans也设置
                if (nodeTrans != null) {
                    CustomUnityUtils.SetLocalScaleSingle(nodeTrans, scaleVal);
                }
            }
        }

        /// <summary>
        /// Adds value to targetScale. With only time given, the speed is |value| * 1000 / time,
        /// e.g. 500 over 250 gives 2000. A speed of 10000 or more applies the new scale at once.
        /// Otherwise scaleSpeed is only ever raised. With speed and time both null, the lifted null
        /// comparisons are false, so only targetScale changes.
        /// </summary>
        public void ChangeScale(int value, int? speed = null, int? time = null) {
            if (speed == null && time != null) {
                speed = (math.abs(value) * 1000).Divide(time.Value);
            }

            if (speed >= 10000) {
                targetScale += value;

                float scaleVal = targetScale * 0.001f;
                CustomUnityUtils.SetLocalScaleSingle(tposeTransform, scaleVal);

                // 给NodeTrans也设置
                if (nodeTrans != null) {
                    CustomUnityUtils.SetLocalScaleSingle(nodeTrans, scaleVal);
                }

                curScale = targetScale;
                return;
            }

            targetScale += value;

            if (scaleSpeed < speed) {
                scaleSpeed = speed.Value;
            }
        }

        /// <summary>
        /// Sets an absolute target. A time-derived speed uses the distance from the current scale,
        /// so 1000 to 1500 over 250 gives 2000. Callers must pass speed or time, since with both
        /// null speed.Value throws. Unlike ChangeScale, scaleSpeed is replaced outright.
        /// </summary>
        public void SetScale(int value, int? speed, int? time = null) {
            if (speed == null && time != null) {
                speed = (math.abs(value - curScale) * 1000).Divide(time.Value);
            }

            targetScale = value;

            if (speed >= 10000) {
                float scaleVal = targetScale * 0.001f;
                CustomUnityUtils.SetLocalScale(tposeTransform, scaleVal, scaleVal, scaleVal);

                // 给NodeTrans也设置
                if (nodeTrans != null) {
                    CustomUnityUtils.SetLocalScaleSingle(nodeTrans, scaleVal);
                }
                curScale = targetScale;
                return;
            }
            scaleSpeed = speed.Value;
        }


        /// <summary>
        /// Teleports on the XZ plane at height posY. lastPos, frameTargetPos and renderPos all get
        /// the same value, so no interpolation follows. Heroes do not refresh their top view here.
        /// </summary>
        public void SetEntityPos(int x, int z) {
            lastPos.Set(x, posY, z);
            frameTargetPos.Set(x, posY, z);
            renderPos.Set(x, posY, z);
            transform.localPosition = renderPos.vec3;

            if (IsHero() == false)
                RefreshEntityTopPos();
        }
        public Vector3 GetRenderPos() {
            return renderPos.vec3;
        }
        public VInt3 GetRenderPosVint3() {
            return renderPos;
        }
        /// <summary>
        /// Adds the chest's local offset, read once and cached in rendererChestVec, to renderPos
        /// converted to units. The result is built in the shared rendererVec field. Without
        /// chestTrans it returns the plain render position.
        /// </summary>
        public Vector3 GetRenderChestPos() {
            if (chestTrans == null) {
                return GetRenderPos();
            }

            if (rendererChestVec == null) {
                rendererChestVec = chestTrans.localPosition;
            }

            Vector3 vec = rendererChestVec.Value;
            rendererVec.x = renderPos.x * 0.001f + vec.x;
            rendererVec.y = renderPos.y * 0.001f + vec.y;
            rendererVec.z = renderPos.z * 0.001f + vec.z;
            return rendererVec;
        }
        protected void SetTposeTransformPos(float x, float y, float z) {
            tposeTransformPos.Set(x, y, z);
        }
        protected Vector3 GetTposeTransformPos() {
            return tposeTransformPos;
        }
        /// <summary>
        /// Lift animation in two phases: upTime is consumed first, and downTime only once upTime is
        /// 0, each clamped at 0. The rise follows y1 = 1 - 4(t - 0.5)^2 and the fall y2 = 4t^2,
        /// with t going from 0 to 0.5. Half of upAllTime left gives t 0.25 and y1 0.75, so an
        /// upHeight of 1000 contributes 750.
        /// </summary>
        protected void UpdateTposeHeight(float delta, float frameLerp, float intDelta) {
            if (changeHeightData == null) {
                return;
            }

            if (!isChangeHeight) {
                return;
            }

            // 被击飞时不需更新，避免受传送时间影响抬升时间
            if (IsState(EntityState.diaup)) {
                return;
            }

            var data = changeHeightData;

            float height = 0;
            bool timePart1 = false;
            bool timePart2 = false;
            if (!timePart1 && data.upTime > 0) {
                data.upTime -= intDelta;
                data.upTime = math.max(data.upTime, 0);
                timePart1 = true;
            }
            if (!timePart1 && !timePart2 && data.downTime > 0) {
                data.downTime -= intDelta;
                data.downTime = math.max(data.downTime, 0);
                timePart2 = true;
            }
            float curTime = (1 - data.upTime * 1f / data.upAllTime) / 2;
            var y1 = -4 * (curTime - 0.5f) * (curTime - 0.5f) + 1;
            float upHeight = y1 * data.upHeight;

            curTime = (1 - data.downTime * 1f / data.downAllTime) / 2;
            var y2 = 4 * (curTime) * (curTime);
            float downHeight = y2 * data.downHeight;
            // height is the rise minus the fall plus extraHeight, which carries height banked by
            // earlier lifts. The last rise and fall values are kept so ChangeHeight can rebase on
            // them.
            height = upHeight - downHeight + data.extraHeight;
            data.lastUpHeight = upHeight;
            data.lastDownHeight = downHeight;
            // When neither phase had time left on entry, the model goes back to tposeTransformPos
            // with unit scale. Otherwise the lift, in thousandths, moves tposeTransform and
            // nodeTrans along local Z and stretches transform on X and Z by 1 + 3h/(h + 15); h = 1
            // gives 1.1875.
            if (!timePart1 && !timePart2) {
                if (tposeTransform != null) {
                    CustomUnityUtils.SetLocalPosition(tposeTransform, tposeTransformPos.x, tposeTransformPos.y, tposeTransformPos.z);
                }

                if (nodeTrans != null) {
                    CustomUnityUtils.SetLocalPosition(nodeTrans, tposeTransformPos.x, tposeTransformPos.y, tposeTransformPos.z);
                }

                if (transform != null) {
                    CustomUnityUtils.SetLocalScaleSingle(transform, 1f);
                }
            }
            else {
                float offset_y = height * 0.001f;
                float scaleParam = offset_y * 3 / (offset_y + 15) + 1;
                if (tposeTransform != null) {
                    CustomUnityUtils.SetLocalPositionZ(tposeTransform, tposeTransformPos.z + offset_y);
                }
                if (nodeTrans != null) {
                    CustomUnityUtils.SetLocalPositionZ(nodeTrans, tposeTransformPos.z + offset_y);
                }

                if (transform != null) {
                    CustomUnityUtils.SetLocalScale(transform, scaleParam, 1, scaleParam);
                }
            }
        }
        /// <summary>
        /// Starts or extends a lift by value. A repeated lift is reduced through
        /// BattleHelper.CalPctValue by an entry of the first array at key 114 of
        /// DT.BattleData.data_chess_const. num counts the lifts so far: it picks entry num - 1, or
        /// the last entry once num reaches the list length.
        /// </summary>
        public void ChangeHeight(int value, List<int> buffIds, Dictionary<string, System.Object> param) {
            if (changeHeightData != null) {//出现多次则衰减
                var maxPct = DT.BattleData.data_chess_const[114].GetArrayArrayInt()[0];
                int num = changeHeightData.num;
                if (num < maxPct.Count) {
                    value = BattleHelper.CalPctValue(value, maxPct[num - 1]);
                }
                else {
                    value = BattleHelper.CalPctValue(value, maxPct[maxPct.Count - 1]);
                }
            }
            // 重置上升下降
            int v = 500;
            // allTime comes from CalPerMilValue(value, 500) and is split equally between rise and
            // fall, so allTime 500 gives a halfTime of 250.
            int allTime = BattleHelper.CalPerMilValue(value, v);
            int halfTime = IntMath.Divide(allTime, 2);
            // A running lift is rebased. The height already reached moves into extraHeight, and
            // the remaining rise and fall heights shrink by what was covered. The remaining times
            // become the new totals, so both curves restart from the current pose, and the new
            // value and halfTime are added on top.
            if (changeHeightData != null) {
                changeHeightData.num++;
                changeHeightData.upAllTime = changeHeightData.upTime;
                changeHeightData.downAllTime = changeHeightData.downTime;
                changeHeightData.upHeight = changeHeightData.upHeight - changeHeightData.lastUpHeight;
                changeHeightData.downHeight = changeHeightData.downHeight - changeHeightData.lastDownHeight;
                changeHeightData.extraHeight = changeHeightData.extraHeight + changeHeightData.lastUpHeight - changeHeightData.lastDownHeight;
                changeHeightData.upHeight += value;
                changeHeightData.downHeight += value;
                changeHeightData.upTime += halfTime;
                changeHeightData.downTime += halfTime;
                changeHeightData.upAllTime += halfTime;
                changeHeightData.downAllTime += halfTime;
            }
            else {
                changeHeightData = new ChangeHeightData() {
                    num = 1,
                    lastUpHeight = 0,
                    lastDownHeight = 0,
                    extraHeight = 0,
                    upHeight = value,

                    downHeight = value,

                    upTime = halfTime,
                    downTime = halfTime,
                    upAllTime = halfTime,
                    downAllTime = halfTime,
                };
                // A first lift records the model's current local position as the baseline the lift
                // returns to.
                if (tposeTransform != null) {
                    Vector3 localPosition = tposeTransform.localPosition;
                    SetTposeTransformPos(localPosition.x, localPosition.y, localPosition.z);
                }
            }
            // The overall countdown grows by allTime on a repeat lift, and the fall timer is reset
            // to 1000 each time. levitate is set before PlayAnim, so from here on only "stand" may
            // play. buffIds replaces any list queued by an earlier lift.
            if (changeHeightTime != null) {
                changeHeightTime += allTime;
            }
            else {
                changeHeightTime = allTime;
            }
            changeHeightFallTime = 1000;
            changeHeightDownSpeed = 0;
            SetState(EntityState.levitate);
            PlayAnim("stand");
            isChangeHeight = true;
            changeHeightBuffIds = buffIds;
            changeHeightBuffParam = param;
        }
        /// <summary>
        /// Commits the stepped position by copying frameTargetPos into lastPos. During movement
        /// this is the only place here where lastPos advances, so UpdateMoveLogic measures its next
        /// step from the value copied here.
        /// </summary>
        public void RecordLastPos() {
            lastPos.Set(frameTargetPos.x, frameTargetPos.y, frameTargetPos.z);
        }

        /// <summary>
        /// Returns the lastPos instance itself, not a copy, so changes made by a caller alter the
        /// entity's position.
        /// </summary>
        public override VInt3 GetPos() {
            return lastPos;
        }

        public virtual VInt3 GetChestPos() {
            return lastPos;
        }
        public virtual VInt3 GetHeadPos() {
            return lastPos;
        }

        public VInt3 GetFrameTargetPos() { return frameTargetPos; }
        #endregion

        #region Forward相关
        public override VInt3 GetForward() {
            return forward;
        }
        public override void SetForward(int x, int y, int z) {
            forward.Set(x, y, z);
        }
        public override void SetForwardNormalize(int x, int y, int z) {
            forward.Set(x, y, z);
            forward.Normalize();
        }

        /// <summary>
        /// Only a true result is cached; a false result is re-queried from EntityInfoManager on
        /// every call.
        /// </summary>
        protected bool CheckQuadModel() {
            if (isQuadModel) {
                return isQuadModel;
            }

            var eneityInfo = GetEneityInfo();
            isQuadModel = EntityInfoManager.Instance.IsQuadType(eneityInfo);
            return isQuadModel;

        }
        /// <summary>
        /// 获取模特信息
        /// </summary>
        /// <returns></returns>
        public EntityInfo GetEneityInfo() {

            // Picks the config type by entity type to find the model id. Heroes use HeroInfo.res;
            // monsters, hero summons and summon units use UnitInfo.model_id; strategy units and
            // role strategies use StrategyUnitInfo.model_id. A missing id is logged and null is
            // returned, and other entity types return null without a log. GetConfig throws in this
            // class, so subclasses of these types must override it.
            EntityInfo entityInfo = null;
            if (IsHero()) {
                int modelId = ((HeroInfo)GetConfig()).res;
                if (!EntityInfoManager.Instance.dict.TryGetValue(modelId, out entityInfo)) {
                    PrintUtils.LogErrorFormat("无法根据[{0}]找到eneityInfo", modelId);
                }
            }
            else if (IsMonster() || IsHeroSummonMonster()) {
                int modelId = ((UnitInfo)GetConfig()).model_id;
                if (!EntityInfoManager.Instance.dict.TryGetValue(modelId, out entityInfo)) {
                    PrintUtils.LogErrorFormat("无法根据[{0}]找到eneityInfo", modelId);
                }
            }
            else if (IsStrategyUnit() || IsRoleStrategy()) {
                int modelId = ((StrategyUnitInfo)GetConfig()).model_id;
                if (!EntityInfoManager.Instance.dict.TryGetValue(modelId, out entityInfo)) {
                    PrintUtils.LogColorFormat("无法根据[{0}]找到eneityInfo", modelId);
                }
            }
            else if (entityData.entityType == EntityType.summon_unit) {
                int modelId = ((UnitInfo)GetConfig()).model_id;
                if (!EntityInfoManager.Instance.dict.TryGetValue(modelId, out entityInfo)) {
                    PrintUtils.LogErrorFormat("无法根据[{0}]找到eneityInfo", modelId);
                }
            }

            return entityInfo;
        }

        /// <summary>
        /// Turns toward pos on the XZ plane using rotateToPosV31 and rotateToPosV32, static scratch
        /// vectors shared by all entities. The same XZ position returns with no change. forward is
        /// updated at once, while the visible turn is either instant or, with isLerp, left to
        /// UpdateMoveRender.
        /// </summary>
        public void RotateToPos(VInt3 pos, bool isLerp = false, float time = 0f) {
            rotateToPosV31.Set(pos.x, 0, pos.z);
            rotateToPosV32.Set(lastPos.x, 0, lastPos.z);
            VInt3 offset = rotateToPosV31 - rotateToPosV32;
            if (offset.x == 0 && offset.y == 0 && offset.z == 0) {
                return;
            }

            VFactor angle = VInt3.AngleInt(VInt3.forward, offset);
            if ((VInt3.forward.x * offset.z - offset.x * VInt3.forward.z) > 0) {
                angle = VFactor.twoPi - angle;
            }
            forward = VInt3.RotateYVFactor(VInt3.forward, angle, forward);
            forward.Normalize();

            isChangeForward = true;

            angle *= VFactor.rad2Deg;
            int angleFac = IntMath.Divide(angle.roundInt, 1000);

            // tempRotateSpeed is set to 0 here and becomes a real speed only when isLerp is set
            // and time > 0.
            tempRotateSpeed = 0;

            // Smooth turn: targetRotate is the angle from the model's current forward to the
            // target, folded into -179..180. The model's forward is tposeTransformForward, or
            // VInt3.forward when there is no model. With a time, tempRotateSpeed = |angleInt| /
            // (time * 1000): 90000 over 0.5 gives 180, finishing a 90-degree turn after 0.5 of
            // accumulated delta. targetRotate is set only when tposeTransform exists.
            if (isLerp) {
                forwardAngle = angleFac;

                VInt3 baseForward;
                if (tposeTransform) {
                    baseForward = VInt3.FromVector3(tposeTransformForward);
                }
                else {
                    baseForward = new VInt3(VInt3.forward);
                }
                baseForward.y = 0;

                angle = VInt3.AngleInt(baseForward, offset);
                if ((baseForward.x * offset.z - offset.x * baseForward.z) > 0) {
                    angle = VFactor.twoPi - angle;
                }

                angle *= VFactor.rad2Deg;

                var angleInt = angle.roundInt;
                int tposeAngle = IntMath.Divide(angleInt, 1000);

                if (tposeAngle > 180) {
                    tposeAngle -= 360;
                    angleInt -= 360000;
                }


                if (tposeTransform != null) {
                    targetRotate = tposeAngle;
                }

                if (forwardAngle > 180) forwardAngle -= 360;

                if (time > 0) {
                    tempRotateSpeed = Math.Abs(angleInt) / (time * 1000);
                }
            }
            else {
                // Instant turn: both quaternions become the yaw alone, without renderQuat, and any
                // pending smooth turn is cancelled.
                lastRotate = angleFac;
                forwardAngle = angleFac;
                if (forwardAngle > 180) forwardAngle -= 360;
                var rotateQuat = Quaternion.AngleAxis(forwardAngle, Vector3.up);

                rotationQuat = rotateQuat;
                forwardQuat = rotateQuat;

                targetRotate = 0;
                SetRotate();
                UpdateForwardTrans();
            }
        }
        /// <summary>
        /// Render-space facing for models that are not quads, ignoring targets closer than 0.5
        /// units. tposeTransformForward is updated for quads too, since later smooth turns start
        /// from it.
        /// </summary>
        public void RenderRotateToPos(VInt3 pos) {
            Vector3 renderPos = GetRenderPos();

            float cx = pos.x * 0.001f - renderPos.x;
            float cy = pos.y * 0.001f - renderPos.y;
            float cz = pos.z * 0.001f - renderPos.z;
            // 距离太近，不转向
            if (Math.Sqrt(cx * cx + cy * cy + cz * cz) < 0.5f) {
                return;
            }
            if (!CheckQuadModel()) {
                CustomUnityUtils.SetForward(tposeTransform, cx, cy, cz);
            }

            tposeTransformForward.Set(cx, cy, cz);
        }

        /// <summary>
        /// Sets forward and forwardAngle toward targetPos at once. The visible turn is queued in
        /// targetRotate for UpdateMoveRender, measured from tposeTransformForward. No temporary
        /// speed is set, so entityData.rotateSpeed drives the turn unless tempRotateSpeed is still
        /// set. The same XZ position does nothing.
        /// </summary>
        public void RotateToTarget() {
            targetVIntDir.x = targetPos.x - lastPos.x;
            targetVIntDir.y = 0;
            targetVIntDir.z = targetPos.z - lastPos.z;
            if (targetVIntDir.x == 0 && targetVIntDir.y == 0 && targetVIntDir.z == 0) {
                return;
            }
            VFactor angle = VInt3.AngleInt(VInt3.forward, targetVIntDir);
            if ((VInt3.forward.x * targetVIntDir.z - targetVIntDir.x * VInt3.forward.z) > 0) {
                angle = VFactor.twoPi - angle;
            }
            forward = VInt3.RotateYVFactor(VInt3.forward, angle, forward);
            forward.Normalize();

            isChangeForward = true;

            angle *= VFactor.rad2Deg;
            forwardAngle = IntMath.Divide(angle.roundInt, 1000);

            var tposeTransformForward = this.tposeTransformForward;

            VInt3 baseForward = VInt3.FromVector3(tposeTransformForward);
            baseForward.y = 0;

            angle = VInt3.AngleInt(baseForward, targetVIntDir);
            if ((baseForward.x * targetVIntDir.z - targetVIntDir.x * baseForward.z) > 0) {
                angle = VFactor.twoPi - angle;
            }

            angle *= VFactor.rad2Deg;
            var angleInt = angle.roundInt;
            int tposeAngle = IntMath.Divide(angleInt, 1000);

            if (tposeAngle > 180) {
                tposeAngle -= 360;
            }

            targetRotate = tposeAngle;

            if (forwardAngle > 180) forwardAngle -= 360;
        }

        public void SetGrid(int curGrid, int lastGrid = 0, int nextGrid = 0) {
            this.curGrid = curGrid;
            this.lastGrid = lastGrid;
            this.nextGrid = nextGrid;
        }
        /// <summary>
        /// Optionally replaces rotationQuat, then applies it; nothing after the assignment runs
        /// without tposeTransform. Quad models are not rotated: only their forward is computed from
        /// rotationQuat. Other models get the rotation and read the forward back. RotateToPos and
        /// RotateToTarget measure from the resulting tposeTransformForward.
        /// </summary>
        public void SetRotate(Quaternion? _rotateQuat = null) {
            if (_rotateQuat != null)
                rotationQuat = _rotateQuat.Value;

            if (tposeTransform == null)
                return;

            // 左右朝向
            if (isMovable) {
                if (Mathf.Abs(Mathf.Abs(rotationQuat.y * 1000)) >= 980f) {
                    rotationQuat.y = 1;
                }
            }

            if (CheckQuadModel()) {
                tposeTransformForward = BattleConst.MulVec3(rotationQuat, Vector3.forward);
            }
            else {
                tposeTransform.rotation = rotationQuat;
                tposeTransformForward = tposeTransform.forward;
            }
        }

        public Quaternion GetRotate() {
            return rotationQuat;
        }
        #endregion

        #region Move相关
        /// <summary>
        /// Sets the goal and replaces any earlier callback, which then never fires. The stepping
        /// itself happens in UpdateMoveLogic.
        /// </summary>
        public void MoveToXYZ(int x, int y, int z, System.Action<BattleBaseEntity> callBack) {
            targetPos.Set(x, y, z);
            moveCallback = callBack;
            isMove = true;
        }

        public void MoveTo(VInt3 targetPos, System.Action<BattleBaseEntity> callBack) {
            MoveToXYZ(targetPos.x, targetPos.y, targetPos.z, callBack);
        }
        /// <summary>
        /// Uses posY as the height, so the move stays level.
        /// </summary>
        public void MoveToLockY(VInt3 targetPos, System.Action<BattleBaseEntity> callBack) {
            this.targetPos.Set(targetPos.x, posY, targetPos.z);
            moveCallback = callBack;
            isMove = true;
        }
        public void MoveToXZ(int x, int z, System.Action<BattleBaseEntity> callBack = null) {
            targetPos.Set(x, posY, z);
            moveCallback = callBack;
            isMove = true;
        }
        public void SetMovable(bool flag) {
            isMovable = flag;
        }
        public void SetMove(bool flag) {
            isMove = flag;
        }
        public void SetHoleMove(bool flag) {
            isHoleMove = flag;
        }
        #endregion

        #region anim相关
        /// <summary>
        /// changeAnimTime acts as a duration here. UpdateMoveLogic keeps animName playing during
        /// movement until it runs out, then returns to "move".
        /// </summary>
        public void ChangeAnimByBuff(string animName, int blendTime = 0) {
            PlayAnim(animName);
            entityData.changeAnimRun = animName;
            entityData.changeAnimTime = blendTime;
        }
        /// <summary>
        /// A dead entity may only play "dead", and a dizzy or levitating one only "stand".
        /// playAnimName is stored before the animator check so RecoverAnim can replay it once the
        /// model loads. For blendTime, 0 means the 0.1 s default, -1 means no blend, and other
        /// values are milliseconds, e.g. 250 becomes 0.25 s. force is not used here.
        /// </summary>
        public virtual void PlayAnim(string animName, float blendTime = 0f, bool force = false) {
            if (IsState(EntityState.die)) {
                if (animName != "dead") {
                    return;
                }
            }
            else if (IsState(EntityState.dizziness) || IsState(EntityState.levitate)) {
                if (animName != "stand") {
                    return;
                }
            }

            playAnimName = animName;

            var anim = GetAnimator();

            if (anim == null) {
                return;
            }

            ChangeAnimSpeed();
            if (blendTime == 0) {
                blendTime = 0.1f;
            }
            else if (blendTime == -1) {
                blendTime = 0;
            }
            else {
                blendTime = blendTime * 0.001f;
            }

            CustomUnityUtils.CrossFadeInFixedTime(gameObject, anim, animName, blendTime);
        }

        public virtual void CalMoveAnimSpeed() { }

        public void SetAnimSpeed(float speed) {
            playAnimSpeed = speed;
            ChangeAnimSpeed();
        }

        /// <summary>
        /// The effective name is loadedAnimName when set, otherwise playAnimName. "move" plays at
        /// moveAnimSpeed unless the entity is frozen or immobilized, and everything else plays at
        /// playAnimSpeed. An unchanged speed returns early. Without an animator the speed goes to
        /// the tpose, or to a callback queued until it loads; each callback keeps the speed of its
        /// own call, and they run in order.
        /// </summary>
        public void ChangeAnimSpeed() {
            float speed = playAnimSpeed;

            if ((string.IsNullOrEmpty(loadedAnimName) ? playAnimName : loadedAnimName) == "move") {
                if (!IsState(EntityState.frozen) && !IsState(EntityState.immobilize)) //冰冻时不播放动画
                    speed = moveAnimSpeed;
            }

            if (animSpeed == speed) {
                return;
            }

            animSpeed = speed;

            var animator = GetAnimator();

            if (animator) {
                animator.speed = speed;
            }
            else {
                if (tpose != null) {
                    tpose.SetSpeed(speed);
                }
                else {
                    AddTposeLoadedCb(() => {
                        if (tpose != null) {
                            tpose.SetSpeed(speed);
                        }
                    });

                }
            }
        }
        /// <summary>
        /// The order matters: tposeLoaded is set first, then the stored animation and speed are
        /// restored, and only then do the queued tpose callbacks run.
        /// </summary>
        protected void InitTposeCreate() {

            // tpose加载完成
            tposeLoaded = true;

            // 加载完成后从上面恢复状态显示
            RecoverAnim();

            NotifyTposeLoaded();
        }
        public virtual void SetSpineEffectAnimator(EffectBase effect, Animator animator) {

        }
        /// <summary>
        /// The animation is replayed only on an active, enabled animator, but the speed is
        /// reapplied either way.
        /// </summary>
        protected void RecoverAnim() {
            var anim = GetAnimator();

            if (anim != null) {
                //  修复连线移动中断后再次连线播放anim表不显示的问题
                if (anim.isActiveAndEnabled) {
                    CustomUnityUtils.PlayAnimator(gameObject, anim, playAnimName);
                }
                ChangeAnimSpeed();
            }
        }

        protected Animator GetAnimator() {
            if (subAnimator != null) {
                return subAnimator;
            }
            return animator;
        }
        #endregion

        #region 状态机
        /// <summary>
        /// stateFlags gives a constant-time check. EntityState.none is never flagged and always
        /// reads false.
        /// </summary>
        public override bool IsState(EntityState state) {
            if (EntityState.none == state) {
                return false;
            }
            return stateFlags[ (int)state];
        }

        /// <summary>
        /// states keeps each state's parameter, or boxed true when none is given, and stateFlags
        /// mirrors presence for fast checks. none is stored in states but never flagged.
        /// </summary>
        public void SetState(EntityState state, System.Object param = null) {
            states[state] = param == null ? true : param;
            if (EntityState.none == state) {
                return;
            }

            stateFlags[ (int)state] = true;
        }

        /// <summary>
        /// The stored object is cast to T, so a state set without a parameter (holding true), or
        /// with another type, makes the cast throw. A missing state returns null.
        /// </summary>
        public T GetStateParam<T>(EntityState state) where T : class {
            if (!states.TryGetValue(state, out var param)) {
                return null;
            }

            return (T)param;
        }

        /// <summary>
        /// Unboxes the stored value as int. A missing state gives 0, and a state holding true
        /// throws. rel_skill, for example, holds a skill id.
        /// </summary>
        public override int GetStateInt(EntityState state) {
            if (!states.TryGetValue(state, out var param)) {
                return 0;
            }

            return (int)param;
        }

        /// <summary>
        /// Clears both the parameter and the flag; states that were never set are ignored.
        /// </summary>
        public void ClearState(EntityState state) {
            if (!states.ContainsKey(state)) {
                return;
            }
            states.Remove(state);
            if (EntityState.none == state) {
                return;
            }
            stateFlags[ (int)state] = false;
        }
        // 是否处于负面状态
        public bool IsNegativeState() {
            // True when any state key in dicNegativeState is set, or any spec type key in
            // dicNegativeBuffState has a positive buff count.
            foreach (var v in dicNegativeState) {
                if (IsState((EntityState)v.Key))
                    return true;
            }

            foreach (var v in dicNegativeBuffState) {
                if (ExistSignBuff((BuffDefine.SpecType)(v.Key)))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Adds value to a per-state counter that starts from 0; the counter can go negative.
        /// </summary>
        public void ChangeRoleStateNum(EntityState state, int value) {
            bool ret = dicRoleStateNum.TryGetValue(state, out var oValue);
            dicRoleStateNum[state] = ret ? oValue + value : value;
        }

        public int GetRoleStateNum(EntityState state) {
            if (!dicRoleStateNum.TryGetValue(state, out var v))
                return 0;
            return v;
        }
        #endregion

        #region 技术相关
        /// <summary>
        /// A duplicate id triggers an assertion, and the second skill is ignored.
        /// </summary>
        public void AddPassiveSkill(GeometryPassiveSkill skill) {
            int skillId = skill.skillId;
            if (pasvSkills.Contains(skillId)) {
                AssertExUtils.IsTrue(false, "单位存在相同被动技能[单位Id.{0}][技能Id.{1}]", entityData.baseId, skillId);
                return;
            }

            pasvSkills.PushBack(skillId, skill);
        }

        public void RemovePassiveSkill(int skillId) {

            if (!pasvSkills.Contains(skillId)) {
                PrintUtils.LogErrorFormat("单位不存在被动技能[单位Id.{0}][技能Id.{1}]", entityData.baseId, skillId);
                return;
            }

            pasvSkills.Remove(skillId);
        }

        /// <summary>
        /// Each action skill needs a unique id and a unique priority. skillPrioritys maps priority
        /// to skill id so that a clash between two different skills is caught.
        /// </summary>
        public void AddSkill(GeometryEntitySkill skill) {
            int skillId = skill.skillId;
            if (actionSkills.Contains(skillId)) {
                AssertExUtils.IsTrue(false, "单位存在相同技能[单位Id：{0}][技能Id：{1}]", entityData.baseId, skillId);
                return;
            }

            int priority = skill.GetBaseConfig().priority;
            if (skillPrioritys.TryGetValue(priority, out var conflictId) && skillId != conflictId) {
                AssertExUtils.IsTrue(false, "单位存在相同优先级技能[单位Id：{0}][技能Id.{1}][冲突技能Id：{2}][优先级：{3}]", entityData.baseId, skillId, conflictId, priority);
                return;
            }

            actionSkills.Push(skillId, skill);
            skillPrioritys[priority] = skillId;
        }

        public void SortSkills() {
            actionSkills.SortPriority();
        }

        /// <summary>
        /// Removing the skill being cast also clears rel_skill and move_rel_skill. The skill's
        /// priority slot is freed and the skill is deleted, while an unknown id triggers an
        /// assertion.
        /// </summary>
        public void RemoveSkill(int skillId) {
            Debug.Log(string.Format("RemoveSkill {0}", skillId));

            if (IsState(EntityState.rel_skill) && GetStateInt(EntityState.rel_skill) == skillId) {
                ClearState(EntityState.rel_skill);
                ClearState(EntityState.move_rel_skill);
            }

            var skill = actionSkills.RemoveBySkillId(skillId);
            if (skill != null) {
                var priority = skill.GetBaseConfig().priority;

                skillPrioritys.Remove(priority);
                skill.DeleteMe();
                return;
            }

            AssertExUtils.IsTrue(false, "单位不存在技能[单位Id.{0}][技能Id.{1}]", entityData.baseId, skillId);
        }


        public List<GeometryEntitySkill> GetSkills() {
            return actionSkills.Items();
        }

        /// <summary>
        /// Returns the first skill with skill_type 1 in list order, which SortSkills may change, or
        /// null when there is none.
        /// </summary>
        public GeometryEntitySkill GetNormalSkill() {
            GeometryEntitySkill normalSkill = null;
            foreach (var v in actionSkills.Items()) {
                if (v.GetBaseConfig().skill_type == 1) {
                    normalSkill = v;
                    break;
                }
            }
            return normalSkill;
        }

        public FifoMap<int, GeometryPassiveSkill> GetPasvSkills() { return pasvSkills; }

        public GeometryPassiveSkill GetPasvSkillById(int skillId) {
            return pasvSkills.Get(skillId);
        }

        public GeometryEntitySkill GetSkillById(int skillId) {
            return actionSkills.GetBySkillId(skillId);
        }

        /// <summary>
        /// 是否存在被动技能
        /// </summary>
        public bool ExistsPasvSkillById(int skillId) {
            return pasvSkills.Contains(skillId);
        }

        /// <summary>
        /// 是否存在战斗时技能
        /// </summary>
        public bool ExistsSkillById(int skillId) {
            return actionSkills.Contains(skillId);
        }
        #endregion

        #region Buff
        public BuffBase GetBuffById(int buffId) {
            return buffList.Get(buffId);
        }
        /// <summary>
        /// Buffs with the same buffId are excluded, so only other buffs of the classify count;
        /// ExistSameTypeBuff below does the same by buff_type.
        /// </summary>
        public bool ExistSameClassifyBuff(int buffId, string classify) {
            foreach (FifoMap<int, BuffBase>.Node v in buffList.Items()) {
                BuffBase buffBase = v.Value;
                if (buffBase.buffId != buffId && buffBase.config.classify == classify) {
                    return true;
                }
            }

            return false;
        }
        public bool ExistSameTypeBuff(int buffId, int buffType) {
            foreach (FifoMap<int, BuffBase>.Node v in buffList.Items()) {
                BuffBase buffBase = v.Value;
                if (buffBase.buffId != buffId && buffBase.config.buff_type == buffType) {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Reads the spec-type counters kept by AddSpecTypeCount and SubSpecTypeCount; it returns
        /// false after __delete has nulled them.
        /// </summary>
        public bool ExistSignBuff(BuffDefine.SpecType type) {
            if (specBuffCount != null) {
                int count = 0;
                specBuffCount.TryGetValue(type, out count);
                return (count > 0);
            }
            return false;
        }
        /// <summary>
        /// True when any spec-type counter is positive.
        /// </summary>
        public bool ExistDeBuff() {
            bool flag = false;
            if (specBuffCount != null) {
                foreach (var item in specBuffCount) {
                    if (item.Value > 0) {
                        flag = true;
                        break;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// False only when another buff of the same classify, not flagged removed, has a strictly
        /// higher priority; equal priority still counts as maximal.
        /// </summary>
        public bool IsMaxPriorityBuff(int buffId, string classify, int priority) {
            foreach (FifoMap<int, BuffBase>.Node v in buffList.Items()) {
                BuffBase buffBase = v.Value;
                if (!buffBase.IsRemove() && buffBase.buffId != buffId && buffBase.config.classify == classify &&
                     buffBase.config.priority > priority) {
                    return false;
                }
            }

            return true;
        }

        public List<BuffBase> GetSameClassifyBuff(int buffId, string classify) {
            List<BuffBase> lst = new List<BuffBase>();
            foreach (FifoMap<int, BuffBase>.Node v in buffList.Items()) {
                BuffBase buffBase = v.Value;
                if (buffBase.buffId != buffId && buffBase.config.classify == classify) {
                    lst.Add(buffBase);
                }
            }

            return lst;
        }

        /// <summary>
        /// Filters on the bound entity's id and on config.result_type; GetSameSpecTypeBuff below
        /// filters on config.spec_type instead.
        /// </summary>
        public List<BuffBase> GetSameTypeBuff(int entityId, int buffType) {
            List<BuffBase> lst = new List<BuffBase>();
            foreach (FifoMap<int, BuffBase>.Node v in buffList.Items()) {
                BuffBase buffBase = v.Value;
                if (buffBase.bindEntity.entityData.id == entityId && buffBase.config.result_type == buffType) {
                    lst.Add(buffBase);
                }
            }

            return lst;
        }

        public List<BuffBase> GetSameSpecTypeBuff(int entityId, int specType) {
            List<BuffBase> lst = new List<BuffBase>();
            foreach (FifoMap<int, BuffBase>.Node v in buffList.Items()) {
                BuffBase buffBase = v.Value;
                if (buffBase.bindEntity.entityData.id == entityId && buffBase.config.spec_type == specType) {
                    lst.Add(buffBase);
                }
            }

            return lst;
        }

        /// <summary>
        /// Only flags buffs with a nonzero result_type; this method does not take them out of
        /// buffList.
        /// </summary>
        public void RemoveAllDebuff() {
            foreach (var node in buffList.Items()) {
                var buff = node.Value;
                if (buff.config.result_type != 0) {
                    buff.SetRemove(true);
                }
            }
        }

        /// <summary>
        /// Calls T's static Create(offsetY, groupIndex) by reflection. A null result leaves
        /// entityTop null and binds nothing.
        /// </summary>
        public void CreateEntityTop<T>(float offsetY = 0) where T : BaseEntityTopView {
            System.Type platformType = typeof(T);
            entityTop = (BaseEntityTopView)ClassUtils.InvokeStaticMethod(platformType, "Create", offsetY, entityData.groupIndex);
            if (entityTop != null) {
                entityTop.BindEntity(this);
            }
        }
        #endregion


        /// <summary>
        /// 必须在bounds加载完成后才能调用
        /// </summary>
        /// <param name="boneType"></param>
        /// <returns></returns>
        public override Transform GetBone(BoneNameToType boneType) {
            // Each bone falls back to nodeTrans, then to transform, when its cached transform is
            // missing. Unknown bone types also return that parent.
            var parent = this.nodeTrans ?? this.transform;

            if (boneType == BoneNameToType.chest) {
                return chestTrans ?? parent;
            }
            if (boneType == BoneNameToType.forward) {
                return forwardTrans ?? parent;
            }
            if (boneType == BoneNameToType.foot) {
                return footTrans ?? parent;
            }
            if (boneType == BoneNameToType.head) {
                return headTrans ?? parent;
            }
            return parent;
        }

        /// <summary>
        /// buffList is keyed by buffId, holding one entry per buff id. When DebugUtils.IS_DEBUG is
        /// set, an id already present is logged.
        /// </summary>
        public void AddBuff(BuffBase buff) {
            if (DebugUtils.IS_DEBUG && buffList.Contains(buff.buffId)) {
                PrintUtils.LogErrorFormat("Entity[{0}]已存在Buff[{1}]", entityData.id, buff.buffId);
            }
            buffList.PushBack(buff.buffId, buff);
        }


        /// <summary>
        /// With an instance id that does not match the stored buff, only the spec-type count is
        /// decremented and the buff stays. Otherwise the count is decremented unless overlay_type
        /// is 2, and the buff is removed. Unknown buffIds are ignored.
        /// </summary>
        public void RemoveBuff(int buffId, int id = 0) {
            var buff = buffList.Get(buffId);
            if (buff == null) return;

            if (id != 0 && buff.id != id) {
                if (buff.config.spec_type != 0) {
                    SubSpecTypeCount((BuffDefine.SpecType)(buff.config.spec_type));
                }
                return;
            }

            int overlayType = buff.config.overlay_type;
            if (buff.config.spec_type != 0 && overlayType != 2) {
                SubSpecTypeCount((BuffDefine.SpecType)(buff.config.spec_type));
            }

            buffList.Remove(buffId);
        }

        /// <summary>
        /// Only heroes track source buffs, and only buffs whose lastTime is neither 0 nor -1.
        /// </summary>
        public void AddSourceBuff(BuffBase buff, int id) {
            if (!IsHero()) {
                return;
            }
            if (buff.lastTime == 0 || buff.lastTime == -1) {
                return;
            }
            sourceBuffList.PushBack(id, buff);
        }

        public void RemoveSourceBuff(int id) {
            if (!IsHero()) {
                return;
            }
            if (sourceBuffList.Get(id) != null) {
                sourceBuffList.Remove(id);
            }
        }

        public Passive GetPassive(int id) {
            return dicPassive.Get(id);
        }
        public void AddPassive(Passive passive) {
            dicPassive.PushBack(passive.passiveId, passive);
        }
        public void RemovePassive(int id) {
            if (!dicPassive.Contains(id)) return;
            dicPassive.Remove(id);
        }
        /// <summary>
        /// Dictionary.Add throws on a duplicate AI id.
        /// </summary>
        public void AddAI(AIBase ai) {
            aiDict.Add(ai.id, ai);
        }
        public void RemoveAI(int aiId) {
            if (!aiDict.ContainsKey(aiId)) return;
            aiDict.Remove(aiId);
        }
        public AIBase GetAI(int id) {
            aiDict.TryGetValue(id, out var ai);
            return ai;
        }
        public bool ExistAI(int id) {
            return aiDict.ContainsKey(id);
        }

        #region 属性
        /// <summary>
        /// Stores the encoded value. InitAttr is what makes a name known, because SetAttr rejects
        /// names that are not present.
        /// </summary>
        public void InitAttr(string attrName, long value = 0) {
            entityData.attr[attrName] = value * encryptMultNum;
        }

        public void ChangeHp(long value) {
            ChangeAttr(Attr.hp, value);
        }

        /// <summary>
        /// Names in GetBaseMulAttrName always change the plain value. hp changes are clamped to
        /// 0..max_hp: max 1000, hp 900 and +300 becomes +100. A max_hp change moves hp by the same
        /// amount and ends there for AttrType.None; with another type it also continues to that
        /// type's part.
        /// </summary>
        public void ChangeAttr(string attrName, long value, AttrType type = AttrType.None) {
            if (BattleDefine.GetBaseMulAttrName.Contains(attrName))
                type = AttrType.None;
            if (attrName == Attr.hp) {
                long maxHp = GetAttr(Attr.max_hp);
                long hp = GetAttr(Attr.hp);
                if (hp + value > maxHp) {
                    value = maxHp - hp;
                }

                if (hp + value < 0) {
                    value = -hp;
                }
            }
            else if (attrName == Attr.max_hp) {
                // 增加血量上限时 当前血量也增加
                long maxHp = GetAttr(Attr.max_hp);
                long hp = GetAttr(Attr.hp);

                SetAttr(attrName, maxHp + value);
                SetAttr(Attr.hp, hp + value);
                if (type == AttrType.None)
                    return;
            }

            // Typed changes go to the matching part attribute through the name maps. A name
            // without a mapping makes the dictionary lookup throw.
            if (type == AttrType.Mult) {
                string multAttrName = BattleDefine.MultAttrName.Dict[attrName];
                long multValue = GetAttr(multAttrName);
                multValue += value;
                SetAttr(multAttrName, multValue);
                return;
            }
            else if (type == AttrType.Add) {
                string addAttrName = BattleDefine.AddAttrName.Dict[attrName];
                long addValue = GetAttr(addAttrName);
                addValue += value;
                SetAttr(addAttrName, addValue);
                return;
            }
            else if (type == AttrType.Base) {
                string baseAttrName = BattleDefine.BaseAttrName.Dict[attrName];
                long baseValue = GetAttr(baseAttrName);
                baseValue += value;
                SetAttr(baseAttrName, baseValue);
                return;
            }
            else if (type == AttrType.Final_mult) {
                string finalMultAttrName = BattleDefine.FinalMultAttrName.Dict[attrName];
                long finalMultAttr = GetAttr(finalMultAttrName);
                finalMultAttr += value;
                SetAttr(finalMultAttrName, finalMultAttr);
                return;
            }

            long finalValue = GetAttr(attrName);
            finalValue += value;
            SetAttr(attrName, finalValue);
        }

        public bool ExistAttr(string attrName) {
            return entityData.attr.ContainsKey(attrName);
        }

        /// <summary>
        /// Unknown names are logged and ignored. Move-speed names recalculate the animation speed,
        /// and attack-speed names make every action skill recompute its wait time.
        /// </summary>
        public void SetAttr(string attrName, long value) {
            if (!ExistAttr(attrName)) {
                PrintUtils.LogErrorFormat("未知的属性类型[type.{0}][baseId:{1}]", attrName, entityData.baseId);

                return;
            }

            entityData.attr[attrName] = value * encryptMultNum;

            // 移速变化重新计算动画速度
            if (BattleDefine.MoveSpeedAttrName.Contains(attrName)) {
                CalMoveAnimSpeed();
            }
            // 伤害、攻速、移速或移动力变化通知所有技能更改
            else if (BattleDefine.AtkSpeedAttrName.Contains(attrName)) {
                foreach (var skill in actionSkills.Items()) {
                    skill.CalWaitTime(false);
                }
            }
        }

        /// <summary>
        /// Decodes by integer division by encryptMultNum, and for isAttrBugHero further divides the
        /// result by 1000 through Divide. Unknown names are logged and return 0.
        /// </summary>
        public long GetAttr(string attrName) {
            if (entityData.attr.TryGetValue(attrName, out var value)) {
                if (isAttrBugHero) {
                    return (value / encryptMultNum).Divide(1000);
                }
                return value / encryptMultNum;
            }

            PrintUtils.LogErrorFormat("未知的属性类型[baseId:{0}][type:{1}]",
                entityData.baseId, attrName);

            return 0;
        }

        // 获取基础属性
        public virtual long GetBaseAttr(string attrName,int defenseId=0) {
            // With a defense id, the value comes from this group's career strategy instead.
            // Otherwise the base part is read under its mapped name, and a missing mapping or
            // entry gives 0 before decoding.
            if (defenseId!=0) {
                var defenseInfo = DT.DefenseData.data_get_defense_base[defenseId];
                return battleLiveHeroDataCtrl.GetGroupIndexCareerStrategy(entityData.groupIndex, defenseInfo.career).GetBaseAttr(attrName);
            }
            long value = 0;
            if (BattleDefine.BaseAttrName.Dict.TryGetValue(attrName, out var baseAttrName)) {
                entityData.attr.TryGetValue(baseAttrName, out value);
            }
            if (isAttrBugHero) {
                return (value / encryptMultNum).Divide(1000);
            }
            return value / encryptMultNum;
        }
        // 获取加法属性
        public long GetAddAttr(string attrName) {
            // Same lookup and decoding as GetBaseAttr for the add part, giving 0 when absent;
            // GetMultAttr and GetFinalMultAttr below follow the same pattern.
            long value = 0;
            if (BattleDefine.AddAttrName.Dict.TryGetValue(attrName, out var addAttrName)) {
                entityData.attr.TryGetValue(addAttrName, out value);
            }
            if (isAttrBugHero) {
                return (value / encryptMultNum).Divide(1000);
            }
            return value / encryptMultNum;
        }
        // 获取乘法属性
        public long GetMultAttr(string attrName) {
            long value = 0;
            if (BattleDefine.MultAttrName.Dict.TryGetValue(attrName, out var multAttrName)) {
                entityData.attr.TryGetValue(multAttrName, out value);
            }
            if (isAttrBugHero) {
                return (value / encryptMultNum).Divide(1000);
            }
            return value / encryptMultNum;
        }
        // 获取终乘法属性
        public long GetFinalMultAttr(string attrName) {
            long value = 0;
            if (BattleDefine.FinalMultAttrName.Dict.TryGetValue(attrName, out var multAttrName)) {
                entityData.attr.TryGetValue(multAttrName, out value);
            }
            if (isAttrBugHero) {
                return (value / encryptMultNum).Divide(1000);
            }
            return value / encryptMultNum;
        }


        // 获取属性最终值
        public virtual long GetTotalAttr(string attrName,int defenseId =0,int skillId=0) {
            // Delegation comes first: a defense id uses the group's career strategy, and a real
            // rampart uses the group's role strategy entity when there is one. Names in
            // GetBaseAttrName return the stored value directly, and a paralysed entity's move
            // speed is its minimum.
            if (defenseId != 0) {
                var defenseInfo = DT.DefenseData.data_get_defense_base[defenseId];
                return battleLiveHeroDataCtrl.GetGroupIndexCareerStrategy(entityData.groupIndex, defenseInfo.career).GetTotalAttr(attrName,defenseId);
            }
            if (IsRealRampart()) {
                var roleStrategyEntity = battleChessProxy.GetRoleStrategyEntity(entityData.groupIndex);
                if (roleStrategyEntity != null) {
                    return roleStrategyEntity.GetTotalAttr(attrName, defenseId, skillId);
                }
            }

            if (BattleDefine.GetBaseAttrName.Contains(attrName)) {
                return GetAttr(attrName);
            }

            if (attrName == Attr.move_speed) {
                if (IsState(EntityState.paralysis)) {
                    return attrMinValue[attrName];
                }
            }

            // value = CalPerMilValue(base + add, 1000 + mult * 10 [+ perMil]), then
            // CalPctValue(value, finalMult + 100). Read as per mille and percent: base 1000, add
            // 200 and mult 50 give 1200 at 1500 per mille, which is 1800, and finalMult 0 leaves
            // that unchanged. For atk_speed with a skill id, that skill's extra parts and its
            // skillFixAttr add and mult parts are added first.
            long atr = GetBaseAttr(attrName);
            long add = GetAddAttr(attrName);
            long mult = GetMultAttr(attrName);
            long finalMult = GetFinalMultAttr(attrName);

            long value = 0;
            if (skillId != 0 && attrName == Attr.atk_speed) {
                GetSkillExtraAtkSpeed(skillId, out var skillAdd, out var skillMult, out var perMilMult);
                if (skillAdd != 0) {
                    add += skillAdd;
                }
                if (skillMult != 0) {
                    mult += skillMult;
                }
                GetSkillFixAttr(skillId, Attr.atk_speed, out var skillFixAdd, out var skillFixMult);
                if (skillFixAdd != 0) {
                    add += skillFixAdd;
                }
                if (skillFixMult != 0) {
                    mult += skillFixMult;
                }
                value = BattleHelper.CalPerMilValue(atr + add, 1000 + mult * 10 + perMilMult);
            }
            else {
                value = BattleHelper.CalPerMilValue(atr + add, 1000 + mult * 10);
            }

            // 这里未处理最终值，所有加成都算完才计算最终值
            value = BattleHelper.CalPctValue(value, finalMult + 100);
            // The result is clamped by attrMaxValue and attrMinValue. canReduceMoveSpeed lowers
            // the floor to 0 for every attribute that has a minimum, atk_speed included.
            if (attrMaxValue.TryGetValue(attrName, out int maxValue)) {
                value = math.min(value, maxValue);
            }

            if (attrMinValue.TryGetValue(attrName, out int minValue)) {
                if (entityData.canReduceMoveSpeed) {
                    value = math.max(value, 0);
                }
                else {
                    value = math.max(value, minValue);
                }
            }

            // Charm replaces move speed with c[0] + value * c[1] / 1000. c is the first array at
            // key 147 of DT.BattleData.data_chess_const, cached in a static. This happens after
            // clamping, so the result can leave the clamp range.
            if (attrName == Attr.move_speed && IsState(EntityState.charm)) {
                if (charmSpeedConfig == null) {
                    charmSpeedConfig = DT.BattleData.data_chess_const[147].GetArrayArrayInt()[0];
                }
                return charmSpeedConfig[0] + (value * charmSpeedConfig[1]).Divide(1000);
            }

            return value;
        }
        #endregion


        public void AddSubAtkEntity(BattleBaseEntity entity) {
            if (subAtkEntityList == null) {
                subAtkEntityList = new List<BattleBaseEntity>();
            }

            subAtkEntityList.Add(entity);
        }

        public void ClearSubAtkEntity() {
            if (subAtkEntityList != null) {
                subAtkEntityList.Clear();
            }
        }

        /// <summary>
        /// Callbacks wait for the tpose; NotifyTposeLoaded runs them in order and then clears the
        /// list.
        /// </summary>
        public void AddTposeLoadedCb(System.Action callBack) {
            tposeLoadedCb.Add(callBack);
        }

        public void NotifyTposeLoaded() {
            foreach (var cb in tposeLoadedCb) {
                cb();
            }
            tposeLoadedCb.Clear();
        }

        /// <summary>
        /// 判断，tpose为否已加载
        /// </summary>
        /// <returns></returns>
        public bool ExistTpose() {
            // Also requires the tpose's transform to exist.
            return tpose != null && tpose.transform != null;
        }

        /// <summary>
        /// 返回子tpose, 如果没有则返回tpose
        /// </summary>
        /// <returns></returns>
        public BaseTpose GetTpose() {
            if (subTpose != null) {
                return subTpose;
            }
            return tpose;
        }
        public BaseEntityTopView GetEntityTop() {
            return entityTop;
        }
        public Vector3 GetTopPos() {
            return entityTop.GetUIPos();
        }
        /// <summary>
        /// Registers a playing effect under its id and hooks its completion to EffectPlayComplete.
        /// For asset ids in dicSingleUnitEffectId, only one effect per asset is real at a time: the
        /// first becomes real, and later ones are dummies while the queue holds any. Effects added
        /// after HideAllEffect start hidden.
        /// </summary>
        public override void AddEffect(EffectBase effect) {
            effectPlays[effect.id] = effect;

            //通知播放完毕
            effect.SetComplete(EffectPlayComplete);

            int assetId = effect.assetId;
            if (BattleDefine.dicSingleUnitEffectId.ContainsKey(assetId)) {
                dicAssetIdSingleEffects.TryGetValue(assetId, out var singleEffects);
                if (singleEffects == null || singleEffects.Count == 0) {
                    if (singleEffects == null) {
                        singleEffects = new FifoMap<int, EffectBase>();
                    }
                    dicAssetIdSingleEffects[assetId] = singleEffects;
                    effect.SetDummy(false);
                }
                else {
                    effect.SetDummy(true);
                }

                singleEffects.PushBack(effect.id, effect);
            }
            if (isHideAllEffect) {
                effect.SetActive(false);
            }
        }

        /// <summary>
        /// Deletes and unregisters the effect; it is not taken out of the single-effect queue.
        /// </summary>
        public void RemoveEffect(EffectBase effect) {
            effect.DeleteMe();
            effectPlays.Remove(effect.id);
        }

        /// <summary>
        /// When the real effect of a single-effect asset completes, the last queued effect takes
        /// over its loaded effect. If the real one had nothing loaded, that successor becomes real
        /// and loads its own. Dummy completions only leave the queue.
        /// </summary>
        protected void EffectPlayComplete(int id, int assetId) {

            effectPlays.Remove(id);

            //如果在播放播放队列中 并且 属于占位模型 需要把模型转移给其他弹道背后的模型
            if (dicAssetIdSingleEffects.TryGetValue(assetId, out var singleEffects)) {
                var old = singleEffects.Get(id);
                singleEffects.Remove(id);
                if (old != null && !old.IsDummy()) {
                    var effect = old.effect;
                    var newHaveEffect = singleEffects.PopBack();
                    if (newHaveEffect != null) {
                        if (effect != null) {
                            newHaveEffect.SetSingleEffect(effect);
                            old.effect = null;
                            return;
                        }
                        newHaveEffect.SetDummy(false);
                        newHaveEffect.LoadEffect();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first match in dictionary enumeration order.
        /// </summary>
        public EffectBase GetEffectByConfigId(int id) {
            foreach (var v in effectPlays) {
                EffectBase effect = v.Value;
                if (effect.configId == id) {
                    return effect;
                }
            }

            return null;
        }

        public void SetNormalAtkTargetId(int targetId) {
            normalAtkTargetId = targetId;
        }

        /// <summary>
        /// False when any state in EntityCanBeAttackState is set. CanTakeAttack works the same way
        /// with its own list, while IsBeControl returns true when any state in BeControlState is
        /// set.
        /// </summary>
        public override bool CanBeAttack() {
            foreach (EntityState i in BattleDefine.EntityCanBeAttackState) {
                if (stateFlags[(int)i]) {
                    return false;
                }
            }

            return true;
        }

        public bool CanTakeAttack() {
            foreach (EntityState i in BattleDefine.EntityCanTakeAttackState) {
                if (stateFlags[(int)i]) {
                    return false;
                }
            }

            return true;
        }

        public bool IsBeControl() {
            foreach (EntityState i in BattleDefine.BeControlState) {
                if (stateFlags[(int)i]) {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Keeps the later of the stored and new frames, so a shorter immobilize never cuts a
        /// longer one.
        /// </summary>
        public void SetImmobilizeFrame(int frame) {
            if (immobilizeFrame != null) {
                if (immobilizeFrame < frame) {
                    immobilizeFrame = frame;
                }
            }
            else {
                immobilizeFrame = frame;
            }
        }
        /// <summary>
        /// A battle stop frame for the group (-1 means none) halts monsters until logicFrame
        /// reaches it. Animation speed drops to 0 once on stopping and returns to 1 once on
        /// release, guarded by isSetStop. After that, any state in EntityCanMoveState, frozen
        /// without frozen_immobilize, or an immobilizeFrame still ahead blocks movement.
        /// </summary>
        public bool CanMove() {
            int stopFrame = battlePvpProxy.battleStopFrame[entityData.groupIndex];
            if (stopFrame != -1 && IsMonster()) {
                if (BattleDefine.logicFrame < stopFrame) {
                    if (!isSetStop) {
                        isSetStop = true;
                        SetAnimSpeed(0);
                    }
                    return false;
                }
                else {
                    if (isSetStop) {
                        SetAnimSpeed(1);
                        isSetStop = false;
                    }
                }
            }

            foreach (EntityState i in BattleDefine.EntityCanMoveState) {
                if (stateFlags[(int)i]) {
                    return false;
                }
            }

            if (stateFlags[(int)EntityState.frozen] && !stateFlags[(int)EntityState.frozen_immobilize]) {
                return false;
            }

            if (immobilizeFrame != null && immobilizeFrame > BattleDefine.logicFrame) {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Falls back to the render position when there is no top view, and logs that case when
        /// DebugUtils.IS_DEBUG is set; GetEntityTopPos below does the same.
        /// </summary>
        public virtual Vector3 GetFlyTextPos() {
            if (DebugUtils.IS_DEBUG && entityTop == null) {
                PrintUtils.LogErrorFormat("GetFlyTextPos.这是啥？entityType={0}", entityData.entityType);
            }

            if (entityTop == null) {
                return GetRenderPos();
            }

            return entityTop.GetFlyTextPos();
        }

        public Vector3 GetEntityTopPos() {
            if (DebugUtils.IS_DEBUG && entityTop == null) {
                PrintUtils.LogErrorFormat("GetEntityTopPos.这是啥？entityType={0}", entityData.entityType);
            }

            if (entityTop == null) {
                return GetRenderPos();
            }

            return entityTop.GetUIPos();
        }

        /// <summary>
        /// 获取与其他实体的距离
        /// </summary>
        public int ToEntityDis(BattleBaseEntity entity) {
            // Distance on the XZ plane only, in thousandths, taken from the magnitude of the
            // lastPos difference.
            var otherLastPos = entity.GetPos();
            var disLastPos = lastPos - otherLastPos;
            disLastPos.y = 0;

            return disLastPos.magnitude;
        }

        #region 其他
        /// <summary>
        /// One logic step runs movement, then lifetime, then pruning of locked attack targets.
        /// lifeTime is not cleared here, so Die runs on every step while it stays at or below zero.
        /// </summary>
        public virtual void UpdateLogic(int delta) {
            UpdateMoveLogic(delta);

            // 移除逻辑
            if (lifeTime != null) {
                lifeTime -= delta;
                if (lifeTime <= 0) {
                    Die();
                }
            }
            if (dicLockSelectAttackEntityId != null) {
                // Iterates over a copy so that ids of entities no longer found can be removed,
                // keeping lockSelectAttackEntityNum in step with the set.
                foreach (var entityId in new List<int>(dicLockSelectAttackEntityId)) {
                    BattleBaseEntity entity = battleEntityProxy.GetEntity(entityId);
                    if (entity == null) {
                        dicLockSelectAttackEntityId.Remove(entityId);
                        lockSelectAttackEntityNum--;
                    }
                }
            }
        }

        /// <summary>
        /// The callback is taken and cleared before it runs, so it can start a new move with a new
        /// callback without that one being wiped.
        /// </summary>
        public void ResetMoveStep() {
            moveStep = 0;
            if (noticeMoveComplete) {
                noticeMoveComplete = false;

                System.Action<BattleBaseEntity> callBack = moveCallback;
                moveCallback = null;
                if (callBack != null) {
                    callBack(this);
                }
            }
        }
        #endregion
        #region 表现相关
        /// <summary>
        /// Also toggles the top view's blood state.
        /// </summary>
        public virtual void SetActive(bool flag) {
            if (gameObject != null) {
                gameObject.SetSmartActive(flag);
            }

            if (entityTop != null) {
                entityTop.SetBloodState(flag);
            }
        }

        /// <summary>
        /// Hides the current effects, and the flag makes AddEffect hide later ones too.
        /// </summary>
        public void HideAllEffect() {
            foreach (var v in effectPlays) {
                v.Value.SetActive(false);
            }
            isHideAllEffect = true;
        }

        public virtual int GetOffsetAngle() {
            return BattleDefine.offsetAngle;
        }

        #endregion
        #region 类型判断
        /// <summary>
        /// The role predicates are false in this class; the entity-type predicates below compare
        /// entityData.entityType.
        /// </summary>
        public override bool IsSupport() {
            return false;
        }

        public override bool IsMage() {
            return false;
        }

        public override bool IsWarlock() {
            return false;
        }
        public override bool IsController() {
            return false;
        }

        public override bool IsWarrior() {
            return false;
        }

        public override bool IsSummon() {
            return false;
        }

        public override bool IsArcher() {
            return false;
        }

        public override bool IsHero() {
            return entityData.entityType == EntityType.hero;
        }

        public override bool IsHeroSummonMonster() {
            return entityData.entityType == EntityType.hero_summon;
        }

        public override bool IsMonster() {
            return entityData.entityType == EntityType.monster;
        }

        public override bool IsRoleStrategy() {
            return entityData.entityType == EntityType.role_strategy;
        }

        public override bool IsSummonUnit() {
            return entityData.entityType == EntityType.summon_unit;
        }

        public override bool IsStrategyUnit() {
            return entityData.entityType == EntityType.strategy_unit;
        }

        public bool IsNoAnimStrategyUnit() {
            return entityData.entityType == EntityType.strategy_unit &&
                   !(entityData.subType == EntitySubType.rampart_organ);
        }
        public override bool IsRampartStrategyUnit() {
            return entityData.entityType == EntityType.strategy_unit &&
                   entityData.subType == EntitySubType.rampart_organ;
        }

        public override bool IsConfigSummonMonster() {
            return false;
        }

        public override bool IsSkillTree() {
            return entityData.entityType == EntityType.btree;
        }
        #endregion
        protected virtual void UpdateTransform() {

        }
        protected void SetNameActive() {
            entityTop.SetNameActive();
        }
        public virtual void ChangeHeroExtraDmgFactor(int value) { }

        public void ShowBufferRim() {
        }
        public void HideBufferRim() {
        }
        /// <summary>
        /// Entities stripped by DisableRemove, or flagged isMushroom, cannot be selected.
        /// </summary>
        public bool CanSelect() {
            if (isDisableRemove) {
                return false;
            }
            if (entityData.isMushroom) {
                return false;
            }

            return true;
        }
        public virtual void ShowHitCommon(int x, int y, int z) { }

        public virtual void SetIce() { }
        public virtual void SetPoison() { }
        public virtual void CancelIce() { }

        public virtual void CancelPoison() { }

        /// <summary>
        /// Render queue 3000 is Unity's Transparent queue, and CancelInvisible restores the tpose's
        /// defaultQueue. Both skip strategy units and role strategies.
        /// </summary>
        public void SetInvisible() {
            if (IsStrategyUnit() || IsRoleStrategy()) {
                return;
            }
            if (tpose != null) {
                if (tpose.npcMat) {
                    tpose.npcMat.renderQueue = 3000;
                }
            }
        }

        public void CancelInvisible() {
            if (IsStrategyUnit() || IsRoleStrategy()) {
                return;
            }
            if (tpose != null) {
                if (tpose.npcMat) {
                    tpose.npcMat.renderQueue = tpose.defaultQueue;
                }
            }
        }
        /// <summary>
        /// Models whose EntityInfo.exInfo3 differs from spineTag, or that have no EntityInfo, get
        /// the USESTONECOLOR keyword and "_Gery" 0.8. Spine-tagged models are left as they are, and
        /// CancelInvisibleDead reverses the same split.
        /// </summary>
        public void SetInvisibleDead() {
            var entityInfo = GetEneityInfo();
            if (entityInfo == null || entityInfo.exInfo3 != spineTag) {
                if (tpose != null && tpose.npcMat != null) {
                    tpose.npcMat.EnableKeyword("USESTONECOLOR");
                    tpose.npcMat.SetFloat("_Gery", 0.8f);
                }
            }
        }

        public void CancelInvisibleDead() {
            var entityInfo = GetEneityInfo();
            if (entityInfo == null || entityInfo.exInfo3 != spineTag) {
                if (tpose != null && tpose.npcMat != null) {
                    tpose.npcMat.DisableKeyword("USESTONECOLOR");
                    tpose.npcMat.SetFloat("_Gery", 0f);
                }
            }
        }

        /// <summary>
        /// Spine-tagged models only get "_Gery" 1, while others also get the USESTONECOLOR keyword.
        /// CancelStone reverses this but does nothing once the entity is dead, so a dead entity
        /// keeps the look.
        /// </summary>
        public void SetStone() {
            var entityInfo = GetEneityInfo();
            if (entityInfo != null && entityInfo.exInfo3 == spineTag) {
                if (tpose != null && tpose.npcMat != null) {
                    tpose.npcMat.SetFloat("_Gery", 1f);
                }
            }
            else {
                if (tpose != null && tpose.npcMat != null) {
                    tpose.npcMat.EnableKeyword("USESTONECOLOR");
                    tpose.npcMat.SetFloat("_Gery", 1f);
                }
            }
        }

        public void CancelStone() {
            if (!IsState(EntityState.die)) {
                var entityInfo = GetEneityInfo();
                if (entityInfo != null && entityInfo.exInfo3 == spineTag) {
                    if (tpose != null && tpose.npcMat != null) {
                        tpose.npcMat.SetFloat("_Gery", 0f);
                    }
                }
                else {
                    if (tpose != null && tpose.npcMat != null) {
                        tpose.npcMat.DisableKeyword("USESTONECOLOR");
                        tpose.npcMat.SetFloat("_Gery", 0f);
                    }
                }
            }
        }
        public void SetCloneShow() {
            if (tpose != null) {
                tpose.SetCloneShow(true);
            }
        }
        /// <summary>
        /// A dead entity keeps the clone look.
        /// </summary>
        public void CancelCloneShow() {
            if (!IsState(EntityState.die)) {
                if (tpose != null) {
                    tpose.SetCloneShow(false);
                }
            }
        }

        public virtual void SetShine() {
        }

        public virtual void CancelShine() {
        }
        public virtual void HideBone() {
            if (tpose != null && tpose.renderer != null) {
                tpose.renderer.enabled = false;
            }
        }

        public virtual void ShowBone() {
            if (tpose != null && tpose.renderer != null) {
                tpose.renderer.enabled = true;
            }
        }
        public virtual void HideShadow() {
            if (shadowTrans != null) {
                foreach (var st in shadowTrans) {
                    st.SetSmartActive(false);
                }
            }
        }

        public virtual void ShowShadow() {
            if (shadowTrans != null) {
                foreach (var st in shadowTrans) {
                    st.SetSmartActive(true);
                }
            }
        }
        //死亡特效播放
        public virtual void ShowDieEffect() {
        }

        /// <summary>
        /// Summons listed in IsKingSummon only store the parent. For others, passing null records
        /// skillId as parentSkillId. Passing a parent while one is set, with a summon-die entry for
        /// the group, a nonzero logicFrame and a recorded skill, checks (logicFrame - frame) * 66
        /// against the entry's "value"; within it, the old parent's skill cooldown is updated by
        /// "reduceValue". The new parent is stored last, so the check reads the old one.
        /// </summary>
        public void SetSummonParentEntity(BattleBaseEntity parentEntity, int skillId = 0) {
            if (!BattleDefine.IsKingSummon.ContainsKey(entityData.baseId)) {
                if (parentEntity != null) {
                    // 召唤师的召唤冷却
                    var info = battleHeroEchoAttributeCtrl.GetSummonDieCD(entityData.groupIndex);
                    if (info != null && summonParentEntity != null && BattleDefine.logicFrame != 0) {
                        if (parentSkillId != 0) {

                            int time = ConfigUtils.GetParamInt(info, "value");
                            if ((BattleDefine.logicFrame - frame) * 66 <= time) {
                                var skill = summonParentEntity.GetSkillById(parentSkillId);
                                int number = ConfigUtils.GetParamInt(info, "reduceValue");
                                skill.UpdateCoolingTime(number);
                            }
                        }
                    }
                }
                else {
                    parentSkillId = skillId;
                }
            }
            summonParentEntity = parentEntity;
        }

        public BattleBaseEntity GetSummonParentEntity() {
            return summonParentEntity;
        }

        public List<BattleBaseEntity> GetSummonChildEntitys() {
            return summonChildEntitys;
        }

        public void AddSummonChildEntity(BattleBaseEntity summonEntity) {
            if (summonChildEntitys == null) {
                summonChildEntitys = new List<BattleBaseEntity>();
            }

            summonChildEntitys.Add(summonEntity);
        }

        public void RemoveSummonEntity(BattleBaseEntity summonEntity) {
            if (summonChildEntitys != null) {
                for (int i = 0; i < summonChildEntitys.Count; i++) {
                    if (summonChildEntitys[i].entityData.id == summonEntity.entityData.id) {
                        summonChildEntitys.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Interrupts a running rel cast, and unless isRemove is set, also flags AI 1005 for
        /// removal.
        /// </summary>
        public void BreakAllSkill(bool isRemove = false) {
            // 被中断的实体如果在执行rel施法，停止施法
            if (IsState(EntityState.rel_skill)) {
                int oldSkillId = GetStateInt(EntityState.rel_skill);
                var oldSkill = GetSkillById(oldSkillId);
                if (oldSkill != null) {
                    oldSkill.RelBreak();
                }
            }

            if (!isRemove && ExistAI(1005)) {
                GetAI(1005).SetRemove(true);
            }
        }
        /// <summary>
        /// 当该状态计数从0变为1时触发事件
        /// </summary>
        /// <param name="type"></param>
        public void AddSpecTypeCount(BuffDefine.SpecType type) {
            // Only a count going from 0 to 1 raises the change event and OnHit. specBuffCount
            // starts with eight spec types, and any other type makes the indexer throw.
            if (specBuffCount == null) {
                return;
            }
            int oldValue = specBuffCount[type];
            specBuffCount[type] = oldValue + 1;
            if (oldValue == 0) {
                battleEventCtrl.OnMonsterSpecTypeChange(type);
                battleMonsterSpecTypeCtrl.OnHit(type, this);
            }
        }
        /// <summary>
        /// 当该状态计数从1变为0时触发事件
        /// </summary>
        /// <param name="type"></param>
        public void SubSpecTypeCount(BuffDefine.SpecType type) {
            // The count floors at 0, and the events fire whenever the result is 0, including when
            // it was already 0.
            if (specBuffCount == null) {
                return;
            }
            int oldValue = math.max(specBuffCount[type] - 1, 0);
            specBuffCount[type] = oldValue;
            if (oldValue == 0) {
                battleEventCtrl.OnMonsterSpecTypeChange(type);
                battleMonsterSpecTypeCtrl.OnDispel(type, this);
            }
        }

        /// <summary>
        /// resultType 0 is never immune. The immune state absorbs one check and is consumed, while
        /// immune spec types and lock_hp block without being consumed.
        /// </summary>
        public bool IsImmune(BuffDefine.BuffType resultType, BuffDefine.SpecType specType) {

            if (resultType == 0) {
                return false;
            }
            if (IsState(EntityState.immune)) {
                ClearState(EntityState.immune);
                return true;
            }
            if (immuneSpecType != null && immuneSpecType.ContainsKey(specType)) {
                return true;
            }

            if (IsState(EntityState.lock_hp)) {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Reference-counted per spec type: each true adds one, each false subtracts one, and the
        /// entry disappears at 0 or below.
        /// </summary>
        public void SetImmuneSpecType(BuffDefine.SpecType type, bool flag) {
            if (immuneSpecType == null) {
                immuneSpecType = new Dictionary<BuffDefine.SpecType, int>();
            }
            if (immuneSpecType.ContainsKey(type) == false) {
                immuneSpecType[type] = 0;
            }
            if (flag) {
                immuneSpecType[type] = immuneSpecType[type] + 1;
            }
            else {
                immuneSpecType[type] = immuneSpecType[type] - 1;
            }
            if (immuneSpecType[type] <= 0) {
                immuneSpecType.Remove(type);
            }
        }

        public int GetSummonEntityCount() {
            return summonChildEntitys.Count;
        }

        /// <summary>
        /// Replaces the whole set with the given types.
        /// </summary>
        public void SetSpecImmuneType(int[] type) {
            SpecImmuneType = new HashSet<BuffDefine.BuffType>();

            foreach (int typeId in type) {
                SpecImmuneType.Add((BuffDefine.BuffType)typeId);
            }
        }

        public UnityEngine.Transform GetSpineTransform() {
            if (CheckQuadModel() && tpose.renderer != null) {
                return tpose.renderer.transform;
            }

            return null;
        }

        /// <summary>
        /// Without a loaded tpose the skin id is only remembered in changeSkinId, and skinId
        /// changes only when the skin is applied.
        /// </summary>
        public void ChangeSkins(int skinId) {
            if (tpose != null && tpose.IsLoaded()) {
                tpose.ChangeSkins(skinId);
                this.skinId = skinId;
            }
            else {
                SetChangeSkins(skinId);
            }
        }

        public void SetChangeSkins(int skinId) {
            changeSkinId = skinId;
        }

        /// <summary>
        /// Per-skill parts in skillFixAttr support only Mult and Add. Other types change nothing
        /// but still trigger the recalculation below. GetTotalAttr applies these parts to atk_speed
        /// for that skill.
        /// </summary>
        public void ChangeSkillFixAttr(int skillId, string attrName, int changeValue, AttrType attrChangeType) {
            if (!skillFixAttr.TryGetValue(skillId, out var attrs)) {
                attrs = new Dictionary<string, int>();
                skillFixAttr[skillId] = attrs;
            }

            if (attrChangeType == AttrType.Mult) {
                string multAttrName = BattleDefine.MultAttrName.Dict[attrName];
                attrs.TryGetValue(multAttrName, out int multValue);
                attrs[multAttrName] = multValue + changeValue;
            }
            else if (attrChangeType == AttrType.Add) {
                string addAttrName = BattleDefine.AddAttrName.Dict[attrName];
                attrs.TryGetValue(addAttrName, out int addValue);
                attrs[addAttrName] = addValue + changeValue;
            }

            // 移速变化重新计算动画速度
            if (BattleDefine.MoveSpeedAttrName.Contains(attrName)) {
                CalMoveAnimSpeed();
            }
            // 伤害、攻速、移速或移动力变化通知所有技能更改
            else if (BattleDefine.AtkSpeedAttrName.Contains(attrName)) {
                foreach (var skill in actionSkills.Items()) {
                    skill.CalWaitTime(false);
                }
            }
        }

        /// <summary>
        /// A missing skill gives zeros. The name maps must hold attrName, or the lookup throws.
        /// </summary>
        private void GetSkillFixAttr(int skillId, string attrName, out int addAttr, out int multAttr) {
            bool ret = skillFixAttr.TryGetValue(skillId, out var attrs);
            if (!ret) {
                addAttr = 0;
                multAttr = 0;
                return;
            }

            string addAttrName = BattleDefine.AddAttrName.Dict[attrName];
            ret = attrs.TryGetValue(addAttrName, out addAttr);
            addAttr = ret ? addAttr : 0;

            string multAttrName = BattleDefine.MultAttrName.Dict[attrName];
            ret = attrs.TryGetValue(multAttrName, out multAttr);
            multAttr = ret ? multAttr : 0;
        }

        public void SetDmgTypeHitFrame(HeroDmgType dmgType) {
            dicDmgTypeHitFrame[dmgType] = BattleDefine.logicFrame;
        }
        /// <summary>
        /// Reads with the indexer, so a damage type that was never recorded throws.
        /// </summary>
        public int GetDmgTypeHitFrame(HeroDmgType dmgType) {
            return dicDmgTypeHitFrame[dmgType];
        }
        public void SetSkillTriggerFrame(int skillId) {
            dicSkillTriggerFrame[skillId] = BattleDefine.logicFrame;
        }
        public int GetSkillTriggerFrame(int skillId) {
            bool ret = dicSkillTriggerFrame.TryGetValue(skillId, out int triggerFrame);
            return ret ? triggerFrame : 0;
        }
        /// <summary>
        /// Counts distinct healers since the last reset. The first call creates the record with num
        /// 0, and later a new id raises num. isUpdateFrame resets num to 0 and restarts the id set
        /// with the current id. For example, A gives 0, B gives 1, A again stays at 1, and C with
        /// isUpdateFrame gives 0 with the set {C}.
        /// </summary>
        public void ChangeLastHealInfo(bool isUpdateFrame, int entityId) {
            if (lastHealInfo == null) {
                lastHealInfo = new HealInfo();
                lastHealInfo.dicEntitiIds = new Dictionary<int, bool>();
                lastHealInfo.dicEntitiIds.Add(entityId, true);
                lastHealInfo.num = 0;
                lastHealInfo.frame = BattleDefine.logicFrame;
            }
            else {
                if (!lastHealInfo.dicEntitiIds.TryGetValue(entityId, out bool state) || !state) {
                    lastHealInfo.num += 1;
                }
                lastHealInfo.frame = BattleDefine.logicFrame;
                if (isUpdateFrame) {
                    lastHealInfo.num = 0;
                    lastHealInfo.dicEntitiIds = new Dictionary<int, bool>();
                }
                lastHealInfo.dicEntitiIds[entityId] = true;
            }
        }
        public HealInfo GetLastHealInfo() {
            return lastHealInfo;
        }

        /// <summary>
        /// Writes each skill's entries as k.name,v.value; pairs inside brackets, with a comma after
        /// each skill.
        /// </summary>
        public string DumpFixAttrBySkill() {
            StringBuilder sb = new StringBuilder();
            
            foreach (var v in skillFixAttr) {
                int skillId = v.Key;
                var oneAttr = v.Value;
                sb.Append("skillId[");
                foreach (var s in oneAttr) {
                    string key = s.Key;
                    int value = s.Value;
                    sb.AppendFormat("k.{0},v.{1};", key, value);
                }
                sb.Append("],");
            }

            return sb.ToString();
        }
        /// <summary>
        /// Death is driven by creating buff 210000 with the last argument true.
        /// </summary>
        public virtual void Die() {
            BuffBase.Create(210000, this, null, true);
        }

        public virtual void HideEffect() {
        }

        public virtual void SetHitTime() {
        }

        public virtual void ChangeTpose(int modelId, int skinId, int animId, int effectId) {

        }
        public virtual void AddControlBuff(BuffBase buff) { }
        public virtual void RemoveControlBuff(int buffId, int id) { }

        public virtual void SetSkillCertainCrit(int skillId, bool flag) { }
        public virtual void ChangeSkillSpendCrit(int skillId, int value) { }
        public virtual void ChangeTargetEntityStateAppendCrit(int state, int value) { }
        public virtual void ChangeTargetEntityStateAppendCritPermilRatio(int state, int value) { }
        public virtual void ChangeTargetEntityBuffStateAppendCrit(int state, int value) { }
        public virtual void SetChangeTposeData(ChangeTposeDataParam data) { }
        public virtual int GetPosionOverlay() { return 0; }

        public virtual bool NeedPlayDieAnim() { return false; }

        public virtual void SetLastingTime(int lastingTime) { }

        public void SetLifeTime(int time) {
            lifeTime = time;
        }
        public void SetMaxTime(int time) {
            maxLifeTime = time;
        }
        public bool IsLifeTimeOut() {
            bool timeout = false;
            if (lifeTime != null) {
                timeout = lifeTime <= 0;
            }
            return timeout;
        }

        public virtual bool IsRealRampart() { return false; }

        /// <summary>
        /// Groups attack entities by spine id, creating the map and each list on first use.
        /// </summary>
        public void AddFlySpineEntity(int spineId, BattleBaseAtkEntity entity) {
            if (dicFlySpineIdAryEntity == null) {
                dicFlySpineIdAryEntity = new Dictionary<int, List<BattleBaseAtkEntity>>();
            }
            if (dicFlySpineIdAryEntity.ContainsKey(spineId)) {
                dicFlySpineIdAryEntity[spineId].Add(entity);
            }
            else {
                dicFlySpineIdAryEntity[spineId] = new List<BattleBaseAtkEntity> { entity };
            }
        }
        /// <summary>
        /// A miss returns a new empty list that is not stored, so adding to it has no effect on
        /// this entity.
        /// </summary>
        public List<BattleBaseAtkEntity> GetFlySpineEntitys(int spineId) {
            if (dicFlySpineIdAryEntity == null || !dicFlySpineIdAryEntity.ContainsKey(spineId)) {
                return new List<BattleBaseAtkEntity>();
            }
            return dicFlySpineIdAryEntity[spineId];
        }

        public void RemoveFlySpineEntitysByEntity(int spineId, BattleBaseAtkEntity entity) {
            if (dicFlySpineIdAryEntity == null) return;
            if (!dicFlySpineIdAryEntity.TryGetValue(spineId, out var entitys)) return;
            for (int i = 0; i < entitys.Count; ++i) {
                if (entitys[i].entityData.id == entity.entityData.id) {
                    entitys.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Flags every entity of the group for removal and drops the group.
        /// </summary>
        public void RemoveFlySpineEntitysBySpineID(int spineId) {
            if (dicFlySpineIdAryEntity == null) return;
            if (!dicFlySpineIdAryEntity.TryGetValue(spineId, out var entitys)) return;
            foreach (var entity in entitys) {
                entity.SetRemove(true, true);
            }

            dicFlySpineIdAryEntity.Remove(spineId);
        }

        /// <summary>
        /// Flags all grouped entities for removal and drops the whole map; AddFlySpineEntity
        /// re-creates it when needed.
        /// </summary>
        public void ClearFlySpineEntitys() {
            if (dicFlySpineIdAryEntity == null) return;
            foreach (var v in dicFlySpineIdAryEntity) {
                foreach (BattleBaseAtkEntity entity in v.Value) {
                    entity.SetRemove(true, true);
                }
            }
            dicFlySpineIdAryEntity = null;
        }

        public virtual VInt3 GetHeroPos() {
            return GetPos();
        }

        private void GetSkillExtraAtkSpeed(int skillId, out int addValue, out int multValue, out int perMilValue) {
            if (dicSkillExtraAtkSpeed.TryGetValue(skillId, out var value)) {
                addValue = value.addValue;
                multValue = value.multValue;
                perMilValue = value.perMilValue;
            }
            else {
                addValue = 0;
                multValue = 0;
                perMilValue = 0;
            }
        }

        /// <summary>
        /// Creates a zeroed entry on first use, adds the nonzero deltas, and makes every action
        /// skill recompute its wait time.
        /// </summary>
        public void ChangeSkillExtraAtkSpeed(int skillId, int addValue, int multValue, int perMilValue = 0) {
            if (!dicSkillExtraAtkSpeed.TryGetValue(skillId, out var value)) {
                value = new SkillExtraAtkSpeedElement { addValue = 0, multValue = 0, perMilValue = 0 };
                dicSkillExtraAtkSpeed[skillId] = value;
            }

            if (addValue != 0) {
                value.addValue += addValue;
            }
            if (multValue != 0) {
                value.multValue += multValue;
            }
            if (perMilValue != 0) {
                value.perMilValue += perMilValue;
            }

            foreach (var skill in actionSkills.Items()) {
                skill.CalWaitTime(false);
            }
        }

        /// <summary>
        /// The cooling time factor defaults to 1000, and changes add to it; skill 40700 ignores
        /// changes.
        /// </summary>
        public int GetSkillCoolingTimeFactor(int skillId) {
            bool ret = dicSkillCoolingTimeFactor.TryGetValue(skillId, out int value);
            value = ret ? value : 1000;
            return value;
        }

        public void ChangeSkillCoolingTimeFactor(int skillId, int value) {
            if (skillId == 40700) {
                return;
            }

            int oldValue = GetSkillCoolingTimeFactor(skillId);
            oldValue += value;
            dicSkillCoolingTimeFactor[skillId] = oldValue;
        }

        public virtual void ChangeSkillExtraDmgFactorWithAR(int skillId, int value) {
            int oldValue = GetSkillExtraDmgFactor(skillId);
            oldValue += value;
            dicSkillExtraDmgFactor[skillId] = oldValue;
        }

        /// <summary>
        /// 值为负数为额外成比例伤害
        /// </summary>
        public virtual void ChangeSkillExtraDmgFactor(int skillId, int value) {
            // Defaults to 1000. The listed skills add value directly. Other skills add nonnegative
            // values, while a negative value scales the factor: 1200 with -200 becomes
            // CalPerMilValue(1200, 800), which is 960 read as per mille.
            int oldValue = GetSkillExtraDmgFactor(skillId);
            if (skillId == 13003 || skillId == 10900 || skillId == 10901 || skillId == 50001 || skillId == 50203 || skillId == 40701) {
                // 神风 阔背的 增伤是直接相加不是乘法
                oldValue += value;
            }
            else {
                if (value >= 0) {
                    oldValue += value;
                }
                else {
                    oldValue = BattleHelper.CalPerMilValue(oldValue, 1000 + value);
                }
            }

            dicSkillExtraDmgFactor[skillId] = oldValue;
        }

        public virtual int GetSkillExtraDmgFactor(int skillId) {
            bool ret = dicSkillExtraDmgFactor.TryGetValue(skillId, out int value);
            value = ret ? value : 1000;
            return value;
        }
        public void ChangeSkillCritDmgFactor(int skillId, int value) {
            int oldValue = GetSkillCritDmgFactor(skillId);
            oldValue += value;
            dicSkillCritDmgFactor[skillId] = oldValue;
        }

        /// <summary>
        /// The crit factor defaults to 0, the total factor to 1000 and the replace factor to 0;
        /// replace values overwrite rather than add.
        /// </summary>
        public int GetSkillCritDmgFactor(int skillId) {
            bool ret = dicSkillCritDmgFactor.TryGetValue(skillId, out int value);
            value = ret ? value : 0;
            return value;
        }

        public virtual void ChangeSkillTotalDmgFactor(int skillId, int value) {
            int oldValue = GetSkillTotalDmgFactor(skillId);
            oldValue += value;
            dicSkillTotalDmgFactor[skillId] = oldValue;
        }

        public virtual int GetSkillTotalDmgFactor(int skillId) {
            bool ret = dicSkillTotalDmgFactor.TryGetValue(skillId, out int value);
            value = ret ? value : 1000;
            return value;
        }

        public void ChangeSkillReplaceDmgFactor(int skillId, int value) {
            dicSkillReplaceDmgFactor[skillId] = value;
        }

        public int GetSkillReplaceDmgFactor(int skillId) {
            bool ret = dicSkillReplaceDmgFactor.TryGetValue(skillId, out int value);
            value = ret ? value : 0;
            return value;
        }

        /// <summary>
        /// At most 5 targets can be locked. Returns true when the id is already locked or newly
        /// added, and false when the limit is reached or when releasing. UpdateLogic drops ids of
        /// entities that no longer exist.
        /// </summary>
        public bool SetLockSelectAttackEntityId(int entityId, bool flag) {
            if (dicLockSelectAttackEntityId == null) {
                dicLockSelectAttackEntityId = new HashSet<int>();
                lockSelectAttackEntityNum = 0;
            }
            if (flag) {
                if (dicLockSelectAttackEntityId.Contains(entityId)) {
                    return true;
                }

                if (!dicLockSelectAttackEntityId.Contains(entityId) && lockSelectAttackEntityNum < 5) {
                    dicLockSelectAttackEntityId.Add(entityId);
                    lockSelectAttackEntityNum++;
                    return true;
                }
            }
            else {
                if (dicLockSelectAttackEntityId.Contains(entityId)) {
                    dicLockSelectAttackEntityId.Remove(entityId);
                    lockSelectAttackEntityNum--;
                }
            }

            return false;
        }

        /// <summary>
        /// Requires headTrans to be cached.
        /// </summary>
        public float GetheadTransLocalScaleX() {
            return headTrans.localScale.x;
        }
        #region IRender
        /// <summary>
        /// 返回单位阵营
        /// </summary>
        /// <returns></returns>
        public override EntityGroup GetGroup() {
            return entityData.group;
        }

        /// <summary>
        /// 返回单位类型
        /// </summary>
        /// <returns></returns>
        public override EntityType GetEntityType() {
            return entityType;
        }

        /// <summary>
        /// 返回单位子类型
        /// </summary>
        /// <returns></returns>
        public override EntitySubType GetEntitySubType() {
            return entitySubType;
        }

        /// <summary>
        /// 返回单位的id
        /// </summary>
        /// <returns></returns>
        public override int GetEntityId() {
            return entityId;
        }

        /// <summary>
        /// 返回单位的配置表id
        /// </summary>
        /// <returns></returns>
        public override int GetBaseId() {
            return baseId;
        }
        /// <summary>
        /// 返回阵营序号
        /// </summary>
        /// <returns></returns>
        public override int GetGroupIndex() {
            return groupIndex;
        }

        /// <summary>
        /// 返回entitydata
        /// </summary>
        /// <returns></returns>
        public override EntityData GetBaseEntityData() {
            return entityData;
        }
        #endregion

        /// <summary>
        /// True while any AI, buff or passive remains.
        /// </summary>
        public bool IsNoClean() {
            if (aiDict.Count > 0 || buffList.Count > 0 || dicPassive.Count > 0) {
                return true;
            }
            return false;
        }

        public virtual void OnMoveComplete(BattleBaseEntity entity) {

        }
        /// <summary>
        /// Subclasses reaching GetEneityInfo must override this, because the base throws with
        /// gameObject's name.
        /// </summary>
        public virtual object GetConfig() {
            throw new Exception(string.Format("此Entity[{0}]暂未实现GetConfig方法，如有需要请实现", gameObject.name));
        }

        protected static VInt3 updateForwardV31 = new VInt3(0, 0, 0);
        protected static VInt3 updateForwardV32 = new VInt3(0, 0, 0);
        protected static VInt3 updateForwardV33 = new VInt3(0, 0, 0);
        protected static VInt3 updateForwardV34 = new VInt3(0, 0, 0);
        /// <summary>
        /// Static scratch vectors for RotateToPos, shared by all entities; they are taken from the
        /// VInt3 pool and never returned.
        /// </summary>
        protected static VInt3 rotateToPosV31 = VInt3.Pop(0, 0, 0);
        protected static VInt3 rotateToPosV32 = VInt3.Pop(0, 0, 0);

        public virtual void OnUpdate(float delta, float frameLerp, int intDelta) { }

        public virtual void OnInitComplete() { }

        public virtual void OnBattleOver() { }

        public EntityData entityData;

        /// <summary>
        /// Per-entity multiplier that every stored attribute value carries.
        /// </summary>
        public long encryptMultNum;

        public int frame;

        public GameObject gameObject;

        protected Animator animator;
        protected Animator subAnimator;

        public Transform transform;
        public Transform tposeTransform;
        protected GameObject tposeRoot;
        protected Vector3 tposeTransformForward;
        protected Vector3 tposeTransformPos;

        /// <summary>
        /// Logical positions in thousandths: lastPos is the committed position and targetPos the
        /// move goal. frameTargetPos is the end of the current step, and renderPos the interpolated
        /// display position between lastPos and frameTargetPos.
        /// </summary>
        public VInt3 lastPos = VInt3.Pop(0, 0, 0);
        public VInt3 targetPos = VInt3.Pop(0, 0, 0);

        public VInt3 frameTargetPos = VInt3.Pop(0, 0, 0);
        public VInt3 renderPos = VInt3.Pop(0, 0, 0);

        public Vector3 tposeOffsetPos = new Vector3(0, 0, 0);

        public VInt3 forward = VInt3.Pop(0, 0, 0);

        /// <summary>
        /// Tilt quaternion built in the constructor.
        /// </summary>
        protected Quaternion renderQuat;

        public string playAnimName = "stand";

        public GameObject bound;
        protected string boundPoolKey;


        public bool isMovable = true;

        protected bool canMove = true;

        protected bool isHoleMove = true;

        protected bool isMove;
        protected bool isUpdateRenderRotate;
        protected System.Action<BattleBaseEntity> moveCallback;
        protected bool noticeMoveComplete;


        protected Transform forwardTrans;




        /// <summary>
        /// Action skills; skillPrioritys maps priority to id so that no two skills share a
        /// priority.
        /// </summary>
        public SkillList actionSkills = new SkillList();
        protected FifoMap<int, GeometryPassiveSkill> pasvSkills = new FifoMap<int, GeometryPassiveSkill>();
        protected Dictionary<int, int> skillPrioritys = new Dictionary<int, int>();

        /// <summary>
        /// Parameter of each active state.
        /// </summary>
        protected Dictionary<EntityState, object> states = new Dictionary<EntityState, object>();
        /// <summary>
        /// Presence flag per state, indexed by (int)EntityState and sized for state values 0..99.
        /// </summary>
        protected bool[] stateFlags = new bool[100];


        protected Dictionary<int, AIBase> aiDict = new Dictionary<int, AIBase>();
        public FifoMap<int, BuffBase> buffList = new FifoMap<int, BuffBase>();
        public FifoMap<int, Passive> dicPassive = new FifoMap<int, Passive>();

        /// <summary>
        /// Callbacks waiting for the tpose to load.
        /// </summary>
        protected List<System.Action> tposeLoadedCb = new List<System.Action>();

        //待删除的源buff
        public FifoMap<int, BuffBase> sourceBuffList = new FifoMap<int, BuffBase>();

        /// <summary>
        /// Effects currently playing, keyed by effect id; __delete moves them into hitEffects.
        /// </summary>
        public Dictionary<int, EffectBase> effectPlays = new Dictionary<int, EffectBase>();
        protected List<EffectBase> hitEffects = new List<EffectBase>();

        /// <summary>
        /// Route position: gridIndex is the index along the current route and remainGridIndex the
        /// grids left, both recomputed by EnterNewGrid.
        /// </summary>
        public int gridIndex = 1;
        public int remainGridIndex = 999;

        protected Dir atkDir = Dir.up;

        public float animSpeed = 1;
        float playAnimSpeed = 1;

        protected float moveAnimSpeed = 1;

        public Dir targetDir = Dir.up;
        protected VInt3 targetVIntDir = VInt3.Pop();

        /// <summary>
        /// Facing in whole degrees, kept within -179..180.
        /// </summary>
        protected int forwardAngle;
        /// <summary>
        /// Scales in thousandths, where 1000 is unit scale.
        /// </summary>
        public int curScale = 1000;
        public int targetScale = 1000;
        protected int scaleSpeed;

        protected List<BattleBaseEntity> summonChildEntitys = new List<BattleBaseEntity>();

        private Dictionary<int, Dictionary<string, int>> skillFixAttr =
            new Dictionary<int, Dictionary<string, int>>();
        /// <summary>
        /// Per asset id, the queue of effects that share one loaded instance; see AddEffect.
        /// </summary>
        private Dictionary<int, FifoMap<int, EffectBase>> dicAssetIdSingleEffects =
            new Dictionary<int, FifoMap<int, EffectBase>>();

        private Dictionary<HeroDmgType, int> dicDmgTypeHitFrame = new Dictionary<HeroDmgType, int>();
        private Dictionary<int, int> dicSkillTriggerFrame = new Dictionary<int, int>();

        public Dictionary<int, SkillExtraAtkSpeedElement> dicSkillExtraAtkSpeed =
            new Dictionary<int, SkillExtraAtkSpeedElement>();
        public Dictionary<int, int> dicSkillCoolingTimeFactor = new Dictionary<int, int>();
        public Dictionary<int, int> dicSkillExtraDmgFactor = new Dictionary<int, int>();
        public Dictionary<int, int> dicSkillTotalDmgFactor = new Dictionary<int, int>();
        public Dictionary<int, int> dicSkillCritDmgFactor = new Dictionary<int, int>();
        public Dictionary<int, int> dicSkillReplaceDmgFactor = new Dictionary<int, int>();

        protected BattleBaseEntity summonParentEntity;
        protected int parentSkillId;

        private Dictionary<EntityState, int> dicRoleStateNum = new Dictionary<EntityState, int>();

        public PrimitiveFifoMap<int, int> hitEntitys; // 命中的entity

        /// <summary>
        /// Grid index thresholds for AddAtkRampartSkill: [0] for normal battles, [1] for cooperate
        /// battles.
        /// </summary>
        protected int[] checkAddAtkRampartGrids = new int[] {
            82, 185
        };

        /// <summary>
        /// Caps applied by GetTotalAttr.
        /// </summary>
        public Dictionary<string, int> attrMaxValue =
            new Dictionary<string, int> {
                { Attr.move_speed, 3000 },
                { Attr.atk_speed, 5000 }
            };
        /// <summary>
        /// Floors applied by GetTotalAttr; move_speed's floor is also the speed of a paralysed
        /// entity.
        /// </summary>
        public Dictionary<string, int> attrMinValue =
            new Dictionary<string, int> {
                { Attr.move_speed, 100 },
                { Attr.atk_speed, 100 },
            };

        public int specImmunePro;

        public Dictionary<string, DynamicValueInfo> nodeParam;

        /// <summary>
        /// Buff counts per spec type. Only these eight keys exist, and __delete nulls the
        /// dictionary.
        /// </summary>
        protected Dictionary<BuffDefine.SpecType, int> specBuffCount = new Dictionary<BuffDefine.SpecType, int> {
            { BuffDefine.SpecType.poison, 0},
            { BuffDefine.SpecType.slowDown, 0},
            { BuffDefine.SpecType.vulnerability, 0},
            { BuffDefine.SpecType.firing, 0},
            { BuffDefine.SpecType.frozen, 0},
            { BuffDefine.SpecType.paralysis, 0},
            { BuffDefine.SpecType.dizziness, 0},
            { BuffDefine.SpecType.charm, 0}
        };

        public float shadowPosZ = 0;//影子z轴偏移

        /// <summary>
        /// Cached true result of CheckQuadModel.
        /// </summary>
        protected bool isQuadModel;

        public float tposeOffsetZ = 0;//补偿偏移

        private List<BattleBaseEntity> subAtkEntityList;

        //节点相关的缓存
        protected Transform nodeTrans;
        protected Transform chestTrans;
        protected Transform footTrans;
        protected Transform headTrans;


        /// <summary>
        /// 升高相关
        /// </summary>
        protected int? changeHeightTime = null;
        /// <summary>
        /// changeHeightTime counts down the whole lift; changeHeightFallTime is the extra window
        /// after it before levitate clears.
        /// </summary>
        protected int? changeHeightFallTime = null;
        protected int changeHeightDownSpeed = 0;
        protected bool isChangeForward = false;
        /// <summary>
        /// Cached chest local offset for GetRenderChestPos.
        /// </summary>
        private Vector3? rendererChestVec; // 本地胸部坐标
        public bool isAddAtkRampart;
        protected bool isChangeHeight;
        public float? lifeTime = null;

        protected int changeSkinId = 0;

        protected Dictionary<string, System.Object> changeHeightBuffParam;

        private HashSet<BuffDefine.BuffType> SpecImmuneType;
        public int modelId;
        public int skinId;
        public int animId;
        public bool isHeroPlatform;
        public bool bdMoveSpeed;

        public int atkEntityId;
        public int playStandAnimLogicFrame;
        /// <summary>
        /// Shared service references, filled by OnLuaReload.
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
        protected static BattleProfilerCtrl battleProfilerCtrl;
        protected static BattleAiCtrl battleAiCtrl;
        protected static BattleEnterCtrl battleEnterCtrl;
        protected static BattleAttrChangeCtrl battleAttrChangeCtrl;
        protected static BattleRogueCtrl battleRogueCtrl;
        protected static BattleFrameActionCtrl battleFrameActionCtrl;
        protected static BattleReportCtrl battleReportCtrl;
        protected static BattleResultProxy battleResultProxy;
        protected static BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;
        protected static BattleGuildChallengeCtrl battleGuildChallengeCtrl;
        protected static BattleReduceHpCtrl battleReduceHpCtrl;
        protected static BattleLiveHeroDataCtrl battleLiveHeroDataCtrl;
        protected static BattleTowerCtrl battleTowerCtrl;


        public bool removed;

        public string lastFlySpineAnimName;
        public string loadedAnimName;  //传入的动作名可能不准确，用于校对播放速度

        public int arcFlyMode;

        public int lastFlySpineSoundId;
        public bool manualControlAnim;
        public bool isAttrBugHero;
        public bool isHideAllEffect;


        /// <summary>
        /// Kept equal to the number of ids in dicLockSelectAttackEntityId.
        /// </summary>
        protected int lockSelectAttackEntityNum = 0;

        /// <summary>
        /// 怪物升高
        /// </summary>
        private ChangeHeightData changeHeightData;
        /// <summary>
        /// Turning state: lastRotate accumulates the applied degrees, and targetRotate is the angle
        /// still to turn in UpdateMoveRender.
        /// </summary>
        protected float lastRotate;
        protected float targetRotate;

        public bool isSuicide;
        public bool isDisableRemove = false;

        /// <summary>
        /// rotationQuat is the model rotation (tilt plus yaw after InitRotate); forwardQuat is the
        /// yaw alone, applied to forwardTrans.
        /// </summary>
        public Quaternion rotationQuat;
        public Quaternion forwardQuat;

        public int? leftComboNum = null;

        public int beFollowMoveCount = 0;

        protected List<int> changeHeightBuffIds;

        public float maxLifeTime;
        protected bool tposeLoaded;

        protected Dictionary<int, List<BattleBaseAtkEntity>> dicFlySpineIdAryEntity;
        public BaseEntityTopView entityTop;

        public int lastGrid;
        public int nextGrid;

        protected int lastTargetGrid;

        public int normalAtkTargetId;

        public Dir lastMoveDir;
        protected Dir nextMoveDir;
        protected Transform[] shadowTrans;


        protected int atkIntervalTime = 0;

        protected HashSet<int> dicLockSelectAttackEntityId;//攻击目标id
        protected Vector3 rendererVec;
        public bool dieCaseTimeout;
        private HealInfo lastHealInfo;
        public int? immobilizeFrame = null;
        /// <summary>
        /// Overrides entityData.rotateSpeed for a smooth turn and is cleared when targetRotate
        /// reaches 0.
        /// </summary>
        protected float? tempRotateSpeed;
        /// <summary>
        /// When set, DeleteObject resets the model transforms to unit scale.
        /// </summary>
        protected bool changeScale;
        /// <summary>
        /// Time accumulated since the last ResetMoveStep, measured against 66 for the render lerp.
        /// </summary>
        protected int moveStep = 0;

        public BaseTpose tpose;
        protected BaseTpose subTpose;

        public int initSkinId;
        /// <summary>
        /// Whether CanMove has paused the animation for the battle stop frame.
        /// </summary>
        bool isSetStop = false;

        public List<BattleRampartStrategyEntity> parentStrategys;

        /// <summary>
        /// Immune spec types with their reference counts.
        /// </summary>
        protected Dictionary<BuffDefine.SpecType, int> immuneSpecType;

        /// <summary>
        /// Ground height used for level moves and teleports.
        /// </summary>
        public int posY;

        public float renPosY;

        protected string dumpStr;
        /// <summary>
        /// Cached charm speed config, shared by all entities.
        /// </summary>
        private static List<int> charmSpeedConfig;
        protected VInt3 tempTposeOffsetPos;
    }
}
