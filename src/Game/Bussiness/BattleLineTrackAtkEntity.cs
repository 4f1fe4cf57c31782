/*
 * Runs a skill projectile that flies in straight legs from its releaser toward a target point. It
 * hits entities near it as it goes, and can then combo to new targets, bounce off scene borders,
 * wander and seek like a tornado, spawn a split skill, and finally fade out. Create reads config
 * and skill params into fields, places the visual objects and starts the first MoveToLockY leg
 * with OnMoveComplete as its callback. UpdateLogic then runs every logic tick: it counts down the
 * start hide, the delayed removal, combo waits and tornado pauses, and calls SplitAttack, Attack,
 * the speed change, the hide effects and CheckRebound. OnMoveComplete decides whether to schedule
 * OnCombo, re-aim, wander through OnTornadoMoveComplete, or call SetRemove. SetRemove may extend
 * life once; otherwise it either starts a timed fade that UpdateLogic finishes or deactivates at
 * once so that IsCancel removes the entity on the next tick.
 */
using Game.BussinessData;
using Game.Logic;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// Line-flying attack entity. Fields such as comboNum, reboundNum, lastingTime, endPos and
    /// lastTargetEntityId are read and changed by the move callbacks, the combo logic and the
    /// per-tick update, so changing one path usually affects the others.
    /// </summary>
    public class BattleLineTrackAtkEntity : BattleBaseAtkEntity
    {
        /// <summary>
        /// Compared with the integer config value "attackMode", using the default enum values 0, 1
        /// and 2. Step hits at the cumulative times in atkStep, interval hits every attackInterval
        /// ms, and single hits each entity at most once per flight leg. Any other value leaves
        /// Attack ungated, so targets are hit on every tick.
        /// </summary>
        enum attackMode
        {
            step,
            interval,
            single
        }

        /// <summary>
        /// Compared with the config value "targetMode". With targetDirLine the entity flies along a
        /// direction line at the configured moveSpeed. With targetPos it flies to the exact target
        /// point, at a speed derived from the distance in Create.
        /// </summary>
        enum targetMode
        {
            targetDirLine,
            targetPos
        }

        /// <summary>
        /// Keyed by skill id. The value is how many ms before lastingTime runs out the effect's
        /// Animator plays "hide" (copied into hideEffectAnimatiorTime). A match also makes
        /// PlayEffect register OnEffectLoaded.
        /// </summary>
        static Dictionary<int, int> dicSkillIdAnimatorHideTime = new Dictionary<int, int>
        {
            {50001, 1033},
            {40600, 550},
            {40602, 550}
        };

        /// <summary>
        /// Keyed by fly effect id. The value becomes delayRemoveTime. For these effects
        /// OnEffectLoaded caches a disabled SpriteGPUPlayerControl under the "texiao" child, which
        /// is enabled when the removal fade starts.
        /// </summary>
        static Dictionary<int, int> dicEffectIdAnimationDelayRemoveTime = new Dictionary<int, int>
        {
            {301055, 450},
            {301061, 450},
            {301059, 350},
            {301228, 350},
            {301323, 1800},
            {301324, 1800},
            {301325, 1800},
            {301486, 433},
            {301510, 433}
        };

        /// <summary>
        /// Keyed by fly effect id. The value becomes delayRemoveTime. For these effects
        /// OnEffectLoaded plays "show" on the Animator under "texiao", and SetRemove plays "hide"
        /// when the delayed removal begins.
        /// </summary>
        static Dictionary<int, int> dicEffectIdAnimatorDelayRemoveTime = new Dictionary<int, int>
        {
            {301274, 200},
            {301275, 200},
            {301276, 200},
            {301277, 200},
            {301278, 200},
            {301299, 200},
            {301326, 667},
            {301328, 667}
        };

        /// <summary>
        /// Rebounds left. CheckRebound spends one per bounce and removes the entity when a border
        /// is hit with none left. OnMoveComplete only wanders or removes once this is at or below
        /// zero.
        /// </summary>
        int reboundNum;
        /// <summary>
        /// Counts down after each bounce. While it is above zero CheckRebound ignores further
        /// border hits, so one bounce is not repeated on the following ticks.
        /// </summary>
        int reboundCoolingTime;
        /// <summary>
        /// Combo legs left after the current one. OnCombo decrements it on every call, and
        /// maxComboNum keeps the total so OnCombo can tell how many combos have already been used.
        /// </summary>
        int comboNum;
        int maxComboNum;
        int maxLastingTime;
        int moveTime;
        int distance;
        /// <summary>
        /// Change applied to move_speed per second, scaled by delta/1000 each tick. addAddSpeed is
        /// added to addSpeed on every tick where addSpeed is nonzero. initAddSpeed keeps the value
        /// from Create for OnMoveComplete's re-aim check.
        /// </summary>
        int addSpeed;
        int addAddSpeed;
        int initAddSpeed;
        /// <summary>
        /// Speed limits on the total move_speed. Zero disables that side of the clamp.
        /// </summary>
        int maxSpeed;
        int minSpeed;

        /// <summary>
        /// Entity ids already hit in the current leg in single mode. OnCombo clears this set when a
        /// new leg starts.
        /// </summary>
        HashSet<int> dicAttackEntityId = new HashSet<int>();
        /// <summary>
        /// Entity ids hit at any time by skills 50001 or 50202, used so the all-target first-attack
        /// event fires once per entity.
        /// </summary>
        HashSet<int> dicAttackAllTargetEntityId = new HashSet<int>();

        /// <summary>
        /// Makes the second-phase speed in OnMoveComplete get applied only the first time the
        /// projectile starts wandering.
        /// </summary>
        bool updateMoveSpeed;

        /// <summary>
        /// Milliseconds accumulated by Attack. Step mode compares it with cumulative thresholds and
        /// never resets it; interval mode subtracts the interval each time it fires.
        /// </summary>
        int attackWaitTime;
        /// <summary>
        /// Null when no wander pause is pending. OnTornadoMoveComplete sets 500 ms, UpdateLogic
        /// counts it down, and TornadoFindNext runs when it expires.
        /// </summary>
        int? circleTime;

        /// <summary>
        /// The target of the current leg. OnCombo skips it when picking the next target, except for
        /// the 12700/12709 skills.
        /// </summary>
        int lastTargetEntityId;

        /// <summary>
        /// Skill released from the current position every splitAtkInterval ms by SplitAttack. Zero
        /// disables splitting and the x-bound removal check in UpdateLogic.
        /// </summary>
        int splitSkillId;
        int splitAtkTime;

        //范围伤害
        bool isStep;
        int hideTime;
        bool isSingle;
        bool isInterval;
        /// <summary>
        /// Step thresholds in ms. stepIndex is 1-based, so Attack reads atkStep[stepIndex - 1] and
        /// removes the entity once stepIndex exceeds stepNum.
        /// </summary>
        List<int> atkStep;
        int stepIndex;
        int stepNum;
        int attackInterval;

        /// <summary>
        /// Milliseconds the visual lingers after removal. A value above zero makes SetRemove take
        /// the delayed path, which UpdateLogic then counts down.
        /// </summary>
        public int delayRemoveTime;
        public bool isDelayRemove;

        /// <summary>
        /// Set once the "atkStep" skill param has been added to the combo counts, so that value is
        /// folded in only once.
        /// </summary>
        bool isFixCombo;

        /// <summary>
        /// Skill param key that Create resets to 0 and UpdateLogic polls on each tick until it
        /// turns positive.
        /// </summary>
        string atkStepKey;

        int maxReboundNum;

        /// <summary>
        /// When true, the projectile removes itself as soon as its releaser is gone or flagged
        /// isDisableRemove.
        /// </summary>
        bool isWaitAtkEntityFinish;

        /// <summary>
        /// Counters for the periodic interval event and for the single end-before event. An
        /// end-before value of 0 means that event is off.
        /// </summary>
        int atkEntityIntervalTimeCount;
        int atkEntityEndBeforeTime;

        /// <summary>
        /// The releasing entity, resolved from entityData.relId in Create. It supplies the begin
        /// position, the spine model and the split skill, and is checked by IsCancel.
        /// </summary>
        BattleBaseEntity relEntity;

        bool isAtkDerive;

        /// <summary>
        /// Set for releasers with baseId 20005. Before each combo wait the fly effect is detached
        /// and its main node hidden, and OnCombo recreates the effect.
        /// </summary>
        bool isMoveCompleteHideMain;
        /// <summary>
        /// Milliseconds the visual stays hidden at start. Create adds delayStartTime to it and sets
        /// isStop, so movement and attacks also wait that long.
        /// </summary>
        int startHideTime;

        /// <summary>
        /// Per-hit damage modifier queues. Each hit on a non-boss, non-elite target consumes the
        /// front entry. Once a queue is empty, hits get 0 and any override of the damage display is
        /// cleared.
        /// </summary>
        List<int> aryFinalDmgAppend;
        List<int> aryFinalDmgRatio;
        BattleDefine.DmgShow finalDmgRatioDmgShow = BattleDefine.DmgShow.none;

        int poolEffectId;
        int hideEffectId;
        bool isFenghuangBullect;

        /// <summary>
        /// Components cached by OnEffectLoaded from the loaded fly effect. They are switched to
        /// their hide or fade animation at the end of the lifetime or when removal starts.
        /// </summary>
        SpriteGPUPlayerControl animation;
        VatPlayerControl vatAnimation;
        Animator animator1;
        Animator animator2;
        Animator animator;
        int hideEffectAnimationTime;

        /// <summary>
        /// Set inside movement callbacks and consumed at the next UpdateLogic, so the move-complete
        /// and move-begin events fire from the tick with the current position.
        /// </summary>
        bool isMoveComplete;
        bool isMoveBegin;
        /// <summary>
        /// Null when no combo is pending. OnMoveComplete sets it from "comboWaitTime", and movement
        /// is suspended while it counts down to OnCombo.
        /// </summary>
        int? comboWaitTime;

        /// <summary>
        /// Makes the hide effect start only once, the first time lastingTime falls to
        /// hideEffectLastTime or below.
        /// </summary>
        bool isShowHideEffect;
        bool isHideBulletEffectMain;
        bool isPlayMoveEndEffect;

        /// <summary>
        /// True when the config spineId is -1. The flying model then copies the releaser's model,
        /// skin, animation and step-based scale instead of using spineId for all three.
        /// </summary>
        bool isFollowEntitySpine;
        int modelId;
        int skinId;
        int animId;
        int hideEffectAnimatiorTime;

        /// <summary>
        /// Position where the current leg began, sent with the move-complete event. It is refreshed
        /// on every move-begin, and __delete returns it to the VInt3 pool when pooling is on.
        /// </summary>
        VInt3 startPos;
        Vector3 tposeScale;

        bool isDragon;

        /// <summary>
        /// True during a delayed start. UpdateLogic returns right after the start-hide countdown
        /// until the delay has passed.
        /// </summary>
        bool isStop;
        /// <summary>
        /// Set when SetRemove grants the one-time life extension. Movement stops while attacks,
        /// timers and speed updates keep running.
        /// </summary>
        bool isKeep;
        /// <summary>
        /// Extra lifetime SetRemove may grant once. It is cleared when granted and reset in
        /// __delete.
        /// </summary>
        int delayLastingTime;

        /// <summary>
        /// Only set (2000 ms) for skill 13003. The projectile holds its position for this long
        /// before UpdateMoveLogic runs.
        /// </summary>
        int stayStillTime;

        /// <summary>
        /// Set in PlayEffect from the skill id, so they stay false when there is no fly effect.
        /// They choose the initial rotation, the removal cleanup and the wander and seek behaviour.
        /// </summary>
        bool isTornado;
        bool isBigTornado;
        bool isElfWind;

        public ActionLineTrackAttack skillTreeAction;
        LineTrackAtkEntityData currentEntityData;

        /// <summary>
        /// Cached delegate reused for every wander leg. It re-enters OnTornadoMoveComplete when a
        /// wander move arrives.
        /// </summary>
        Action<BattleBaseAtkEntity> funcOnTornadoMoveComplete;

        /// <summary>
        /// Passed through to the end event raised by IsCancel and by SetRemove's delayed path.
        /// </summary>
        public bool isLoopEnd;

        /// <summary>
        /// Effect shown at spawn by PlayStartEffect. Both must be nonzero, and only skill 50202
        /// sets them.
        /// </summary>
        int showEffectTime;
        int showEffectId;

        /// <summary>
        /// Only created for skill 50001. It holds the last position that mapped to a nonzero grid,
        /// so interval events keep reporting an on-grid point after the projectile leaves the grid.
        /// </summary>
        VInt3 windLastPos;

        /// <summary>
        /// entityData must be a LineTrackAtkEntityData, or the cast throws InvalidCastException.
        /// isStartHide starts true so the first UpdateLogic reveals the visual, after any start
        /// delay.
        /// </summary>
        public BattleLineTrackAtkEntity(SkillEntityData entityData) : base(entityData)
        {
            currentEntityData = (LineTrackAtkEntityData)entityData;
            isStartHide = true;
            if (animation != null)
            {
                animation.enabled = false;
            }
        }

        /// <summary>
        /// Releases pooled and loaded resources before the base cleanup: the pooled startPos, the
        /// releaser's registration and loading of the flying model, the track and follow
        /// sub-entities, and the root transform reset. isKeep and delayLastingTime are cleared so a
        /// reused instance starts from defaults.
        /// </summary>
        protected override void __delete()
        {
            if (BattleDefine.isUseVIntPool)
            {
                if (startPos != null)
                {
                    VInt3.Push(startPos);
                    startPos = null;
                }
            }

            if (tpose != null)
            {
                // Unregisters this projectile from the releaser's fly spine list under the same
                // modelId that CreateObject used to register it.
                relEntity.RemoveFlySpineEntitysByEntity(modelId,this);
                TposeManager.Instance.CancelTpose(tpose);
                tpose.DeleteMe();
                tpose = null;
            }

            ClearTrackSubEntity();
            ClearFollowSubEntity();
            if (tposeRootTransform != null)
            {
                CustomUnityUtils.SetLocalScale(tposeRootTransform, 1f, 1f, 1f);
                CustomUnityUtils.SetLocalPosition(tposeRootTransform, 0f, 0f, 0f);
            }
            isKeep = false;
            delayLastingTime = 0;
            base.__delete();
        }

        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            currentEntityData = null;
        }

        /// <summary>
        /// Setup order: config and param values, captured maxima, begin position, per-skill tweaks,
        /// speed curve, start-hide timing, CreateObject, placement, rotation, then the first move
        /// and move-begin event. CreateObject must run before InitPos and the rotation code,
        /// because it creates tposeTransform and sets the tornado flags read below.
        /// </summary>
        public override void Create()
        {
            GeometryEntitySkill skill = entityData.skill;
            int skillId = skill.skillId;
            int groupIndex = entityData.groupIndex;

            relEntity = battleEntityProxy.GetEntity(entityData.relId);

            splitSkillId = GetInt("splitSkillId");
            reboundNum += GetInt("reboundNum");
            comboNum += GetInt("comboNum");
            lastingTime = GetInt("lastingTime");
            moveTime = GetInt("moveTime");
            hideTime = GetInt("hideTime");
            // The three mode flags are exclusive, and at most one is true. If none matches, Attack
            // has no timing gate.
            isStep = GetInt("attackMode") == (int)attackMode.step;
            isInterval = GetInt("attackMode") == (int)attackMode.interval;
            isSingle = GetInt("attackMode") == (int)attackMode.single;
            if (isStep)
            {
                atkStep = GetIntArray("atkStep");
                // For example, atkStep [100, 300] gives hits when the accumulated wait reaches 100
                // ms and then 300 ms. On the next tick stepIndex is 3, which is above stepNum 2,
                // so the entity is removed.
                stepIndex = 1;
                stepNum = atkStep.Count;
            }
            else if (isInterval)
            {
                attackInterval = GetInt("attackInterval");
            }
            addSpeed = GetInt("addSpeed");
            addAddSpeed = GetInt("addAddSpeed");
            maxSpeed = GetInt("maxSpeed");
            minSpeed = GetInt("minSpeed");
            distance = GetInt("distance");

            // With isChangeByParam, skill params add to the config values. splitSkillId and
            // delayLastingTime replace them instead, and a param of zero leaves the value
            // unchanged.
            if (GetBool("isChangeByParam"))
            {
                int reboundNumParam = skill.GetSkillParamsInt("reboundNum");
                if (reboundNumParam != 0)
                {
                    reboundNum += reboundNumParam;
                }

                int comboNumParam = skill.GetSkillParamsInt("comboNum");
                if (comboNumParam != 0)
                {
                    comboNum += comboNumParam;
                }

                // Each probability param is a percent chance, passed to ProbPctValue, of one extra
                // combo.
                int comboOneProb1Param = skill.GetSkillParamsInt("comboOneProb1");
                if (comboOneProb1Param != 0 && BattleHelper.ProbPctValue(comboOneProb1Param))
                {
                    comboNum++;
                }

                int comboOneProb2Param = skill.GetSkillParamsInt("comboOneProb2");
                if (comboOneProb2Param != 0 && BattleHelper.ProbPctValue(comboOneProb2Param))
                {
                    comboNum++;
                }

                int comboNumMultipleParam = skill.GetSkillParamsInt("comboNumMultiple");
                if (comboNumMultipleParam != 0)
                {
                    // comboNum counts legs after the first, so the total number of legs is
                    // multiplied. For example, comboNum 2 with multiple 2 gives (3 × 2) − 1 = 5.
                    // The multiple applies after the random extra combos.
                    comboNum = ((comboNum + 1) * comboNumMultipleParam) - 1;
                }

                int lastingTimeParam = skill.GetSkillParamsInt("lastingTime");
                if (lastingTimeParam != 0)
                {
                    lastingTime += lastingTimeParam;
                }

                int minSpeedParam = skill.GetSkillParamsInt("minSpeed");
                if (minSpeedParam != 0)
                {
                    minSpeed += minSpeedParam;
                }

                int splitSkillIdParam = skill.GetSkillParamsInt("splitSkillId");
                if (splitSkillIdParam != 0)
                {
                    splitSkillId = splitSkillIdParam;
                }

                int distanceParam = skill.GetSkillParamsInt("distance");
                if (distanceParam != 0)
                {
                    distance += distanceParam;
                }

                int delayLastingTimeParam = skill.GetSkillParamsInt("delayLastingTime");
                if (delayLastingTimeParam != 0)
                {
                    delayLastingTime = delayLastingTimeParam;
                }
            }

            isFixCombo = false;
            atkStepKey = "atkStep";
            // Resets the shared step counter, so UpdateLogic only picks up values written to it
            // after this entity was created.
            skill.SetSkillParamsInt(atkStepKey, 0);

            // The maxima are captured after all param adjustments, so they include the random
            // extra combos and the multiplier.
            maxReboundNum = reboundNum;
            maxComboNum = comboNum;
            maxLastingTime = lastingTime;

            isWaitAtkEntityFinish = GetBool("isWaitAtkEntityFinish");

            atkEntityIntervalTimeCount = 0;

            // Only a nonzero skill value arms the end-before event. Otherwise the field stays 0
            // and UpdateLogic skips it.
            if (skill.atkEntityEndBeforeTime != 0)
            {
                atkEntityEndBeforeTime = skill.atkEntityEndBeforeTime;
            }

            if (splitSkillId != 0)
            {
                splitAtkTime = 0;
            }

            VInt3 beginPos = relEntity.GetPos();

            // The skill's extra_param type is compared with a fixed string. When it matches, the
            // begin position comes from the entity data, or else from the skill's begin position
            // (SplitAttack sets this through SetBeginPos), or else stays at the releaser.
            isAtkDerive = ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "类型") == "攻击衍生";
            if (isAtkDerive)
            {
                if (currentEntityData.beginPos != null)
                {
                    beginPos = currentEntityData.beginPos;
                }
                else
                {
                    VInt3 skillBeginPos = skill.GetBeginPos();
                    if (skillBeginPos != null)
                    {
                        beginPos = skillBeginPos;
                    }
                }
            }

            if (!isAtkDerive)
            {
                // Other projectiles start at the releaser shifted by the config flyOffsetPos (x
                // and z only) along the normalized release direction.
                var v3Offset = VInt3.Pop(entityData.transInfo.dirX, 0, entityData.transInfo.dirZ);
                v3Offset.Normalize();

                VInt3 flyOffsetPos = GetVInt3("flyOffsetPos");
                VInt3 offsetPos = VInt3.Pop(flyOffsetPos.x, 0, flyOffsetPos.z);

                if (skillId == 40600)
                {
                    beginPos = new VInt3(beginPos.x, beginPos.y, beginPos.z + 1800);
                }
                else
                {
                    beginPos = BattleUtils.GetEntityFowardBulletOffsetPos(relEntity, beginPos, offsetPos, v3Offset);
                }

                // For skill 12709 the begin point moves 800 units further along the release
                // direction when the target grid is one of the grids GetRangeGridsByDict returns
                // for these offset pairs around the releaser's grid.
                if (skillId == 12709)
                {
                    int[][] params40 = new int[][]{
                    new []{-7,0},
                    new []{-6,0},
                    new []{-5,0},
                    new []{-4,0},
                    new []{-3,0},

                    new []{3,0},
                    new []{4,0},
                    new []{5,0},
                    new []{6,0},
                    new []{7,0}};
                    HashSet<int> gridIds = BattleUtils.GetRangeGridsByDict(relEntity.curGrid, params40);
                    if (gridIds.Contains(currentEntityData.targetGrid))
                    {
                        v3Offset.NormalizeTo(800);
                        beginPos.x += v3Offset.x;
                        beginPos.z += v3Offset.z;
                    }
                }
            }

            endPos = currentEntityData.targetPos;

            // For skill 13003 a target on a grid whose rampart length is 1 or less gets its end
            // point pushed 1800 units in +z. The skill also gets a 300 ms start delay.
            if (skill.skillId == 13003)
            {
                int gridId = battleLevelProxy.PosToGrid(endPos.x, endPos.z);
                int rampartLength = battleProxy.GetRampartLength(gridId);
                if (rampartLength <= 1)
                {
                    endPos.z += 1800;
                }

                currentEntityData.delayStartTime = 300;
            }
            else if (skillId == 50202)
            {
                showEffectTime = 1600;
                showEffectId = 301509;
                currentEntityData.delayStartTime = 1100;
            }
            else if (skillId == 502020)
            {
                currentEntityData.delayStartTime = 1100;
            }
            else if (skillId == 50001)
            {
                windLastPos = new VInt3(0, 0, 0);
            }
            else if (skillId == 60111)
            {
                entityData.delayStartTime = 1300;
            }

            // A nonzero moveTime makes the projectile decelerate linearly. With targetDirLine,
            // addSpeed = −moveSpeed × 1000 / moveTime, so speed reaches zero after moveTime ms
            // unless minSpeed clamps it. For example, moveSpeed 6000 and moveTime 500 give −12000
            // per second.
            if (moveTime != 0)
            {
                int moveMode = GetInt("targetMode");
                if (moveMode == (int)targetMode.targetDirLine)
                {
                    int moveSpeed = GetInt("moveSpeed");
                    addSpeed = -IntMath.Divide(moveSpeed * 1000, moveTime);
                    InitAttr("base_move_speed", moveSpeed);
                }
                else if (moveMode == (int)targetMode.targetPos)
                {
                    // The start speed is twice the average speed, so a linear slowdown to zero
                    // covers the distance in moveTime. For example, a distance of 3000 and
                    // moveTime 1000 give speed 6000 and addSpeed −6000, which averages 3000 over
                    // one second.
                    int dis = IntMath.Sqrt((endPos.x - beginPos.x) * (endPos.x - beginPos.x) + (endPos.z - beginPos.z) * (endPos.z - beginPos.z));
                    int moveSpeed = IntMath.Divide(dis * 1000, moveTime) * 2;
                    addSpeed = -IntMath.Divide(moveSpeed * 1000, moveTime);
                    InitAttr("base_move_speed", moveSpeed);
                }
            }
            initAddSpeed = addSpeed;

            // Hide timing depends on the releaser and the skill. The first matching branch wins,
            // so skill 13001 only gets its 200 ms when the releaser is neither baseId 20005 nor a
            // role strategy.
            if (relEntity.entityData.baseId == 20005)
            {
                isMoveCompleteHideMain = true;
            }
            else if (relEntity.IsRoleStrategy())
            {
                startHideTime = 300;
            }
            else if (skillId == 13001)
            {
                startHideTime = 200;

                if (entityData.skill.GetFollowEntity().entityData.skill.skillId == 13003)
                {
                    currentEntityData.delayStartTime = 300;
                }
            }

            // The start delay is added to any hide time. For example, 200 + 300 keeps the visual
            // hidden and the entity stopped for 500 ms.
            if (currentEntityData.delayStartTime != 0)
            {
                int nowHideTime = startHideTime;
                startHideTime = currentEntityData.delayStartTime + nowHideTime;
                isStartHide = true;
                isStop = true;
            }

            CreateObject();

            InitPos(beginPos.x, beginPos.y, beginPos.z);

            // When the skill's type string matches this other fixed value, the projectile is bound
            // to the skill's follow entity as its track entity.
            bool isAtkFollow = ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "类型") == "攻击跟随";
            if (isAtkFollow)
            {
                BattleBaseAtkEntity trackEntity = entityData.skill.GetFollowEntity();
                SetTrackEntity(trackEntity, true);
            }

            // Both the start effect id and its duration must be nonzero. The visual is shown right
            // away so the start effect is not hidden with it.
            if (showEffectId != 0 & showEffectTime != 0)
            {
                tposeTransform.SetActive(true);
                PlayStartEffect(showEffectId, showEffectTime);
            }

            // Tornado and wind projectiles face +z instead of the target. Tornadoes also push
            // their end point 800 units in +z when the target grid's rampart length is 1 or less.
            if (isTornado || isBigTornado)
            {
                InitRotate(beginPos, beginPos + VInt3.Pop(0, 0, 1));
                int gridId = battleLevelProxy.PosToGrid(endPos.x, endPos.z);
                int rampartLength = battleProxy.GetRampartLength(gridId);
                if (rampartLength <= 1)
                {
                    endPos.z += 800;
                }
            }
            else if (isElfWind)
            {
                InitRotate(beginPos, beginPos + new VInt3(0, 0, 1));
            }
            else if (isAtkFollow)
            {
                InitRotate(beginPos, beginPos + VInt3.Pop(0, 0, 1));
            }
            else
            {
                InitRotate(beginPos, endPos);
            }

            // Gives the spine root a fixed X tilt of 90° and the negative of the parent's yaw,
            // adding 180° for PvP-flipped groups, so the model does not turn with the flight
            // direction.
            if (tposeRootTransform != null)
            {
                float rotatY = -tposeTransform.localEulerAngles.y;
                if (battleProxy.IsPvpFlipEntity(entityData.groupIndex))
                {
                    rotatY += 180f;
                }
                CustomUnityUtils.SetLocalEulerAngles(tposeRootTransform, 90f, rotatY, 0f);
            }

            // Starts the first leg. OnMoveComplete runs on arrival. startPos records the begin
            // position for the later move-complete event.
            MoveToLockY(endPos, OnMoveComplete);
            startPos = CloneUtils.Copytab(beginPos);

            battleEventCtrl.OnAtkEntityMoveBegin(this, entityData.relId, skill.skillId, beginPos, entityData.isEnergyAtk);

            lastTargetEntityId = entityData.targetId;

            // Skill-specific damage queues come from constant table rows and pass through
            // CloneUtils.Copytab before Attack consumes them with RemoveAt.
            if (skillId == 13200)
            {
                aryFinalDmgAppend = CloneUtils.Copytab(Game.BussinessData.DT.BattleData.data_chess_const[121].GetArrayArrayInt()[0]);
            }
            else if (skillId == 35700 || skillId == 35707)
            {
                aryFinalDmgRatio = CloneUtils.Copytab(Game.BussinessData.DT.BattleData.data_chess_const[127].GetArrayArrayInt()[0]);
            }
            else if (skillId == 12700 || skillId == 12709)
            {
                aryFinalDmgRatio = CloneUtils.Copytab(Game.BussinessData.DT.BattleData.data_chess_const[128].GetArrayArrayInt()[0]);
                finalDmgRatioDmgShow = BattleDefine.DmgShow.ice;
            }
        }

        /// <summary>
        /// Resolves the fly and hide effect ids, creates the empty container objects, plays the fly
        /// effect, optionally loads a flying model, sets up scale growth, and hides the visual
        /// while isStartHide is set.
        /// </summary>
        void CreateObject()
        {
            poolEffectId = GetInt("flyEffectId");
            hideEffectId = GetInt("hideEffectId");
            BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
            if (GetBool("isChangeByParam"))
            {
                // The effectParam mapping is applied first. A nonzero flyEffectId param then
                // overrides whatever it chose.
                var flyParamList = entityData.skill.GetSkillParamsArrayInt("effectParam");
                if (flyParamList != null)
                {
                    int effectId = BattleUtils.GetEffectIdByParam(battleEntityProxy.GetEntity(entityData.relId).entityData.baseId, entityData.skill.skillId, flyParamList, poolEffectId);
                    if (effectId != 0)
                    {
                        poolEffectId = effectId;
                    }
                }

                int flyEffectIdParam = entityData.skill.GetSkillParamsInt("flyEffectId");
                if (flyEffectIdParam != 0)
                {
                    poolEffectId = flyEffectIdParam;
                }

                int hideEffectIdParam = entityData.skill.GetSkillParamsInt("hideEffectId");
                if (hideEffectIdParam != 0)
                {
                    hideEffectId = hideEffectIdParam;
                }
            }

            PlayEffect();

            // A nonzero spineId adds a model root under tposeTransform, raised by the hero tpose Y
            // offset and shifted by the optional spineOffsetPos (stored in thousandths).
            if (GetInt("spineId") != 0)
            {
                tposeRoot = BattleUtils.GetEmptyObject(out tposeRootTransform);

                bool isLookRight = relEntity.forward.x > 0;
                Vector3 spineOffsetPos = new Vector3(
                    isLookRight ? 0 : 0,
                    BattleDefine.EntityTposeOffsetY.hero * 0.001f,
                    0
                    );

                if (ExistsParam("spineOffsetPos"))
                {
                    VInt3 customOffset = GetVInt3("spineOffsetPos");
                    // The custom x offset is mirrored when the releaser faces +x. The z offset is
                    // negated in a flipped battle or for a PvP-flipped group.
                    spineOffsetPos.x += (isLookRight ? -customOffset.x : customOffset.x) * 0.001f;
                    spineOffsetPos.y += customOffset.y * 0.001f;
                    float customOffsetZ = customOffset.z * 0.001f;

                    if (battleProxy.IsFlipBattle())
                    {
                        customOffsetZ = -customOffsetZ;
                    }
                    else if (battleProxy.IsPvpFlipEntity(entityData.groupIndex))
                    {
                        customOffsetZ = -customOffsetZ;
                    }
                    spineOffsetPos.z += customOffsetZ;
                }

                CustomUnityUtils.SetParentNormalizedPosition(tposeRootTransform, tposeTransform, spineOffsetPos.x, spineOffsetPos.y, spineOffsetPos.z);

                int spineId = GetInt("spineId");
                isFollowEntitySpine = spineId == -1;

                if (isFollowEntitySpine)
                {
                    modelId = relEntity.modelId;
                    skinId = relEntity.skinId;
                    animId = relEntity.animId;
                }
                else
                {
                    modelId = spineId;
                    skinId = spineId;
                    animId = spineId;
                }

                tposeScale = new Vector3(1f, 1f, 1f);
                if (isFollowEntitySpine)
                {
                    // Maps the releaser's step to a scale in thousandths. For example, step 3
                    // gives 1.1, with x set to −1.1 when the releaser faces +x to mirror the
                    // model. A step outside 1–4 throws KeyNotFoundException.
                    int step = relEntity.entityData.step;
                    Dictionary<int, int> data_step = new Dictionary<int, int>()
                    {
                        {1, 900},
                        {2, 1000},
                        {3, 1100},
                        {4, 1300}
                    };
                    float entityScale = data_step[step] * 0.001f;
                    tposeScale.Set(isLookRight ? -entityScale : entityScale, entityScale, entityScale);
                }

                TposeSetting setting = new TposeSetting();
                setting.modelPath = string.Format("Unit/{0}/{1}.prefab", modelId, modelId);
                setting.skinPath = string.Format("Unit/{0}/{1}.tga", modelId, skinId);
                setting.animCtrlPath = string.Format("Unit/{0}/{1}.controller", modelId, animId);
                setting.skinId = skinId;
                setting.modelId = modelId;
                setting.isPool = true;
                setting.noShadow = true;
                setting.modelId = modelId;
                setting.gIndex = relEntity.entityData.groupIndex;
                setting.groupIndex = entityData.groupIndex;
                // Models whose exInfo3 equals the spine tag load through the hero tpose queue, and
                // the rest through the unit queue. OnTposeLoaded finishes parenting when loading
                // completes.
                if (EntityInfoManager.Instance.dict[modelId].exInfo3 == BattleDefine.spineTag)
                {
                    tpose = TposeManager.Instance.AddHeroTpose(setting, OnTposeLoaded);
                    TposeManager.Instance.LoadHeroTpose();
                }
                else
                {
                    tpose = TposeManager.Instance.AddUnitTpose(setting, OnTposeLoaded);
                    TposeManager.Instance.LoadUnitTpose();
                }

                // Registration is undone by modelId in __delete and at the end of delayed removal.
                relEntity.AddFlySpineEntity(modelId,this);
            }

            int curSkillId = entityData.skillId;
            // These skills grow from a zeroed scale toward targetScale at scaleSpeed. Skill 13003
            // uses a different initial ChangeScale and keeps curScale as it was. Any other skill
            // with a targetScale grows from 1000.
            if (curSkillId == 13000 || curSkillId == 1020 || curSkillId == 13001)
            {
                ChangeScale(-1000, 100000, 0);
                curScale = 0;
                targetScale = GetInt("targetScale");
                scaleSpeed = GetInt("scaleSpeed");
                changeScale = true;
            }
            else if (curSkillId == 13003)
            {
                ChangeScale(-250, 100000, 0);
                targetScale = GetInt("targetScale");
                scaleSpeed = GetInt("scaleSpeed");
                changeScale = true;
            }
            else if (GetInt("targetScale") != 0)
            {
                curScale = 1000;
                targetScale = GetInt("targetScale");
                scaleSpeed = GetInt("scaleSpeed");
                changeScale = true;
            }

            if (isStartHide)
            {
                tposeTransform.SetActive(false);
            }

            if (DebugUtils.IS_DEBUG)
            {
                gameObject.name = string.Format("直线飞行跟踪攻击实体.[释放ID.{0}][id.{1}]", entityData.relId, entityData.id);
            }

            // Skill 13003 registers itself as the skill's main attack entity and holds still for
            // 2000 ms before it moves.
            if (entityData.skill.skillId == 13003)
            {
                entityData.skill.mainAtkEntity = this;
                stayStillTime = 2000;
            }
        }

        /// <summary>
        /// Parents the loaded model under the spine root with the group-translated layer and the
        /// tposeScale set before loading was requested.
        /// </summary>
        void OnTposeLoaded(TposeResult result)
        {
            int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2, entityData.groupIndex);
            CustomUnityUtils.SetParentNormalizedLayerAndScale(tpose.transform, tposeRootTransform, layer, tposeScale.x, tposeScale.y, tposeScale.z);
        }

        /// <summary>
        /// Builds the fly effect as a BulletEffect under tposeTransform, on the top layer when
        /// flyIsTop. It also works out the removal and hide timings used later by SetRemove and
        /// UpdateLogic.
        /// </summary>
        void PlayEffect()
        {
            if (poolEffectId != 0)
            {
                bool isTop = GetBool("flyIsTop");
                int layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
                string bulletEffectPath = UtilsPath.GetSkillEffect(poolEffectId);

                bulletEffect = new BulletEffect(entityData.groupIndex);
                bulletEffect.SetIsTop(isTop);
                bulletEffect.SetIsBottom(GetBool("flyIsBottom"));
                bulletEffect.SetEffectPath(bulletEffectPath, poolEffectId);

                if (GetBool("isChangeByParam"))
                {
                    // effectScale may be stored as an int or a float. The final scale is the param
                    // plus 1, so 0.5 gives 1.5, and 0 leaves the scale unchanged.
                    float effectScaleParam = 0f;
                    if (entityData.skill.IsSkillParamsInt("effectScale"))
                    {
                        effectScaleParam = entityData.skill.GetSkillParamsInt("effectScale");
                    }
                    else
                    {
                        effectScaleParam = entityData.skill.GetSkillParamsFloat("effectScale");
                    }

                    if (effectScaleParam != 0f)
                    {
                        float endScale = effectScaleParam + 1;
                        bulletEffect.SetScale(endScale, endScale, endScale);
                    }
                }

                // Only the y of flyOffsetPos is applied to the effect here. Create already used x
                // and z to offset the begin position.
                var flyOffsetPos = GetVInt3("flyOffsetPos");
                if (flyOffsetPos.y != 0)
                {
                    bulletEffect.SetPos(null, flyOffsetPos.y * 0.001f, null);
                }

                if (currentEntityData.effectRotateZ != null)
                {
                    bulletEffect.SetRotate(null, null, currentEntityData.effectRotateZ);
                }

                bulletEffect.SetLayer(layer);
                bulletEffect.BindParent(tposeTransform);

                // A match in any of the three timing tables registers OnEffectLoaded, so the
                // Animator or sprite player can be cached once the effect loads.
                bool isHasHideTime = dicSkillIdAnimatorHideTime.TryGetValue(entityData.skillId, out int showEffectAnimatorHideTime);
                bool isDelayRemoveTime = dicEffectIdAnimatorDelayRemoveTime.TryGetValue(poolEffectId, out int delayRemoveTimeParam);
                bool isDelayRemoveTime2 = dicEffectIdAnimationDelayRemoveTime.TryGetValue(poolEffectId, out int delayRemoveTimeParam2);

                bool isHurler = false;
                if (isHasHideTime || isDelayRemoveTime || isDelayRemoveTime2 || isHurler)
                {
                    bulletEffect.SetEffectLoadCallback(OnEffectLoaded);

                    if (isHasHideTime)
                    {
                        hideEffectAnimatiorTime = showEffectAnimatorHideTime;
                    }
                    else if (isDelayRemoveTime)
                    {
                        delayRemoveTime = delayRemoveTimeParam;
                    }
                    else if (isDelayRemoveTime2)
                    {
                        delayRemoveTime = delayRemoveTimeParam2;
                    }
                }

                // For these two effect ids OnEffectLoaded also caches the Animators at two fixed
                // child paths, and SetRemove plays one of two clips on them.
                if (poolEffectId == 301047 || poolEffectId == 301050)//火凤
                {
                    bulletEffect.SetEffectLoadCallback(OnEffectLoaded);
                    if (isFenghuangBullect)
                    {
                        delayRemoveTime = 1700;
                    }
                    else
                    {
                        delayRemoveTime = 500;
                    }
                }

                isFenghuangBullect = entityData.skill.ExistsSkillParams("isFenghuangBullect");

                int skillId = entityData.skill.skillId;
                // The movement flags are set here, inside the nonzero-effect branch, and are read
                // by Create after CreateObject returns.
                isTornado = skillId == 13000 || skillId == 1020;
                isBigTornado = skillId == 13003;
                isElfWind = skillId == 50202 || skillId == 502020;

                // Skill 13001 tilts the effect 60° around X. For PvP-flipped groups the listed
                // effect ids are turned 180° around Y.
                if (skillId == 13001) // 龙卷射击
                {
                    bulletEffect.SetRotate(60, 0, 0);
                }
                else if (battleProxy.IsPvpFlipEntity(entityData.groupIndex))
                {
                    if (poolEffectId == 301323 || poolEffectId == 301324 || poolEffectId == 301325 || poolEffectId == 301486 || poolEffectId == 301510 || poolEffectId == 301326 || poolEffectId == 301328)
                    {
                        bulletEffect.SetRotate(0, 180, 0);
                    }
                }

                // Final timings: the skill-id hide time first, then the Animator table, then the
                // animation table. The two fixed effect ids then set delayRemoveTime to 1700 or
                // 500 depending on isFenghuangBullect.
                if (dicSkillIdAnimatorHideTime.ContainsKey(entityData.skillId))
                {
                    hideEffectAnimatiorTime = dicSkillIdAnimatorHideTime[entityData.skillId];
                }
                else if (dicEffectIdAnimatorDelayRemoveTime.ContainsKey(poolEffectId))
                {
                    delayRemoveTime = dicEffectIdAnimatorDelayRemoveTime[poolEffectId];
                }
                else if (dicEffectIdAnimationDelayRemoveTime.ContainsKey(poolEffectId))
                {
                    delayRemoveTime = dicEffectIdAnimationDelayRemoveTime[poolEffectId];
                }
                if (poolEffectId == 301047 || poolEffectId == 301050)
                {
                    if (isFenghuangBullect)
                    {
                        delayRemoveTime = 1700;
                    }
                    else
                    {
                        delayRemoveTime = 500;
                    }
                }

                bulletEffect.Play();
            }
        }

        /// <summary>
        /// Caches what the fade needs, following the same table priority as PlayEffect.
        /// Animator-table effects start "show". Animation-table effects keep their sprite player
        /// disabled until removal. Skill 40600 gets both an Animator and a disabled sprite player.
        /// </summary>
        void OnEffectLoaded(GameObject effectObj)
        {
            if (dicSkillIdAnimatorHideTime.TryGetValue(entityData.skillId, out int showEffectAnimatorHideTime))
            {
                animator = effectObj.transform.GetNodeAnimatorComponent("texiao");
                if (animator != null)
                {
                    animator.Play("show");
                }

                if (entityData.skillId == 40600)
                {
                    animation = null;
                    Transform animRootTF = effectObj.transform.Find("texiao");
                    if (animRootTF != null)
                    {
                        animation = animRootTF.GetComponent<SpriteGPUPlayerControl>();
                        if (animation != null)
                        {
                            animation.enabled = false;
                        }
                    }
                }
            }
            else if (dicEffectIdAnimatorDelayRemoveTime.TryGetValue(poolEffectId, out int delayRemoveTimeParam))
            {
                animator = effectObj.transform.GetNodeAnimatorComponent("texiao");
                if (animator != null)
                {
                    animator.Play("show");
                }
            }
            else if (dicEffectIdAnimationDelayRemoveTime.TryGetValue(poolEffectId, out int delayRemoveTimeParam2))
            {
                animation = null;
                Transform animRootTF = effectObj.transform.Find("texiao");
                if (animRootTF != null)
                {
                    animation = animRootTF.GetComponent<SpriteGPUPlayerControl>();
                    if (animation != null)
                    {
                        animation.enabled = false;
                    }
                }
            }
            if (poolEffectId == 301047 || poolEffectId == 301050)
            {
                animator1 = effectObj.transform.Find("texiao/fenghuang01").GetComponent<Animator>();
                animator2 = effectObj.transform.Find("texiao/fenghuang02").GetComponent<Animator>();
            }
        }

        /// <summary>
        /// Per-tick driver. It runs the start delay, the life extension param, deferred move
        /// events, delayed removal, cancel checks, combo waits and movement, tornado pauses,
        /// tracking, split and normal attacks, the speed curve, timers and effects, the end checks
        /// and rebounds, in that order.
        /// </summary>
        public override void UpdateLogic(int delta)
        {
            // Reveals the visual once startHideTime has elapsed, or on the first tick when it is
            // zero. For example, 500 ms with 33 ms ticks reveals on the 16th tick (528 ms).
            if (isStartHide)
            {
                if (startHideTime != 0)
                {
                    startHideTime -= delta;
                    if (startHideTime <= 0)
                    {
                        startHideTime = 0;
                        isStartHide = false;
                        isStop = false;
                        tposeTransform.SetActive(true);
                    }

                }
                else
                {
                    isStartHide = false;
                    isStop = false;
                    tposeTransform.SetActive(true);
                }
            }

            if (isStop)
            {
                return;
            }

            GeometryEntitySkill skill = entityData.skill;
            // A "nowLastingTime" skill param written from elsewhere extends lastingTime once. It
            // is zeroed so the same amount is not added on the next tick.
            int nowLastingTime = skill.GetSkillParamsInt("nowLastingTime");
            if (skill.ExistsSkillParams("nowLastingTime"))
            {
                lastingTime += nowLastingTime;
                skill.SetSkillParamsInt("nowLastingTime", 0);
            }

            VInt3 pos = GetPos();

            if (isMoveComplete)
            {
                isMoveComplete = false;
                battleEventCtrl.OnAtkEntityMoveComplete(this, entityData.relId, skill.skillId, pos, startPos, entityData.isEnergyAtk);
            }
            if (isMoveBegin)
            {
                isMoveBegin = false;

                startPos = CloneUtils.Copytab(pos);
                battleEventCtrl.OnAtkEntityMoveBegin(this, entityData.relId, skill.skillId, pos, entityData.isEnergyAtk);
            }

            // During delayed removal nothing else runs. When the countdown ends, the flying model
            // registration is removed by modelId, the visual is hidden, and the entity is removed
            // without passing through IsCancel.
            if (isDelayRemove)
            {
                delayRemoveTime -= delta;
                if (delayRemoveTime > 0)
                {
                    return;
                }

                if (GetInt("spineId") != 0 && relEntity != null)
                {
                    relEntity.RemoveFlySpineEntitysBySpineID(modelId);
                }
                SetActive(false);
                battleEntityProxy.RemoveAtkEntity(this);
                return;
            }

            // After SetRemove (without a delay) or once the releaser becomes invalid, the end
            // event fires and the entity is removed on this tick.
            if (IsCancel())
            {
                return;
            }

            if (reboundCoolingTime > 0)
            {
                reboundCoolingTime -= delta;
            }

            //累计连击次数
            if (!isFixCombo)
            {
                int atkStepNum = skill.GetSkillParamsInt(atkStepKey);
                if (atkStepNum > 0)
                {
                    maxComboNum += atkStepNum;
                    comboNum += atkStepNum;
                    isFixCombo = true;
                }
            }

            // A pending combo wait suspends movement, and OnCombo runs once it reaches zero, so a
            // wait of 0 fires on the next tick. Otherwise movement runs unless the life extension
            // froze it or a stay-still time is still counting down.
            if (comboWaitTime != null)
            {
                comboWaitTime -= delta;
                if (comboWaitTime <= 0)
                {
                    OnCombo();
                    comboWaitTime = null;
                }
            }
            else
            {
                if (!isKeep)
                {
                    if (stayStillTime > 0)
                    {
                        stayStillTime -= delta;
                    }
                    else
                    {
                        UpdateMoveLogic(delta);
                    }
                }
            }

            if (circleTime != null)
            {
                circleTime -= delta;
                if (circleTime <= 0)
                {
                    circleTime = null;
                    TornadoFindNext();
                }
            }

            if (trackEntity != null)
            {
                UpdatePosByTrackEntity();
            }

            SplitAttack(delta);

            Attack(delta);

            // The per-tick change is addSpeed × delta / 1000. For example, −12000 with a 33 ms
            // tick lowers move_speed by 396. Passing a limit sets the additive attribute so the
            // total equals the limit and zeroes addSpeed. addAddSpeed is still added in that same
            // tick, so a nonzero addAddSpeed starts the change again.
            if (addSpeed != 0)
            {
                string key = BattleDefine.Attr.move_speed;
                ChangeAttr(key, IntMath.Divide(addSpeed * delta, 1000), BattleDefine.AttrType.Add);
                long nowSpeed = GetTotalAttr(key);
                if (maxSpeed != 0 && nowSpeed > maxSpeed)
                {
                    long baseSpeed = GetBaseAttr(key);
                    SetAttr(BattleDefine.AddAttrName.Dict[key], maxSpeed - baseSpeed);
                    addSpeed = 0;
                }
                if (minSpeed != 0 && nowSpeed < minSpeed)
                {
                    long baseSpeed = GetBaseAttr(key);
                    SetAttr(BattleDefine.AddAttrName.Dict[key], minSpeed - baseSpeed);
                    addSpeed = 0;
                }
                if (addAddSpeed != 0)
                {
                    addSpeed += addAddSpeed;
                }
            }

            lastingTime -= delta;

            // The interval event fires each time the counter reaches the skill's interval, keeping
            // the remainder. For example, with interval 300 and 200 ms ticks it fires at 400 (100
            // left) and again at 600 (0 left).
            if (skill.atkEntityIntervalTime != 0)
            {
                VInt3 eventPos = pos;
                // Only for skill 50001. The event position falls back to the last on-grid point
                // whenever the current position maps to grid 0.
                if (windLastPos != null)
                {
                    int eventPosGridId = battleLevelProxy.PosToGrid(eventPos.x, eventPos.z);
                    if (eventPosGridId != 0)
                    {
                        windLastPos.Set(eventPos.x, eventPos.y, eventPos.z);
                    }
                    else
                    {
                        eventPos = windLastPos;
                    }
                }

                atkEntityIntervalTimeCount += delta;
                if (atkEntityIntervalTimeCount >= skill.atkEntityIntervalTime)
                {
                    battleEventCtrl.OnAtkEntityIntervalTime(this, entityData.relId, skill.skillId, eventPos, entityData.isEnergyAtk, currentEntityData.isFirstFindEntity);
                    atkEntityIntervalTimeCount -= skill.atkEntityIntervalTime;
                }
            }

            // Fires the end-before event once, when the remaining lifetime first drops to the
            // threshold or below.
            if (atkEntityEndBeforeTime != 0)
            {
                if (lastingTime <= atkEntityEndBeforeTime)
                {
                    battleEventCtrl.OnAtkEntityEndBefore(this, entityData.relId, skill.skillId, pos, false);
                    atkEntityEndBeforeTime = 0;
                }
            }

            // Spawns the hide effect once, on the current visual, when the remaining lifetime
            // reaches hideEffectLastTime. It runs for that many ms. If hideEffectLastTime is not
            // configured, this happens once lastingTime reaches 0 or below.
            int hideEffectLastTime = GetInt("hideEffectLastTime");
            if (!isShowHideEffect && lastingTime <= hideEffectLastTime)
            {
                isShowHideEffect = true;
                if (hideEffectId != 0)
                {
                    int groupIndex = entityData.groupIndex;
                    bool isTop = GetBool("flyIsTop");
                    int layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
                    string hideEffectPath = UtilsPath.GetSkillEffect(hideEffectId);

                    SimpleEffect effect = new SimpleEffect(groupIndex);
                    effect.SetIsTop(isTop);
                    effect.SetIsBottom(GetBool("flyIsBottom"));
                    effect.SetEffectPath(hideEffectPath, hideEffectId);
                    effect.SetLayer(layer);
                    effect.SetTime(hideEffectLastTime * 0.001f, 0);
                    effect.BindParent(tposeTransform);
                    effect.Play();
                }
            }

            // Set by OnMoveComplete while combos remain for releasers that hide the main node. The
            // fly effect is detached to the world effect node at the current position, its main
            // child is hidden for 0.4 s, and the effect is handed to battleEffectCtrl. The
            // completion callback re-enables the main child, and OnCombo creates a new effect.
            if (isHideBulletEffectMain)
            {
                isHideBulletEffectMain = false;

                if (bulletEffect.effect != null)
                {
                    Transform effectMainNode = bulletEffect.effect.transform.Find("texiao/main");
                    if (effectMainNode != null)
                    {
                        effectMainNode.SetSmartActive(false);
                        bulletEffect.SetComplete((id, assetId) =>
                        {
                            if (effectMainNode != null)
                            {
                                effectMainNode.SetSmartActive(true);
                            }
                        });
                    }
                }

                VInt3 pos2 = GetPos();
                bulletEffect.SetParent(MultiPlayer.Instance.GetEffectNode(entityData.groupIndex));
                bulletEffect.SetPos(pos2.x * 0.001f, pos2.y * 0.001f, pos2.z * 0.001f);
                bulletEffect.SetTime(0.4f, 0);
                bulletEffect.BeginPlayTimer();
                battleEffectCtrl.dicCareEffects[bulletEffect.id] = bulletEffect;
                bulletEffect = null;
            }

            // Split-firing projectiles are removed once their frame target x leaves the range
            // −6400 to 6400.
            if (splitSkillId != 0)
            {
                bool isDeath = false;
                VInt3 nowPos = GetFrameTargetPos();
                if (nowPos.x < -6400)
                {
                    isDeath = true;
                }
                else if (nowPos.x > 6400)
                {
                    isDeath = true;
                }
                if (isDeath)
                {
                    SetRemove(true);
                }
            }

            if (lastingTime <= 0)
            {
                SetRemove(true);
            }
            else
            {
                // Starts the end animation once when the remaining lifetime reaches
                // hideEffectAnimatiorTime. Toggling the bullet effect off and on restarts it,
                // except for skill 40600.
                if (hideEffectAnimatiorTime != 0)
                {
                    if (lastingTime <= hideEffectAnimatiorTime)
                    {
                        hideEffectAnimatiorTime = 0;

                        if (animation != null)
                        {
                            animation.enabled = true;
                            if (entityData.skillId != 40600)
                            {
                                bulletEffect.SetActive(false);
                                bulletEffect.SetActive(true);
                            }
                        }

                        if (animator != null)
                        {
                            animator.Play("hide");
                        }
                    }
                }
            }

            if (isWaitAtkEntityFinish)
            {
                if (relEntity == null || relEntity.isDisableRemove)
                {
                    SetRemove(true);
                }
            }

            // Runs last, so a bounce re-aims after this tick's movement and attacks.
            CheckRebound();
        }

        /// <summary>
        /// Only skill 40600 bounces. The frame target position is compared with the scene borders.
        /// The bottom border also requires a downward z direction, and the top border has no
        /// direction check. A wall normal is chosen, the direction is reflected against it, and a
        /// new line leg starts.
        /// </summary>
        void CheckRebound()
        {
            if (entityData.skillId != 40600)
            {
                return;
            }

            VInt3 reboundPos = null;
            VInt3 frameTargetPos = GetFrameTargetPos();
            VInt3 v3Dir = new VInt3(entityData.transInfo.dirX, 0, entityData.transInfo.dirZ);

            int right = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right);
            int left = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left);
            int up = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up);
            int down = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down);

            if (frameTargetPos.x < left && v3Dir.x < 0)
            {
                reboundPos = new VInt3(1, 0, 0);
            }
            else if (frameTargetPos.x > right && v3Dir.x > 0)
            {
                reboundPos = new VInt3(-1, 0, 0);
            }
            else if (frameTargetPos.z < down)
            {
                if (v3Dir.z < 0)
                {
                    reboundPos = new VInt3(0, 0, 1);
                }
            }
            else if (frameTargetPos.z > up)
            {
                reboundPos = new VInt3(0, 0, -1);
            }

            int frameTargetGrid = battleLevelProxy.PosToGrid(frameTargetPos.x, frameTargetPos.z);
            // && binds tighter than ||, so this checks inside cooperate battles for either of two
            // cases: entering a type-1 highland grid while moving with x ≤ 0, or entering a type-2
            // highland grid while moving with x ≥ 0.
            if (battleProxy.IsCooperate() && (!battleLevelProxy.IsHighlandGrid(curGrid, 1) && battleLevelProxy.IsHighlandGrid(frameTargetGrid, 1) && v3Dir.x <= 0 || !battleLevelProxy.IsHighlandGrid(curGrid, 2) && battleLevelProxy.IsHighlandGrid(frameTargetGrid, 2) && v3Dir.x >= 0))
            {
                VInt3 curCenterPos = battleLevelProxy.GetGridPosByVint3(frameTargetGrid);
                int offsetX = frameTargetPos.x - curCenterPos.x;
                int offsetZ = frameTargetPos.z - curCenterPos.z;

                int absOffsetX = Math.Abs(offsetX);
                int absOffsetZ = Math.Abs(offsetZ);

                // The normal follows the larger offset from the grid centre. For example, an
                // offset of (−300, 100) picks the x axis and, since x ≤ 0, the normal (1, 0, 0).
                if (absOffsetX > absOffsetZ)
                {
                    //横
                    if (offsetX <= 0)
                    {
                        reboundPos = new VInt3(1, 0, 0);
                    }
                    else
                    {
                        reboundPos = new VInt3(-1, 0, 0);
                    }
                }
                else
                {
                    if (offsetZ <= 0)
                    {
                        reboundPos = new VInt3(0, 0, 1);
                    }
                    else
                    {
                        reboundPos = new VInt3(0, 0, -1);
                    }
                }
            }

            // A bounce needs rebounds left and an elapsed cooldown. While cooling down nothing
            // happens. With no rebounds left, touching a wall removes the entity.
            if (reboundPos != null)
            {
                if (reboundNum > 0)
                {
                    if (reboundCoolingTime <= 0)
                    {
                        reboundCoolingTime = 200;
                        reboundNum--;

                        VInt3 nowPos = GetPos();
                        VInt3 nowDir = VInt3.Reflect(v3Dir, reboundPos);
                        VInt3 newPos = new VInt3();
                        VInt3 newDir = new VInt3();

                        // The new leg runs from the current position along the reflected direction
                        // to the end point GetLineFlyTargetPos gives. transInfo is updated so
                        // later attacks and bounces use the new direction.
                        BattleUtils.GetLineFlyTargetPos(nowPos, nowDir, false, null, ref newPos, ref newDir, false);

                        entityData.transInfo.posX = newPos.x;
                        entityData.transInfo.posY = newPos.y;
                        entityData.transInfo.posZ = newPos.z;
                        entityData.transInfo.dirX = newDir.x;
                        entityData.transInfo.dirZ = newDir.z;

                        entityData.targetPos = newPos;
                        RotateToPos(entityData.targetPos, false);
                        MoveToLockY(entityData.targetPos, OnMoveComplete);
                        isMoveArrived = false;

                        battleEventCtrl.OnAtkEntityRebound(this, entityData.relId, entityData.skillId, GetPos());
                    }
                }
                else
                {
                    SetRemove(true);
                }
            }
        }

        /// <summary>
        /// Gated by attack mode. It selects targets around the current position using the skill's
        /// damage range, attack count and priority. It may spread poison, applies hits and the hit
        /// effect, raises first-hit events, and may bind a track entity.
        /// </summary>
        void Attack(int delta)
        {
            attackWaitTime += delta;
            if (isStep)
            {
                // stepIndex runs past the last threshold only after the final step hit, so removal
                // comes on the tick after that hit.
                if (stepIndex > stepNum)
                {
                    SetRemove(true);
                    return;
                }
                int step = atkStep[stepIndex - 1];
                if (attackWaitTime < step)
                {
                    return;
                }
                stepIndex++;
            }
            else if (isInterval)
            {
                // Subtracting keeps the overshoot. For example, with interval 500 and 33 ms ticks
                // the first hit is at 528 ms and 28 ms carry over.
                if (attackWaitTime < attackInterval)
                {
                    return;
                }
                attackWaitTime -= attackInterval;
            }

            GeometryEntitySkill skill = entityData.skill;
            RangeInfo range = skill.GetDmgRange();
            int targetNum = skill.GetAtkNum();
            var v3 = GetPos();

            SkillRelTransInfo skillTransform = new SkillRelTransInfo();
            skillTransform.posX = v3.x;
            skillTransform.posY = v3.y;
            skillTransform.posZ = v3.z;
            skillTransform.dirX = entityData.transInfo.dirX;
            skillTransform.dirZ = entityData.transInfo.dirZ;

            var typeP = BattleDefine.TargetPriorityType.keep;
            // Priority types 23 and 25 switch selection to the nearest target. All others keep the
            // default priority.
            if (skill.GetConfig().priority_type == 23 || skill.GetConfig().priority_type == 25)
            {
                typeP = BattleDefine.TargetPriorityType.target_lately_dis;
            }
            List<int> targetIds = GeometrySkillSelector.SkillFindEntity(this, range, skill, skillTransform, null, targetNum, typeP);
            BattleHitParam hitParam = new BattleHitParam();
            hitParam.skillId = entityData.skillId;
            hitParam.skillLev = entityData.skillLev;
            hitParam.groupIndex = entityData.groupIndex;
            hitParam.relFrame = currentEntityData.relFrame;

            hitParam.SetEntity(this);

            // Poisoned targets are paired in order with unpoisoned ones. Each pair copies one
            // random poison buff onto the clean target, with its lastTime scaled by the
            // spreadPoison percent. Pairing stops when the clean targets run out. For example, 3
            // poisoned and 1 clean means only the first poisoned target spreads.
            int spreadPoison = skill.GetSkillParamsInt("spreadPoison");
            if (spreadPoison != 0)
            {
                List<BattleBaseEntity> poisonEntityList = new List<BattleBaseEntity>();
                List<BattleBaseEntity> normalEntityList = new List<BattleBaseEntity>();

                foreach (int entityId in targetIds)
                {
                    BattleBaseEntity findEntity = battleEntityProxy.GetEntity(entityId);

                    if (findEntity.ExistSignBuff(BuffDefine.SpecType.poison))
                    {
                        poisonEntityList.Add(findEntity);
                    }
                    else
                    {
                        normalEntityList.Add(findEntity);
                    }
                }

                if (normalEntityList.Count > 0 && poisonEntityList.Count > 0)
                {
                    int normalEntityIndex = 0;
                    foreach (BattleBaseEntity item in poisonEntityList)
                    {
                        BattleBaseEntity normalEntity = normalEntityList[normalEntityIndex];
                        List<BuffBase> buffList = item.GetSameSpecTypeBuff(item.entityData.id, 1);
                        int randomIndex = BattleHelper.Random(0, buffList.Count - 1);

                        BuffBase buffBase = buffList[randomIndex];

                        var paramDic = new Dictionary<string, object>();
                        paramDic["lastTime"] = BattleHelper.CalPctValue(ConfigUtils.GetParamInt(buffBase.param, "lastTime"), spreadPoison);
                        paramDic["targetId"] = normalEntity.entityData.id;

                        // If the source buff names an entity that still exists, the copy refers to
                        // it. Otherwise the copy carries the source buff's attack, base id, group
                        // and overlay limit.
                        int buffEntityId = ConfigUtils.GetParamInt(buffBase.param, "entityId");
                        BattleBaseEntity buffEntity = battleEntityProxy.GetEntity(buffEntityId);
                        if (buffEntityId != 0 && buffEntity != null)
                        {
                            paramDic["entityId"] = buffEntityId;
                        }
                        else
                        {
                            paramDic["relAtk"] = buffBase.relAttr;
                            paramDic["relBaseId"] = buffBase.relBaseId;
                            paramDic["relGroupIndex"] = buffBase.relGroupIndex;
                            paramDic["maxOverlayNum"] = buffBase.maxOverlayNum;
                        }

                        int addBuffId = buffBase.buffId;
                        // Buffs flagged as position buffs are replaced by buff 1280003 when
                        // copied.
                        if (BattleDefine.IsPositionBuff.TryGetValue(addBuffId, out bool isPositionData) && isPositionData)
                        {
                            addBuffId = 1280003;
                        }

                        BuffBase.Create(addBuffId, normalEntity, paramDic);

                        normalEntityIndex++;
                        if (normalEntityIndex >= normalEntityList.Count)
                        {
                            break;
                        }
                    }
                }
            }

            foreach (var entityId in targetIds)
            {
                BattleBaseEntity entity = battleEntityProxy.GetEntity(entityId);
                bool isBossOrElite = FindEntityUtils.IsBossOrElite(entity);

                // Single mode hits each target once per leg. The set is cleared by OnCombo. Boss
                // and elite targets never consume the damage modifier queues.
                if (isSingle)
                {
                    if (!dicAttackEntityId.Contains(entityId))
                    {
                        if (!isBossOrElite)
                        {
                            if (aryFinalDmgAppend != null)
                            {
                                if (aryFinalDmgAppend.Count > 0)
                                {
                                    hitParam.finalDmgAppend = aryFinalDmgAppend[0];
                                    aryFinalDmgAppend.RemoveAt(0);
                                }
                                else
                                {
                                    hitParam.finalDmgAppend = 0;
                                }
                            }

                            if (aryFinalDmgRatio != null)
                            {
                                if (aryFinalDmgRatio.Count > 0)
                                {
                                    hitParam.finalDmgRatio = aryFinalDmgRatio[0];
                                    aryFinalDmgRatio.RemoveAt(0);

                                    if (finalDmgRatioDmgShow != BattleDefine.DmgShow.none)
                                    {
                                        hitParam.dmgShow = finalDmgRatioDmgShow;
                                    }
                                }
                                else
                                {
                                    hitParam.finalDmgRatio = 0;

                                    if (finalDmgRatioDmgShow != BattleDefine.DmgShow.none)
                                    {
                                        hitParam.dmgShow = BattleDefine.DmgShow.none;
                                    }
                                }
                            }
                        }

                        battleHitResultCtrl.HitResult(entityData.relId, entityId, BattleDefine.HitType.skill, hitParam, entityData.id);
                        PlayHitEffect(entityData.relId, entityId);
                        dicAttackEntityId.Add(entityId);
                    }
                }
                else
                {
                    if (!isBossOrElite)
                    {
                        if (aryFinalDmgAppend != null)
                        {
                            if (aryFinalDmgAppend.Count > 0)
                            {
                                hitParam.finalDmgAppend = aryFinalDmgAppend[0];
                                aryFinalDmgAppend.RemoveAt(0);
                            }
                            else
                            {
                                hitParam.finalDmgAppend = 0;
                            }
                        }

                        if (aryFinalDmgRatio != null)
                        {
                            if (aryFinalDmgRatio.Count > 0)
                            {
                                hitParam.finalDmgRatio = aryFinalDmgRatio[0];
                                aryFinalDmgRatio.RemoveAt(0);

                                if (finalDmgRatioDmgShow != BattleDefine.DmgShow.none)
                                {
                                    hitParam.dmgShow = finalDmgRatioDmgShow;
                                }
                            }
                            else
                            {
                                hitParam.finalDmgRatio = 0;

                                if (finalDmgRatioDmgShow != BattleDefine.DmgShow.none)
                                {
                                    hitParam.dmgShow = BattleDefine.DmgShow.none;
                                }
                            }
                        }
                    }

                    battleHitResultCtrl.HitResult(entityData.relId, entityId, BattleDefine.HitType.skill, hitParam, entityData.id);
                    PlayHitEffect(entityData.relId, entityId);
                }

                if (entityData.skillId == 50001 || entityData.skillId == 50202)
                {
                    if (!dicAttackAllTargetEntityId.Contains(entityId))
                    {
                        dicAttackAllTargetEntityId.Add(entityId);
                        battleEventCtrl.OnAtkEntityAllTargetFirstAtk(this, entityData.relId, entityId, entityData.skillId, entityData.isEnergyAtk);
                    }
                }
            }

            // Returns the pooled target list. targetIds must not be used after this.
            FindListIntPool.Release(targetIds);

            // With no track entity yet, the first same-group attack entity of the skill's track
            // skill within three times the damage radius becomes the track entity.
            if (skill.trackSkillId != 0 && trackEntity == null)
            {
                RangeInfo searchTrackRange = new RangeInfo();
                searchTrackRange.type = range.type;
                searchTrackRange.radius = range.radius * 3;
                List<BattleBaseAtkEntity> batteAtkList = battleEntityProxy.GetBTreeListByGroupIndex(entityData.groupIndex);
                foreach (var atkEntity in batteAtkList)
                {
                    if (atkEntity.entityData.skillId == skill.trackSkillId)
                    {
                        if (GeometryFindEntity.IsInRange(atkEntity.GetPos(), searchTrackRange, skillTransform))
                        {
                            SetTrackEntity(atkEntity, true);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every splitAtkInterval ms the releaser's split skill is released, with its begin
        /// position set to this projectile's current position. The remainder carries over, and an
        /// interval of 0 fires on every tick. Nothing is released if the releaser has no such
        /// skill.
        /// </summary>
        void SplitAttack(int delta)
        {
            if (splitSkillId == 0)
            {
                return;
            }
            splitAtkTime += delta;
            int splitAtkInterval = GetInt("splitAtkInterval");
            if (splitAtkTime < splitAtkInterval)
            {
                return;
            }
            splitAtkTime -= splitAtkInterval;
            GeometryEntitySkill splitSkill = relEntity.GetSkillById(splitSkillId);
            if (splitSkill != null)
            {
                splitSkill.SetBeginPos(CloneUtils.Copytab(GetPos()));
                splitSkill.Release(new List<int>());
            }
        }

        bool IsCancel()
        {
            if (!isRemove && relEntity != null && relEntity.isValid)
            {
                return false;
            }

            battleEventCtrl.OnAtkEntityEnd(this, entityData.relId, entityData.skill.skillId, endPos, isLoopEnd, entityData.isEnergyAtk);
            battleEntityProxy.RemoveAtkEntity(this);
            return true;
        }

        /// <summary>
        /// Does nothing if the flag is already set to this value. Removal may be turned into a
        /// one-time life extension. Otherwise it runs per-skill cleanup, snaps endPos to the
        /// current position, starts either the delayed fade or immediate hiding, optionally scales
        /// out the detached effect, and plays the move-end effect.
        /// </summary>
        public override void SetRemove(bool flag, bool force = false)
        {
            if (isRemove == flag) return;

            isRemove = flag;
            if (isRemove)
            {
                if (delayLastingTime > 0)
                {
                    BattleLiveHeroElement testBattleLiveHero = battleLiveHeroDataCtrl.GetHeroData(entityData.groupIndex, 30039);
                    int starCount = 0;
                    if (testBattleLiveHero != null)
                    {
                        starCount = testBattleLiveHero.starCount;
                    }
                    // The extension is granted when the group's hero 30039 has 8 or more stars, or
                    // when CalcPercent(50) returns true. It adds delayLastingTime once, freezes
                    // movement through isKeep, and cancels this removal.
                    if (starCount >= 8 || BattleHelper.CalcPercent(50))
                    {
                        lastingTime = lastingTime + delayLastingTime;
                        delayLastingTime = 0;
                        isKeep = true;
                        isRemove = false;
                        return;
                    }
                }

                if (entityData.skillId == 12709)
                {
                    relEntity.PlayAnim("stand");
                }
                else if (isBigTornado)
                {
                    // The big tornado breaks the current skill release of every hero with baseId
                    // 30039 in its group before clearing its track sub-entities.
                    List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                    battleEntityProxy.GetHeroListByGroupIndex(entityData.groupIndex, heroList);
                    foreach (BattleHeroEntity item in heroList)
                    {
                        if (item.entityData.baseId == 30039)
                        {
                            int skillId = item.GetStateInt(BattleDefine.EntityState.rel_skill);
                            GeometryEntitySkill geometrySkill = item.GetSkillById(skillId);
                            if (geometrySkill != null)
                            {
                                geometrySkill.RelBreak();
                            }
                        }
                    }

                    FindHeroEntityPool.Release(heroList);

                    ClearTrackSubEntity();
                }
                else if (isTornado)
                {
                    ClearTrackSubEntity();
                }

                var v3 = GetPos();
                endPos.x = v3.x;
                endPos.y = v3.y;
                endPos.z = v3.z;

                // The delayed path never reaches IsCancel, so the end event is raised here. The
                // cached Animators, sprite player or VAT fade then play their exit over
                // delayRemoveTime.
                if (delayRemoveTime > 0)
                {
                    battleEventCtrl.OnAtkEntityEnd(this, entityData.relId, entityData.skill.skillId, endPos, isLoopEnd, entityData.isEnergyAtk);

                    if (animator1 != null && animator2 != null)
                    {
                        if (isFenghuangBullect)
                        {
                            animator1.Play("301047_shanchibang");
                            animator2.Play("301047_shanchibang");
                        }
                        else
                        {
                            animator1.Play("301047_xiaoshi");
                            animator2.Play("301047_xiaoshi");
                        }
                    }

                    if (animation != null)
                    {
                        animation.enabled = true;
                        if (entityData.skillId != 40600)
                        {
                            bulletEffect.SetActive(false);
                            bulletEffect.SetActive(true);
                        }
                    }

                    if (vatAnimation != null)
                    {
                        vatAnimation.ToAlpha(delayRemoveTime * 0.001f, 0);
                    }

                    if (animator != null)
                    {
                        animator.Play("hide");
                    }

                    isDelayRemove = true;
                }
                else
                {
                    SetActive(false);
                }

                // A nonzero hideTime detaches the fly effect at the current position and hands it
                // to battleEffectCtrl to scale out over hideTime. bulletEffect is then null.
                if (hideTime != 0)
                {
                    bulletEffect.SetParent(MultiPlayer.Instance.GetEffectNode(entityData.groupIndex));
                    VInt3 pos2 = GetPos();
                    bulletEffect.SetPos(pos2.x * 0.001f, pos2.y * 0.001f, pos2.z * 0.001f);
                    bulletEffect.PlayScaleHideAnim(hideTime * 0.001f);
                    bulletEffect.SetTime(hideTime * 0.001f, 0);
                    bulletEffect.BeginPlayTimer();
                    battleEffectCtrl.dicCareEffects[bulletEffect.id] = bulletEffect;
                    bulletEffect = null;
                }

                PlayMoveEndEffect();
            }
        }

        /// <summary>
        /// Wander step. The next point is the current position plus a random offset of about ±800
        /// on x and z, clamped inside the borders with margins of 2000 on the sides and 1600 at the
        /// bottom. Arrival re-enters this method, so the tornado keeps wandering until the 500 ms
        /// circleTime runs out and TornadoFindNext seeks a target.
        /// </summary>
        public void OnTornadoMoveComplete()
        {
            if (funcOnTornadoMoveComplete == null)
            {
                funcOnTornadoMoveComplete = (BattleBaseAtkEntity entity) => { OnTornadoMoveComplete(); };
            }

            // The pause is only armed when none is pending, so continued wandering does not keep
            // pushing back the next seek.
            if (circleTime == null)
            {
                circleTime = 500;
            }
            VInt3 nowpos = GetPos();
            int randomX = BattleHelper.Random(1, 1600);
            int randomZ = BattleHelper.Random(1, 1600);

            int posX = nowpos.x + BattleHelper.Random(1, 1600) - 800;
            int posZ = nowpos.z + BattleHelper.Random(1, 1600) - 800;

            int right = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right) - 2000;
            int left = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left) + 2000;
            int up = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up);
            int down = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down) + 1600;

            if (posX < left)
            {
                posX = left;
            }
            else if (posX > right)
            {
                posX = right;
            }

            if (posZ < down)
            {
                posZ = down;
            }
            else if (posZ > up)
            {
                posZ = up;
            }

            endPos = VInt3.Pop(posX, nowpos.y, posZ);
            entityData.targetPos = endPos;
            MoveToLockY(endPos, funcOnTornadoMoveComplete);
        }

        /// <summary>
        /// Called when a leg ends. With combos left, it schedules OnCombo after comboWaitTime.
        /// Otherwise a variable-speed projectile extends along its direction to the line end. A
        /// projectile with no rebounds left wanders (tornado and wind skills) or is removed. If
        /// rebounds remain, nothing is done.
        /// </summary>
        public override void OnMoveComplete(BattleBaseAtkEntity entity)
        {
            ClearFollowSubEntity();
            isMoveComplete = true;
            int skillId = entityData.skill.skillId;
            if (comboNum > 0)
            {
                int comboWaitTimeNum = GetInt("comboWaitTime");
                comboWaitTime = comboWaitTimeNum;
                if (isMoveCompleteHideMain)
                {
                    isHideBulletEffectMain = true;
                }
            }
            else
            {
                //变速
                if (initAddSpeed != 0 && minSpeed > 0 && moveTime != 0)
                {
                    VInt3 dir = VInt3.Pop(entityData.transInfo.dirX, 0, entityData.transInfo.dirZ);
                    VInt3 newPos = VInt3.Pop();
                    VInt3 newDir = VInt3.Pop();
                    BattleUtils.GetLineFlyTargetPos(GetPos(), dir, false, null, ref newPos, ref newDir, false);
                    endPos.x = newPos.x;
                    endPos.y = newPos.y;
                    endPos.z = newPos.z;
                    entityData.transInfo.dirX = newDir.x;
                    entityData.transInfo.dirZ = newDir.z;
                    currentEntityData.targetPos = endPos;
                    MoveToLockY(endPos, OnMoveComplete);
                }
                else if (reboundNum <= 0)
                {
                    if (entityData.skill.skillId == 13000 || entityData.skill.skillId == 13003 || skillId == 50202 || skillId == 502020)
                    {
                        if (!updateMoveSpeed)
                        {
                            // The wander speed defaults to 5000 when secondMoveSpeed is absent. A
                            // bulletSpeed skill param then sets the additive move_speed attribute.
                            // Both happen only the first time.
                            int secondMoveSpeed = ExistsParam("secondMoveSpeed") ? GetInt("secondMoveSpeed") : 5000;
                            InitAttr("base_move_speed", secondMoveSpeed);

                            if (entityData.skill.ExistsSkillParams("bulletSpeed"))
                            {
                                int bulletSpeedParam = entityData.skill.GetSkillParamsInt("bulletSpeed");
                                string key = BattleDefine.Attr.move_speed;
                                SetAttr(BattleDefine.AddAttrName.Dict[key], bulletSpeedParam);
                            }

                            updateMoveSpeed = true;
                        }

                        // Cleared so the move-complete event is not raised when a leg ends in
                        // wandering.
                        isMoveComplete = false;
                        OnTornadoMoveComplete();
                    }
                    else
                    {
                        SetRemove(true);
                    }
                }
            }
        }

        /// <summary>
        /// Picks the first target found with the seek priority (none for the wind skills) and flies
        /// to it. The end point is pushed 800 units in +z, or 1600 for skill 13003, when the
        /// target's rampart length is 1 or less. Arrival returns to OnMoveComplete, which wanders
        /// again. If no target is found, the projectile is removed.
        /// </summary>
        void TornadoFindNext()
        {
            GeometryEntitySkill skill = entityData.skill;
            VInt3 pos = GetPos();

            RangeInfo range = skill.GetAtkRange();

            SkillRelTransInfo skillTransform = new SkillRelTransInfo();
            skillTransform.posX = pos.x;
            skillTransform.posY = pos.y;
            skillTransform.posZ = pos.z;
            skillTransform.dirX = entityData.transInfo.dirX;
            skillTransform.dirZ = entityData.transInfo.dirZ;
            skillTransform.atkStep = 2;

            BattleDefine.TargetPriorityType targetPriorityType = BattleDefine.TargetPriorityType.spec_find_monster;
            if (isElfWind)
            {
                targetPriorityType = BattleDefine.TargetPriorityType.none;
            }

            int targetEntityId = 0;
            List<int> targetIds = GeometrySkillSelector.SkillFindEntity(this, range, skill, skillTransform, null, skill.GetTargetNum(), targetPriorityType);
            foreach (var item in targetIds)
            {
                targetEntityId = item;
                break;
            }
            FindListIntPool.Release(targetIds);

            var targetEntity = battleEntityProxy.GetEntity(targetEntityId);
            if (targetEntity != null)
            {
                isMoveComplete = false;
                VInt3 targetPos1 = targetEntity.GetPos();
                endPos = VInt3.Pop(targetPos1.x, targetPos1.y, targetPos1.z);
                if (targetEntity.rampartLength <= 1)
                {
                    int addDistance = 800;
                    if (skill.skillId == 13003)
                    {
                        addDistance = 1600;
                    }
                    endPos.z += addDistance;
                }
                currentEntityData.targetPos = endPos;
                MoveToLockY(endPos, OnMoveComplete);

                lastTargetEntityId = targetEntityId;
            }
            else
            {
                SetRemove(true);
            }
        }

        /// <summary>
        /// Starts the next combo leg toward a new target. The current leg's target is skipped
        /// unless the skill is 12700 or 12709. The projectile is re-aimed and the single-hit set
        /// cleared. With no target it is removed. comboNum drops on every call, and the bullet
        /// effect and combo sound are restored or played.
        /// </summary>
        void OnCombo()
        {
            GeometryEntitySkill skill = entityData.skill;
            VInt3 pos = GetPos();

            RangeInfo range = skill.GetAtkRange();

            SkillRelTransInfo skillTransform = new SkillRelTransInfo();
            skillTransform.posX = pos.x;
            skillTransform.posY = pos.y;
            skillTransform.posZ = pos.z;
            skillTransform.dirX = entityData.transInfo.dirX;
            skillTransform.dirZ = entityData.transInfo.dirZ;

            int targetEntityId = 0;

            bool isHurler = skill.skillId == 12709 || skill.skillId == 12700;
            BattleDefine.TargetPriorityType targetPriorityType = BattleDefine.TargetPriorityType.none;
            if (isHurler)
            {
                targetPriorityType = BattleDefine.TargetPriorityType.spec_find_monster;
                skillTransform.atkStep = 2;
            }
            else
            {
                targetPriorityType = BattleDefine.TargetPriorityType.spec_find_monster;
                // Grows by one for each combo used. For example, with maxComboNum 3 it is 2 on the
                // first combo and 4 on the third.
                int rowNum = maxComboNum - comboNum + 2;
                skillTransform.atkStep = rowNum;
            }
            List<int> targetIds = GeometrySkillSelector.SkillFindEntity(this, range, skill, skillTransform, null, skill.GetTargetNum(), targetPriorityType, BattleDefine.TargetType.none, lastTargetEntityId);
            foreach (var item in targetIds)
            {
                if ((item != lastTargetEntityId || isHurler) && battleEntityProxy.GetEntity(item) != null)
                {
                    //可以攻击多个目标后，再判断
                    targetEntityId = item;
                    break;
                }
            }

            FindListIntPool.Release(targetIds);

            if (targetEntityId != 0)
            {
                BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(targetEntityId);
                VInt3 targetPos = targetEntity.GetPos();
                VInt3 range1 = VInt3.Pop(targetPos.x - pos.x, 0, targetPos.z - pos.z);
                VInt3 newPos = VInt3.Pop();
                VInt3 newDir = VInt3.Pop();
                int moveMode = GetInt("targetMode");
                if (moveMode == (int)targetMode.targetDirLine)
                {
                    bool isLookAtNext = false;
                    if (isHurler)
                    {
                        int gridId = battleLevelProxy.PosToGrid(pos.x, pos.z);
                        int nowRampartLength = battleProxy.GetRampartLength(gridId);
                        int targetRampartLength = targetEntity.rampartLength;
                        // For the 12700/12709 skills, when both the current grid and the target
                        // have rampart length 1, the direction's z is zeroed so the leg stays on
                        // its row.
                        if (nowRampartLength == targetRampartLength && nowRampartLength == 1)
                        {
                            range1.z = 0;
                        }
                        isLookAtNext = true;
                    }
                    // In direction-line mode the leg passes through the target and continues up to
                    // the configured distance. In targetPos mode it stops exactly at the target.
                    BattleUtils.GetLineFlyTargetPos(pos, range1, false, distance, ref newPos, ref newDir, isLookAtNext);
                }
                else if (moveMode == (int)targetMode.targetPos)
                {
                    newPos = targetPos;
                    newDir = range1;
                }

                endPos = newPos;

                entityData.transInfo.posX = newPos.x;
                entityData.transInfo.posY = newPos.y;
                entityData.transInfo.posZ = newPos.z;
                entityData.transInfo.dirX = newDir.x;
                entityData.transInfo.dirZ = newDir.z;

                currentEntityData.targetPos = endPos;

                ClearFollowSubEntity();

                RotateToPos(endPos, false);
                MoveToLockY(endPos, OnMoveComplete);
                if (isSingle)
                {
                    dicAttackEntityId.Clear();
                }

                lastTargetEntityId = targetEntityId;
                isMoveBegin = true;

                // Each entity tracking this one gets a turn-toward event for the new direction.
                if (trackEntityList != null)
                {
                    foreach (var item in trackEntityList)
                    {
                        battleEventCtrl.OnAtkEntityTurnToward(item, item.entityData.relId, item.entityData.skillId, item.GetPos(), entityData.isEnergyAtk);
                    }
                }
            }
            else
            {
                SetRemove(true);
            }
            comboNum--;
            // Recreates the fly effect when a combo wait detached it.
            if (isMoveCompleteHideMain && bulletEffect == null)
            {
                PlayEffect();
            }

            int comboHitAudioId = GetInt("comboAudioId");
            if (GetBool("isChangeByParam"))
            {
                int comboHitAudioIdParam = skill.GetSkillParamsInt("soundId");
                if (comboHitAudioIdParam != 0)
                {
                    comboHitAudioId = comboHitAudioIdParam;
                }
            }
            if (comboHitAudioId != 0 && battlePvpProxy.IsPlaySound(entityData.groupIndex, comboHitAudioId))
            {
                CSSoundManager.Instance.PlaySkill(comboHitAudioId);
            }
        }

        /// <summary>
        /// A nonzero hitEffectId skill param overrides the config hit effect. This does not depend
        /// on isChangeByParam, unlike the other overrides.
        /// </summary>
        void PlayHitEffect(int atkEntityId, int entityId)
        {
            int hitEffectId = GetInt("hitEffectId");
            int skillHitEffectId = entityData.skill.GetSkillParamsInt("hitEffectId");
            if (skillHitEffectId != 0)
            {
                hitEffectId = skillHitEffectId;
            }
            battleEffectCtrl.PlayHitEffect(atkEntityId, entityId, hitEffectId, GetInt("hitBoneType"), GetBool("hitIsBreakBone"), GetInt("hitEffectLastTime"), GetInt("hitAudioId"));
        }

        /// <summary>
        /// Runs at most once per entity. A param override only applies when the config
        /// moveEndEffectId is nonzero. The effect is placed in world space at the current position
        /// and handed to EffectManager, so it outlives this entity.
        /// </summary>
        void PlayMoveEndEffect()
        {
            if (isPlayMoveEndEffect)
            {
                return;
            }

            isPlayMoveEndEffect = true;

            int moveEndEffectId = GetInt("moveEndEffectId");
            if (moveEndEffectId != 0)
            {
                if (GetBool("isChangeByParam"))
                {
                    int moveEndEffectIdParam = entityData.skill.GetSkillParamsInt("moveEndEffectId");
                    if (moveEndEffectIdParam != 0)
                    {
                        moveEndEffectId = moveEndEffectIdParam;
                    }
                }

                string effectPath = UtilsPath.GetSkillEffect(moveEndEffectId);

                SimpleEffect effect = new SimpleEffect(entityData.groupIndex);
                bool isTop = GetBool("flyIsTop");
                int layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
                VInt3 pos = GetPos();
                effect.SetIsTop(isTop);
                effect.SetIsBottom(GetBool("flyIsBottom"));
                effect.SetEffectPath(effectPath, moveEndEffectId);
                effect.SetPos(pos.x * 0.001f, pos.y * 0.001f, pos.z * 0.001f);
                effect.SetTime(GetInt("moveEndEffectLastTime") * 0.001f, 0);
                effect.SetLayer(layer);
                effect.BindParent(MultiPlayer.Instance.GetEffectNode(entityData.groupIndex));
                effect.Play();

                EffectManager.Instance.AddHostingEffect(effect);
            }
        }

        /// <summary>
        /// Shows a spawn effect at the current position in the world effect node for lastingTime ms
        /// (this parameter, not the field). Top and bottom are forced off while the layer still
        /// follows flyIsTop.
        /// </summary>
        void PlayStartEffect(int effectId, int lastingTime)
        {
            string effectPath = UtilsPath.GetSkillEffect(effectId);

            SimpleEffect effect = new SimpleEffect(entityData.groupIndex);
            bool isTop = GetBool("flyIsTop");
            int layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
            VInt3 pos = GetPos();
            effect.SetIsTop(false);
            effect.SetIsBottom(false);
            effect.SetEffectPath(effectPath, effectId);
            effect.SetPos(pos.x * 0.001f, pos.y * 0.001f, pos.z * 0.001f);
            effect.SetTime(lastingTime * 0.001f, 0);
            effect.SetLayer(layer);
            effect.BindParent(MultiPlayer.Instance.GetEffectNode(entityData.groupIndex));
            effect.Play();

            EffectManager.Instance.AddHostingEffect(effect);
        }
    }
}
