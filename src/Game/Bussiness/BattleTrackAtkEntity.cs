/*
 * Drives a projectile that starts at or in front of its caster, flies toward a target position
 * with its height locked, and hits entities found around its current position as it goes. Create
 * reads the skill's parameters, builds the effect object and starts the outbound move. UpdateLogic
 * then runs once per tick: it handles pending removal, the cancel check, the start delay,
 * movement, the border clamp, the hit check in Attack, speed changes and time-based arrival.
 * OnMoveComplete steps through two legs: out to the target, then back to the caster when isReturn
 * is set, or removal otherwise. Skill ids 40101, 40102, 40103 and 40107 take an extra branch with
 * slow-down, stop, split and return handling that shares the hit counters and attack timers.
 */
using System.Collections.Generic;
using Game.Logic;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// Per-projectile state. Most fields are filled from skill parameters in Create and changed
    /// tick by tick by UpdateLogic, Attack and the universe-ring helpers.
    /// </summary>
    public class BattleTrackAtkEntity : BattleBaseAtkEntity
    {
        /// <summary>
        /// distance mode finishes when the move callback fires, and time mode finishes when flyTime
        /// runs out. Create replaces this default from the "targetMode" parameter, and the return
        /// leg sets it back to distance.
        /// </summary>
        private TargetMode targetMode = TargetMode.distance;

        /// <summary>
        /// Controls when Attack hits and whether the projectile is flagged for removal after its
        /// first successful hit.
        /// </summary>
        private AttackMode attackMode;

        private bool canAttack = true;

        /// <summary>
        /// Running total of elapsed ms compared against attackTime. Attack never resets it, so
        /// interval thresholds are totals since attacks began, not gaps between hits.
        /// </summary>
        private int timeCount;

        /// <summary>
        /// Time since the last target probe in CheckUniverseRingAttack. It is reset to 0 after each
        /// probe that runs.
        /// </summary>
        private int universeRingTimeCount;

        /// <summary>
        /// Threshold for timeCount. It stays 0 in continuous mode, so Attack runs its search on
        /// every tick.
        /// </summary>
        private int attackTime;

        /// <summary>
        /// Position in attackInterval. It is advanced only by SetAttackTime.
        /// </summary>
        private int intervalIndex;

        /// <summary>
        /// Remaining flight time in ms for time mode. Skill parameters can extend it, and it is
        /// counted down in UpdateLogic.
        /// </summary>
        private int flyTime;

        /// <summary>
        /// Hits per target id on the current leg. It is cleared when the return leg starts, so
        /// targets can be hit again on the way back.
        /// </summary>
        private Dictionary<int, int> dicAttackEntityNum = new Dictionary<int, int>();

        /// <summary>
        /// Number of distinct targets hit. It is only counted on universe-ring skills that have no
        /// sameUnitAttackNum cap.
        /// </summary>
        private int attackEntityCount;

        /// <summary>
        /// Amount added to move speed on every active tick. It is set to 0 once the total speed
        /// crosses maxSpeed or minSpeed.
        /// </summary>
        private int addSpeed;

        /// <summary>
        /// 0 means no upper bound.
        /// </summary>
        private int maxSpeed;

        /// <summary>
        /// 0 means no lower bound. OnUniverseRingStop also uses it as the speed after a stop.
        /// </summary>
        private int minSpeed;

        /// <summary>
        /// Accumulates ms toward the skill's atkEntityIntervalTime event.
        /// </summary>
        private int atkEntityIntervalTimeCount;

        /// <summary>
        /// Whether effects are mirrored on X. CreateObject sets it from facing and group index.
        /// </summary>
        private bool isDirectionFlip;

        /// <summary>
        /// Handle of the looping fly sound. It stays NULL_PLAYER until the first active tick starts
        /// the sound.
        /// </summary>
        private long soundPlayer = CSSoundManager.NULL_PLAYER;

        private int hitAudioId;

        private int poolEffectId;

        private int min;

        /// <summary>
        /// Extra final damage per hit, taken from the front of the list for each target that is not
        /// a boss or elite. Once the list is empty, those hits get 0.
        /// </summary>
        public List<int> aryFinalDmgAppend;

        /// <summary>
        /// Typed view of entityData. OnCompleteClean sets it to null, so no logic may run after
        /// cleanup.
        /// </summary>
        private TrackAtkEntityData currentEntityData;

        private int flyAudioId;

        /// <summary>
        /// Set in Create for skill ids 40101, 40102, 40103 and 40107.
        /// </summary>
        private bool isUniverseRing;

        /// <summary>
        /// Thresholds for interval mode, compared against the cumulative timeCount.
        /// </summary>
        private List<int> attackInterval;

        /// <summary>
        /// When true, one crit roll is stored in currentEntityData.isCrit and reused for every
        /// later hit.
        /// </summary>
        private bool isSameCrit;

        /// <summary>
        /// Ms to wait before the projectile is shown, moved or allowed to attack. It is the sum of
        /// the configured value, the entity data value and, optionally, a skill parameter.
        /// </summary>
        private int delayFlyTime;

        /// <summary>
        /// Maximum hits on one target per leg. 0 disables the cap, and OnUniverseRingSlowDown
        /// clears it for most ring skills.
        /// </summary>
        private int sameUnitAttackNum;

        /// <summary>
        /// Three per-mil ratios read from one row of data_chess_const: the share of flyTime at
        /// which the slow-down happens, the new base speed and the new per-tick speed increase.
        /// </summary>
        private int changeSpeedTimePermilRatio;

        private int changeSpeedPermilRatio;

        private int changeAddSpeedPermilRatio;

        /// <summary>
        /// Stays null outside the universe-ring branch. In that branch it is added to finalDmgRatio
        /// on continuous-mode hits.
        /// </summary>
        private int? continuousAttackDmgRatio = null;

        /// <summary>
        /// True only when the caster has the matching passive. Arrival then raises a split event
        /// instead of playing the hide animation.
        /// </summary>
        private bool canSplit;

        /// <summary>
        /// Per-hit final damage ratios consumed from the front, in the same way as
        /// aryFinalDmgAppend. Only skill 40101 fills it.
        /// </summary>
        private List<int> aryFinalDmgRatio;

        /// <summary>
        /// Damage display used while aryFinalDmgRatio still has entries.
        /// </summary>
        private BattleDefine.DmgShow finalDmgRatioDmgShow = BattleDefine.DmgShow.none;

        /// <summary>
        /// Countdown in ms while the hide animation plays. While it is positive, UpdateLogic skips
        /// all other logic, and null means no countdown.
        /// </summary>
        private int? delayRemoveTime = null;

        /// <summary>
        /// Animation played when delayRemoveTime runs out, if an effect exists.
        /// </summary>
        private string delayRemoveAnimName;

        /// <summary>
        /// Countdown set by SetUniverseRingReturn. While it is non-null, OnMoveComplete does
        /// nothing.
        /// </summary>
        private int? delayMoveCompleteTime = null;

        private bool isSlowDown;

        private bool isStop;

        /// <summary>
        /// The first probe in CheckUniverseRingAttack uses a longer wait than later probes, and
        /// this flag marks that the first one is done.
        /// </summary>
        private bool endFirstCheckUniverseRingAttack;

        /// <summary>
        /// Create reads splitId from this for universe-ring skills, so it has to be assigned before
        /// Create runs for them.
        /// </summary>
        public SkillRelTransParam inputParams;

        /// <summary>
        /// The cast requires entityData to be a TrackAtkEntityData. The projectile starts hidden,
        /// and moveIndex 1 marks the outbound leg.
        /// </summary>
        public BattleTrackAtkEntity(SkillEntityData entityData)
            : base(entityData)
        {
            currentEntityData = (TrackAtkEntityData)entityData;
            isStartHide = true;
            moveIndex = 1;
        }

        /// <summary>
        /// Stops the looping fly sound if one was started, before base cleanup.
        /// </summary>
        protected override void __delete()
        {
            if (soundPlayer != CSSoundManager.NULL_PLAYER)
            {
                CSSoundManager.Instance.StopSkill(soundPlayer, flyAudioId);
            }
            base.__delete();
        }

        /// <summary>
        /// Drops the typed data reference after the base class has cleaned up.
        /// </summary>
        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            currentEntityData = null;
        }

        /// <summary>
        /// The order of steps matters. isUniverseRing must be known before CreateObject, which
        /// checks isStartHide and plays "show". attackMode and attackInterval must be read before
        /// SetAttackTime.
        /// </summary>
        public override void Create()
        {
            int skillId = entityData.skillId;
            // These skill ids take the universe-ring branch and are visible from spawn, not hidden
            // during the fly delay.
            isUniverseRing = skillId == 40101 || skillId == 40102 || skillId == 40103 || skillId == 40107;
            if (isUniverseRing)
            {
                isStartHide = false;
            }
            targetMode = (TargetMode)GetInt("targetMode", 0);
            attackMode = (AttackMode)GetInt("attackMode", 0);
            attackInterval = GetIntArray("attackInterval");
            isSameCrit = GetBool("isSameCrit");
            CreateObject();
            // The caster is read straight away for its position, so it must still exist when
            // Create runs.
            BattleBaseEntity entity = battleEntityProxy.GetEntity(entityData.relId);
            GeometryEntitySkill skill = entityData.skill;
            VInt3 beginPos = skill.GetBeginPos();
            VInt3 pos = entity.GetPos();
            // A begin position from the skill overrides the position from the caster and the
            // offset.
            if (beginPos != null)
            {
                pos = beginPos;
            }
            else
            {
                // Only X and Z of the offset move the spawn point. CreateObject applies Y
                // separately as the effect's height.
                VInt3 vInt = GetVInt3("track_offsetPos");
                VInt3 vInt2 = new VInt3(vInt.x, 0, vInt.z);
                if (skillId == 40101)
                {
                    // Skill 40101 spawns 1800 units along +Z from the caster instead of using the
                    // forward bullet offset.
                    pos = new VInt3(pos.x, pos.y, pos.z + 1800);
                }
                else
                {
                    pos = BattleUtils.GetEntityFowardBulletOffsetPos(entity, pos, vInt2);
                }
            }
            // The stored begin position takes X and Z from the spawn point and Y from the target.
            // The live position keeps the caster's Y.
            this.beginPos = VInt3.Pop(pos.x, currentEntityData.targetPos.y, pos.z);
            endPos = currentEntityData.targetPos;
            InitPos(pos.x, entity.posY, pos.z);
            InitRotate(pos, endPos);
            // Sets the first interval threshold before any Attack call can read attackTime.
            SetAttackTime();
            // Starts the outbound move. OnMoveComplete is called back when the projectile arrives.
            MoveToLockY(endPos, OnMoveComplete);
            addSpeed = GetInt("addSpeed", 0);
            maxSpeed = GetInt("maxSpeed", 0);
            minSpeed = GetInt("minSpeed", 0);
            flyAudioId = GetInt("flyAudioId", 0);
            flyTime = GetInt("flyTime", 0);
            delayFlyTime = GetInt("delayFlyTime");
            isReturn = GetBool("isReturn");
            sameUnitAttackNum = GetInt("sameUnitAttackNum");
            if (currentEntityData.delayFlyTime != 0)
            {
                delayFlyTime += currentEntityData.delayFlyTime;
            }
            hitAudioId = GetInt("hitAudioId", 0);
            // With isChangeByParam, hitSoundId replaces the configured hit sound, while delayTime
            // and flyTime are added to the configured values. A value of 0 leaves the setting as
            // it is.
            if (GetBool("isChangeByParam"))
            {
                int skillParamsInt = entityData.skill.GetSkillParamsInt("hitSoundId");
                if (skillParamsInt != 0)
                {
                    hitAudioId = skillParamsInt;
                }
                int skillParamsInt2 = skill.GetSkillParamsInt("delayTime");
                if (skillParamsInt2 != 0)
                {
                    delayFlyTime += skillParamsInt2;
                }
                int skillParamsInt3 = skill.GetSkillParamsInt("flyTime");
                if (skillParamsInt3 != 0)
                {
                    flyTime += skillParamsInt3;
                }
            }
            if (isUniverseRing)
            {
                int splitId = inputParams.splitId;
                // Split children keep the splitId they inherited, while an original projectile
                // uses its own id. This groups a whole split chain under one id.
                currentEntityData.splitId = ((splitId != 0) ? splitId : entityData.id);
                List<int> list;
                // Each skill reads its own row. 40107 falls through to the same row as 40101, and
                // the first four values become the ring's ratios.
                if (skillId == 40101)
                {
                    list = BussinessData.DT.BattleData.data_chess_const[137].GetArrayArrayInt()[0];
                }
                else if (skillId == 40102)
                {
                    list = BussinessData.DT.BattleData.data_chess_const[138].GetArrayArrayInt()[0];
                }
                else if (skillId == 40103)
                {
                    list = BussinessData.DT.BattleData.data_chess_const[139].GetArrayArrayInt()[0];
                }
                else
                {
                    list = BussinessData.DT.BattleData.data_chess_const[137].GetArrayArrayInt()[0];
                }
                changeSpeedTimePermilRatio = list[0];
                changeSpeedPermilRatio = list[1];
                changeAddSpeedPermilRatio = list[2];
                continuousAttackDmgRatio = list[3];
                universeRingTimeCount = 0;
                // Splitting needs both the skill id and its paired passive on the caster.
                if (skillId == 40101 && entity.GetPassive(401031) != null || skillId == 40102 && entity.GetPassive(401032) != null || skillId == 40107 && entity.GetPassive(401033) != null)
                {
                    canSplit = true;
                }
                // Paired with the ChangeScale(400, ...) calls in OnUniverseRingSlowDown, which
                // undo this change.
                ChangeScale(-400, 100000, 0);
            }
            if (skillId == 40101)
            {
                // Attack removes entries from this list as they are used.
                aryFinalDmgRatio = CloneUtils.Copytab(BussinessData.DT.BattleData.data_chess_const[136].GetArrayArrayInt()[0]);
                finalDmgRatioDmgShow = BattleDefine.DmgShow.ice;
            }
        }

        private void CreateObject()
        {
            // Fills gameObject, transform and tposeTransform. The effect is parented to
            // tposeTransform, and this is also the node that is hidden and shown.
            BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
            if (GetBool("track_isDirectionFlip") || GetBool("targetPos_isDirectionFlip "))
            {
                int groupIndex = battlePvpProxy.groupIndex;
                // Facing +X flips only for group 1. Otherwise it flips only in old-style PvP for
                // groups other than 1.
                if (GetForward().x > 0)
                {
                    isDirectionFlip = (groupIndex == 1);
                }
                else
                {
                    isDirectionFlip = (!BattleDefine.isNewPvp && groupIndex != 1);
                }
            }
            poolEffectId = GetInt("track_effectId", 0);
            // With isChangeByParam, the hero and skill mapping from effectParam is applied first.
            // A nonzero trackEffectId then wins over it.
            if (GetBool("isChangeByParam"))
            {
                List<int> skillParamsArrayInt = entityData.skill.GetSkillParamsArrayInt("effectParam");
                if (skillParamsArrayInt != null)
                {
                    int heroId = battleEntityProxy.GetEntity(entityData.relId).entityData.baseId;
                    int skillId = entityData.skill.skillId;
                    int skillParamsInt = BattleUtils.GetEffectIdByParam(heroId, skillId, skillParamsArrayInt, poolEffectId);
                    if (skillParamsInt != 0)
                    {
                        poolEffectId = skillParamsInt;
                    }
                }
                int skillParamsInt2 = entityData.skill.GetSkillParamsInt("trackEffectId");
                if (skillParamsInt2 != 0)
                {
                    poolEffectId = skillParamsInt2;
                }
            }
            if (poolEffectId != 0)
            {
                bool @bool = GetBool("track_isTop");
                // track_isTop chooses the higher custom layer for the effect.
                int num = @bool ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
                string skillEffect = UtilsPath.GetSkillEffect(poolEffectId);
                bulletEffect = new BulletEffect(entityData.groupIndex);
                bulletEffect.SetIsTop(@bool);
                bulletEffect.SetEffectPath(skillEffect, poolEffectId);
                VInt3 vInt = GetVInt3("track_offsetPos");
                if (vInt.y != 0)
                {
                    // Offsets are stored in thousandths, so a y of 500 lifts the effect by 0.5
                    // units.
                    bulletEffect.SetPos(null, vInt.y * 0.001f, null);
                }
                float bulletScale = 1f;
                if (GetBool("isChangeByParam"))
                {
                    float skillParamsFloat = entityData.skill.GetSkillParamsFloat("effectScale");
                    if (skillParamsFloat != 0f)
                    {
                        // effectScale is an increase over 1, so a value of 0.2 gives a uniform
                        // scale of 1.2.
                        bulletScale = skillParamsFloat + 1f;
                        bulletEffect.SetScale(bulletScale, bulletScale, bulletScale);
                    }
                }
                if (GetBool("track_isDirectionFlip") && isDirectionFlip)
                {
                    // Negating X mirrors the effect and keeps any scale from effectScale.
                    bulletEffect.SetScale(0f - bulletScale, bulletScale, bulletScale);
                }
                bulletEffect.SetLayer(num, false);
                bulletEffect.BindParent(tposeTransform);
                bulletEffect.Play();
                if (isUniverseRing)
                {
                    bulletEffect.PlayAnimatorAnim("show");
                }
            }
            if (isStartHide)
            {
                // Stays hidden until UpdateLogic finishes delayFlyTime.
                ToLuaShortcut.SetActive(tposeTransform, false);
            }
            if (DebugUtils.IS_DEBUG)
            {
                gameObject.name = $"追踪攻击实体.[释放ID.{entityData.relId}][id.{entityData.id}]";
            }
        }

        /// <summary>
        /// Example: with attackInterval [200, 500], hits happen once timeCount reaches 200 and then
        /// 500. After that, attackTime is 999999.
        /// </summary>
        private void SetAttackTime()
        {
            if (attackMode != AttackMode.interval)
            {
                return;
            }
            if (attackInterval.Count <= 0)
            {
                return;
            }
            // intervalIndex is 1-based here: the first call sets attackTime to attackInterval[0].
            // When the index passes the list count, attackTime becomes 999999 and attacks
            // effectively stop.
            intervalIndex++;
            if (intervalIndex > attackInterval.Count)
            {
                attackTime = 999999;
            }
            else
            {
                attackTime = attackInterval[intervalIndex - 1];
            }
        }

        /// <summary>
        /// Each tick runs these steps in order: the pending-removal countdown, cancel, the fly
        /// delay, movement, the ring border clamp, Attack, fly sound, speed ramp, the interval
        /// event and the time or return countdowns.
        /// </summary>
        public override void UpdateLogic(int delta)
        {
            // While the hide animation is counting down, nothing else runs. Once it elapses,
            // isRemove, which was set earlier, lets IsCancel remove the entity further down.
            if (delayRemoveTime != null)
            {
                if (delayRemoveTime > 0)
                {
                    delayRemoveTime -= delta;
                    return;
                }
                delayRemoveTime = null;
                if (delayRemoveAnimName != null && bulletEffect != null)
                {
                    bulletEffect.PlayAnimatorAnim(delayRemoveAnimName);
                }
            }
            // Once cancelled, the entity has been handed back to the proxy, so nothing else may
            // run this tick.
            if (IsCancel())
            {
                return;
            }
            // Movement and attacks both wait. A delta that overshoots 0 is not carried into the
            // next tick.
            if (delayFlyTime > 0)
            {
                delayFlyTime -= delta;
                return;
            }
            // The projectile becomes visible on the first tick after the delay.
            if (isStartHide)
            {
                isStartHide = false;
                ToLuaShortcut.SetActive(tposeTransform, true);
            }
            UpdateMoveLogic(delta);
            // Keeps the ring's current frame target at least 400 plus the damage radius inside the
            // scene border it is heading toward. Example: left border -5000 and radius 300 while
            // moving left with target x -4500. Since -4800 ≤ -4600, the target becomes -4300.
            if (isUniverseRing && !isReturn)
            {
                // Only 40102 probes for targets before its slow-down.
                if (!isSlowDown && entityData.skillId == 40102)
                {
                    CheckUniverseRingAttack(delta);
                }
                VInt3 forward = GetForward();
                VInt3 frameTargetPos = GetFrameTargetPos();
                int sceneBorderPos = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right);
                int sceneBorderPos2 = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left);
                int sceneBorderPos3 = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up);
                int sceneBorderPos4 = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down);
                int radius = entityData.skill.GetDmgRange().radius;
                if (forward.x < 0 && frameTargetPos.x - radius <= sceneBorderPos2 + 400)
                {
                    SetFrameTargetPos(sceneBorderPos2 + 400 + radius, frameTargetPos.y, frameTargetPos.z);
                }
                else if (forward.x > 0 && frameTargetPos.x + radius >= sceneBorderPos - 400)
                {
                    SetFrameTargetPos(sceneBorderPos - 400 - radius, frameTargetPos.y, frameTargetPos.z);
                }
                if (forward.z < 0 && frameTargetPos.z - radius <= sceneBorderPos4 + 400)
                {
                    SetFrameTargetPos(frameTargetPos.x, frameTargetPos.y, sceneBorderPos4 + 400 + radius);
                }
                else if (forward.z > 0 && frameTargetPos.z + radius >= sceneBorderPos3 - 400)
                {
                    SetFrameTargetPos(frameTargetPos.x, frameTargetPos.y, sceneBorderPos3 - 400 - radius);
                }
            }
            // Runs after movement, so the hit search uses this tick's position.
            Attack(delta);
            // The looping fly sound is started only once the projectile is active, and only once.
            if (flyAudioId != 0 && soundPlayer == CSSoundManager.NULL_PLAYER)
            {
                soundPlayer = CSSoundManager.Instance.PlaySkill(flyAudioId, true, false, false);
            }
            // Each tick adds addSpeed. If the total crosses a bound, the add part is set so that
            // base plus add equals the bound, and the ramp stops. Example: base 1000, max 1500,
            // total 1520 gives an add of 500.
            if (addSpeed != 0)
            {
                string move_speed = BattleDefine.Attr.move_speed;
                ChangeAttr(move_speed, addSpeed, BattleDefine.AttrType.Add);
                long totalAttr = GetTotalAttr(move_speed);
                if (maxSpeed != 0 && totalAttr > maxSpeed)
                {
                    long baseAttr = GetBaseAttr(move_speed);
                    SetAttr(BattleDefine.AddAttrName.Dict[move_speed], maxSpeed - baseAttr);
                    addSpeed = 0;
                }
                if (minSpeed != 0 && totalAttr < minSpeed)
                {
                    long baseAttr2 = GetBaseAttr(move_speed);
                    SetAttr(BattleDefine.AddAttrName.Dict[move_speed], minSpeed - baseAttr2);
                    addSpeed = 0;
                }
            }
            GeometryEntitySkill skill = entityData.skill;
            // Subtracting the period keeps the leftover time, so events do not drift. At most one
            // event fires per tick.
            if (skill.atkEntityIntervalTime != 0)
            {
                atkEntityIntervalTimeCount += delta;
                if (atkEntityIntervalTimeCount >= skill.atkEntityIntervalTime)
                {
                    battleEventCtrl.OnAtkEntityIntervalTime(this, entityData.relId, skill.skillId, GetPos(), entityData.isEnergyAtk, currentEntityData.isFirstFindEntity);
                    atkEntityIntervalTimeCount -= skill.atkEntityIntervalTime;
                }
            }
            // In time mode, the flight ends when flyTime reaches 0, whether or not the projectile
            // has reached its target.
            if (targetMode == TargetMode.time)
            {
                if (flyTime > 0)
                {
                    flyTime -= delta;
                    if (isUniverseRing)
                    {
                        // The threshold uses the configured flyTime read again through GetInt, not
                        // the value extended by skill parameters. The check only applies on the
                        // outbound leg.
                        if (!isSlowDown && moveIndex == 1 && flyTime <= BattleHelper.CalPerMilValue(GetInt("flyTime", 0), changeSpeedTimePermilRatio))
                        {
                            OnUniverseRingSlowDown();
                        }
                        // A non-splitting ring reports move-complete early, once 400 ms or less of
                        // flight remain, before the flight itself ends.
                        if (isUniverseRing && !canSplit && delayMoveCompleteTime == null && flyTime <= 400)
                        {
                            battleEventCtrl.OnAtkEntityMoveComplete(this, entityData.relId, entityData.skillId, GetPos(), beginPos, isEnergyAtk: false, entityData.splitId);
                        }
                    }
                }
                else
                {
                    // The return branch sets targetMode to distance, so this call is not repeated
                    // on the return leg.
                    OnMoveComplete(null);
                }
            }
            // Counts down the delay set by SetUniverseRingReturn. At 0, it clears the delay first
            // so that OnMoveComplete is no longer suppressed.
            if (delayMoveCompleteTime != null)
            {
                delayMoveCompleteTime -= delta;
                if (delayMoveCompleteTime <= 0)
                {
                    delayMoveCompleteTime = null;
                    OnMoveComplete(null);
                }
            }
        }

        /// <summary>
        /// Called on arrival, on time-out or after the return delay. moveIndex chooses whether this
        /// ends the outbound leg or the return leg.
        /// </summary>
        public override void OnMoveComplete(BattleBaseAtkEntity entity = null)
        {
            // Suppressed while a return delay is pending. UpdateLogic calls this again after
            // clearing the delay.
            if (delayMoveCompleteTime != null)
            {
                return;
            }
            if (moveIndex == 1)
            {
                BattleBaseEntity entity2 = battleEntityProxy.GetEntity(entityData.relId);
                // If the caster no longer exists, return is skipped and the projectile ends as if
                // it had no return.
                if (isReturn && entity2 != null)
                {
                    targetMode = TargetMode.distance;
                    VInt3 heroPos = entity2.GetHeroPos();
                    RotateToPos(heroPos, false, 0);
                    MoveToLockY(heroPos, OnMoveComplete);
                    moveIndex = 2;
                    // Hit counts start over so the same targets can be hit on the way back.
                    dicAttackEntityNum.Clear();
                    attackEntityCount = 0;
                    if (ExistsParam("returnMoveSpeed"))
                    {
                        SetAttr("base_move_speed", GetInt("returnMoveSpeed", 0));
                    }
                    if (isUniverseRing)
                    {
                        // On the way back, the ring attacks every tick with the continuous damage
                        // ratio added.
                        attackMode = AttackMode.continuous;
                        attackTime = 0;
                        if (bulletEffect != null)
                        {
                            bulletEffect.PlayAnimatorAnim("back");
                            return;
                        }
                    }
                }
                else
                {
                    // Flagging removal also deactivates the projectile. IsCancel removes it on a
                    // later tick unless SetUniverseRingReturn clears the flag first.
                    SetRemove(true);
                    int skillId = entityData.skillId;
                    if (isUniverseRing)
                    {
                        // A split hides the projectile and raises a split event that carries the
                        // chain's splitId.
                        if (canSplit)
                        {
                            SetActive(false);
                            battleEventCtrl.OnAtkEntitySplit(this, entityData.relId, skillId, GetPos(), entityData.splitId);
                        }
                        else
                        {
                            bulletEffect.PlayAnimatorAnim("hide");
                            // The wait differs by skill so the hide animation can play before
                            // IsCancel removes the entity.
                            if (skillId == 40102 || skillId == 40103)
                            {
                                delayRemoveTime = 267;
                            }
                            else
                            {
                                delayRemoveTime = 500;
                            }
                        }
                    }
                    else
                    {
                        // A non-ring projectile shows its target-position effect and sound, then
                        // reports arrival with splitId 0.
                        SetActive(false);
                        ShowTargetPosEffect();
                        ShowTargetPosAudio();
                        battleEventCtrl.OnAtkEntityMoveComplete(this, entityData.relId, skillId, GetPos(), beginPos, false, 0);
                    }
                }
            }
            else if (moveIndex == 2)
            {
                // Arriving back at the caster ends the projectile.
                SetRemove(true);
                SetActive(false);
            }
        }

        /// <summary>
        /// Looks for a single target around the current position. If one is found, the ring slows
        /// down and an attack is forced at once. The first probe waits 150 ms for 40102, and later
        /// probes wait 50 ms.
        /// </summary>
        private void CheckUniverseRingAttack(int delta)
        {
            universeRingTimeCount += delta;
            if (endFirstCheckUniverseRingAttack)
            {
                if (universeRingTimeCount < 50)
                {
                    return;
                }
            }
            else
            {
                if (entityData.skillId == 40102)
                {
                    if (universeRingTimeCount < 150)
                    {
                        return;
                    }
                }
                endFirstCheckUniverseRingAttack = true;
            }
            universeRingTimeCount = 0;
            RangeInfo dmgRange = entityData.skill.GetDmgRange();
            int maxSearchCount = 1;
            VInt3 pos = GetPos();
            SkillRelTransInfo beginPosInfo = new SkillRelTransInfo
            {
                posX = pos.x,
                posY = pos.y,
                posZ = pos.z,
                dirX = entityData.transInfo.dirX,
                dirZ = entityData.transInfo.dirZ
            };
            BattleDefine.TargetPriorityType targetPriorityType = BattleDefine.TargetPriorityType.keep;
            List<int> list = GeometrySkillSelector.SkillFindEntity(this, dmgRange, entityData.skill, beginPosInfo, null, maxSearchCount, targetPriorityType);
            if (list.Count > 0)
            {
                OnUniverseRingSlowDown();
                // Setting timeCount to attackTime lets Attack(0) pass its threshold check at once.
                timeCount = attackTime;
                Attack(0);
            }
            // Hands the pooled result list back, whether or not it held a target.
            FindListIntPool.Release(list);
        }

        /// <summary>
        /// Finds targets in range around the current position, filters them by hit counts, and
        /// applies one hit to each remaining target. The entity ids returned by SkillFindEntity
        /// come from a pool and are released on every exit path.
        /// </summary>
        private void Attack(int delta)
        {
            timeCount += delta;
            if (timeCount < attackTime)
            {
                return;
            }
            List<int> list = null;
            RangeInfo rangeInfo = null;
            // A nonzero fixRangeSize scales the radius per mil, and 0 uses the skill's range as it
            // is.
            if (currentEntityData.fixRangeSize != 0)
            {
                rangeInfo = CloneUtils.Copytab(entityData.skill.GetDmgRange());
                rangeInfo.radius = BattleHelper.CalPerMilValue(rangeInfo.radius, currentEntityData.fixRangeSize);
            }
            else
            {
                rangeInfo = entityData.skill.GetDmgRange();
            }
            int atkNum = entityData.skill.GetAtkNum();
            VInt3 pos = GetPos();
            SkillRelTransInfo beginPosInfo = new SkillRelTransInfo
            {
                posX = pos.x,
                posY = pos.y,
                posZ = pos.z,
                dirX = entityData.transInfo.dirX,
                dirZ = entityData.transInfo.dirZ
            };
            BattleDefine.TargetPriorityType targetPriorityType = BattleDefine.TargetPriorityType.keep;
            BattleDefine.TargetType target_type = (BattleDefine.TargetType)entityData.skill.GetConfig().target_type;
            // top_enemy is searched as plain enemy.
            if (target_type == BattleDefine.TargetType.top_enemy)
            {
                target_type = BattleDefine.TargetType.enemy;
            }
            list = GeometrySkillSelector.SkillFindEntity(this, rangeInfo, entityData.skill, beginPosInfo, null, atkNum, targetPriorityType, target_type);
            // Moves to the next interval even if every target is filtered out below.
            SetAttackTime();
            if (sameUnitAttackNum > 0)
            {
                // Walks backwards so RemoveAt does not shift entries that are still to be checked.
                // Example: with a cap of 2, a target already hit twice is dropped. Counts rise
                // only for targets that are kept.
                for (int num = list.Count; num >= 1; num--)
                {
                    int key = list[num - 1];
                    if (!dicAttackEntityNum.TryGetValue(key, out var value))
                    {
                        value = 0;
                    }
                    if (value >= sameUnitAttackNum)
                    {
                        list.RemoveAt(num - 1);
                    }
                    else
                    {
                        dicAttackEntityNum[key] = value + 1;
                    }
                }
            }
            else if (isUniverseRing)
            {
                // Without a cap, the ring records first hits only and counts distinct targets,
                // which is used for the 40102 slow-down below.
                foreach (int item in list)
                {
                    if (!dicAttackEntityNum.ContainsKey(item))
                    {
                        dicAttackEntityNum[item] = 1;
                        attackEntityCount++;
                    }
                }
            }
            if (list.Count <= 0)
            {
                FindListIntPool.Release(list);
                return;
            }
            // The hits in this call still land. IsCancel removes the projectile on a later tick.
            if (attackMode == AttackMode.removeAfterAttack)
            {
                SetRemove(true);
            }
            int skillId = entityData.skillId;
            int skillLev = entityData.skillLev;
            // Rolls once and stores the result in currentEntityData, so later calls reuse it.
            // Example: crit 150, append_crit 50 and no extra crit give a crit when the roll is 200
            // or less.
            if (isSameCrit && currentEntityData.isCrit == null)
            {
                BattleBaseEntity entity = battleEntityProxy.GetEntity(entityData.relId);
                SkillInfo data_skill_base = battleConfigProxy.Get_SkillData_data_skill_base(skillId);
                SkillLevInfo data_skill_lev = battleConfigProxy.Get_SkillData_data_skill_lev(Define.ConfigKey(skillId, skillLev));
                long totalAttr = entity.GetTotalAttr(BattleDefine.Attr.crit, data_skill_base.defense_id);
                int extraCrit = entity.IsHero() ? ((BattleHeroEntity)entity).GetSkillSpendCrit(skillId) : 0;
                long critChance = totalAttr + data_skill_lev.append_crit + extraCrit;
                int critRoll = BattleHelper.Random(1, 1000);
                currentEntityData.isCrit = critRoll <= critChance;
            }
            // One param object is shared by every target of this call.
            BattleHitParam battleHitParam = new BattleHitParam
            {
                skillId = skillId,
                skillLev = skillLev,
                isCrit = currentEntityData.isCrit,
                groupIndex = entityData.groupIndex,
                extraCrit = currentEntityData.venomCrit
            };
            battleHitParam.SetEntity(this);
            foreach (int item2 in list)
            {
                // Boss and elite targets take no entries from the append and ratio lists, so those
                // entries are left for ordinary targets.
                if (!FindEntityUtils.IsBossOrElite(battleEntityProxy.GetEntity(item2)))
                {
                    if (aryFinalDmgAppend != null)
                    {
                        if (aryFinalDmgAppend.Count > 0)
                        {
                            battleHitParam.finalDmgAppend = aryFinalDmgAppend[0];
                            aryFinalDmgAppend.RemoveAt(0);
                        }
                        else
                        {
                            battleHitParam.finalDmgAppend = 0;
                        }
                    }
                    if (aryFinalDmgRatio != null)
                    {
                        if (aryFinalDmgRatio.Count > 0)
                        {
                            battleHitParam.finalDmgRatio = aryFinalDmgRatio[0];
                            aryFinalDmgRatio.RemoveAt(0);
                            if (finalDmgRatioDmgShow != BattleDefine.DmgShow.none)
                            {
                                battleHitParam.dmgShow = finalDmgRatioDmgShow;
                            }
                        }
                        else
                        {
                            // Once the list is used up, the ratio is cleared and the special
                            // damage display is turned off.
                            battleHitParam.finalDmgRatio = 0;
                            if (finalDmgRatioDmgShow != BattleDefine.DmgShow.none)
                            {
                                battleHitParam.dmgShow = BattleDefine.DmgShow.none;
                            }
                        }
                    }
                }
                bool flag = false;
                // Only continuous-mode ring hits get the bonus. They also use hit effect 301507
                // with a fixed time of 300 in place of the configured hit effect.
                if (isUniverseRing && continuousAttackDmgRatio.HasValue && attackMode == AttackMode.continuous)
                {
                    // battleHitParam is shared across the loop, so a finalDmgRatio set for one
                    // target carries into the next. The continuous bonus is taken off again after
                    // each hit so that it does not add up across targets within one call.
                    if (battleHitParam.finalDmgRatio != 0)
                    {
                        battleHitParam.finalDmgRatio += continuousAttackDmgRatio.Value;
                    }
                    else
                    {
                        battleHitParam.finalDmgRatio = continuousAttackDmgRatio.Value;
                    }
                    flag = true;
                }
                battleHitResultCtrl.HitResult(entityData.relId, item2, BattleDefine.HitType.skill, battleHitParam, entityData.id);
                if (flag)
                {
                    battleHitParam.finalDmgRatio -= continuousAttackDmgRatio.Value;
                    battleEffectCtrl.PlayHitEffect(entityData.relId, item2, 301507, GetInt("hit_boneType", 0), GetBool("hit_isBreakBone"), 300, hitAudioId);
                }
                else
                {
                    battleEffectCtrl.PlayHitEffect(entityData.relId, item2, GetInt("hit_effectId", 0), GetInt("hit_boneType", 0), GetBool("hit_isBreakBone"), GetInt("hit_effectLastTime", 0), hitAudioId);
                }
                // Hitting a boss or elite forces the ring to stop, and slows it first if needed.
                if (FindEntityUtils.IsBossOrElite(battleEntityProxy.GetEntity(item2)) && isUniverseRing && !isStop)
                {
                    OnUniverseRingStop(force: true);
                }
            }
            FindListIntPool.Release(list);
            // 40102 slows down after its first distinct hit.
            if (isUniverseRing && !isSlowDown && attackEntityCount >= 1 && skillId == 40102)
            {
                OnUniverseRingSlowDown();
            }
        }

        /// <summary>
        /// Ends the projectile when it is flagged for removal or when its caster is gone. It raises
        /// the end event and hands the entity back to the proxy.
        /// </summary>
        private bool IsCancel()
        {
            BattleBaseEntity entity = battleEntityProxy.GetEntity(entityData.relId);
            if (isRemove || entity == null)
            {
                battleEventCtrl.OnAtkEntityEnd(this, entityData.relId, entityData.skillId, GetPos(), false, false);
                battleEntityProxy.RemoveAtkEntity(this, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Spawns a one-shot effect at the current frame target. The times are converted from ms to
        /// seconds, and EffectManager is given the effect to host.
        /// </summary>
        private void ShowTargetPosEffect()
        {
            int @int = GetInt("targetPos_effectId");
            if (GetBool("isChangeByParam"))
            {
                int skillParamsInt = entityData.skill.GetSkillParamsInt("targetPosEffectId");
                if (skillParamsInt != 0)
                {
                    @int = skillParamsInt;
                }
            }
            // A resolved effect id of 0 means no target-position effect.
            if (@int != 0)
            {
                int groupIndex = entityData.groupIndex;
                Transform effectNode = MultiPlayer.Instance.GetEffectNode(groupIndex);
                VInt3 frameTargetPos = GetFrameTargetPos();
                bool @bool = GetBool("targetPos_isTop");
                int num = @bool ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
                string skillEffect = UtilsPath.GetSkillEffect(@int);
                SimpleEffect simpleEffect = new SimpleEffect(groupIndex);
                simpleEffect.SetIsTop(@bool);
                simpleEffect.SetEffectPath(skillEffect, @int);
                simpleEffect.SetLayer(num, false);
                simpleEffect.SetTime(GetInt("targetPos_lastTime") * 0.001f, GetInt("targetPos_waitTime") * 0.001f);
                simpleEffect.SetPos(frameTargetPos.x * 0.001f, frameTargetPos.y * 0.001f, frameTargetPos.z * 0.001f);
                if (GetBool("targetPos_isDirectionFlip") && isDirectionFlip)
                {
                    simpleEffect.SetScale(-1f, 1f, 1f);
                }
                simpleEffect.BindParent(effectNode);
                simpleEffect.Play();
                EffectManager.Instance.AddHostingEffect(simpleEffect);
            }
        }

        /// <summary>
        /// A parameter can override the sound id. The PvP proxy then decides whether this group
        /// plays it.
        /// </summary>
        private void ShowTargetPosAudio()
        {
            int @int = GetInt("targetPos_audioId", 0);
            if (GetBool("isChangeByParam"))
            {
                int skillParamsInt = entityData.skill.GetSkillParamsInt("targetPosSoundId");
                if (skillParamsInt != 0)
                {
                    @int = skillParamsInt;
                }
            }
            if (@int != 0 && battlePvpProxy.IsPlaySound(entityData.groupIndex, @int))
            {
                CSSoundManager.Instance.PlaySkill(@int, false, false, false);
            }
        }

        /// <summary>
        /// Acts only when the flag changes. Setting it to true deactivates the projectile, while
        /// false leaves it inactive. force is ignored.
        /// </summary>
        public override void SetRemove(bool flag, bool force = false)
        {
            if (isRemove != flag)
            {
                isRemove = flag;
                if (flag)
                {
                    SetActive(false);
                }
            }
        }

        /// <summary>
        /// Runs at most once. The new base speed and the per-tick increase are per-mil shares of
        /// the "moveSpeed" parameter.
        /// </summary>
        private void OnUniverseRingSlowDown()
        {
            if (!isSlowDown)
            {
                isSlowDown = true;
                int value = BattleHelper.CalPerMilValue(GetInt("moveSpeed", 0), changeSpeedPermilRatio);
                int value2 = BattleHelper.CalPerMilValue(GetInt("moveSpeed", 0), changeAddSpeedPermilRatio);
                SetAttr("base_move_speed", value);
                addSpeed = value2;
                if (entityData.skillId != 40102)
                {
                    // Other ring skills switch to interval mode with both timers at 0, so the next
                    // Attack hits at once. intervalIndex carries on from where it was, and an
                    // empty attackInterval leaves attackTime at 0, which means a hit every tick.
                    attackMode = AttackMode.interval;
                    timeCount = 0;
                    attackTime = 0;
                    sameUnitAttackNum = 0;
                    if (bulletEffect != null)
                    {
                        bulletEffect.PlayAnimatorAnim("change");
                    }
                    ChangeScale(400, 100000, 0);
                }
                else
                {
                    if (bulletEffect != null)
                    {
                        bulletEffect.PlayAnimatorAnim("change");
                    }
                    ChangeScale(400, 100000, 0);
                }
            }
        }

        /// <summary>
        /// Stops nothing until the ring has slowed down, unless force is set, in which case it
        /// slows down first. The stop sets base speed to minSpeed and happens only once.
        /// </summary>
        public void OnUniverseRingStop(bool force = false)
        {
            if (!isSlowDown)
            {
                if (force)
                {
                    OnUniverseRingSlowDown();
                }
                else
                {
                    return;
                }
            }
            if (!isStop)
            {
                isStop = true;
                SetAttr("base_move_speed", minSpeed);
                if (bulletEffect != null)
                {
                    bulletEffect.PlayAnimatorAnim("change");
                }
            }
        }

        /// <summary>
        /// Cancels pending removal and any hide countdown. After time ms, OnMoveComplete runs with
        /// isReturn set and starts the return leg. SetRemove(false) does not reactivate the
        /// projectile.
        /// </summary>
        public void SetUniverseRingReturn(int time)
        {
            delayMoveCompleteTime = time;
            isReturn = true;
            SetRemove(false);
            if (bulletEffect != null)
            {
                bulletEffect.PlayAnimatorAnim("change");
            }
            delayRemoveTime = null;
        }

        /// <summary>
        /// continuous hits whenever a search finds targets. removeAfterAttack flags removal after
        /// the first successful hit. interval uses attackInterval thresholds.
        /// </summary>
        private enum AttackMode
        {
            continuous = 0,
            removeAfterAttack = 1,
            interval = 2
        }

        private enum TargetMode
        {
            lockTarget = 0,
            distance = 1,
            time = 2
        }
    }
}
