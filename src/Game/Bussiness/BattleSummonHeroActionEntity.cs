/*
 * Runs one cast of a summon skill, carrying the summoned unit from the caster to a target point
 * and then either creating the real unit or damaging enemies. Create computes the landing point,
 * the start point and the flight mode, and builds the carried visual: a skill effect, or a
 * temporary NPC entity that follows the same path. UpdateLogic advances either a straight-line or
 * a Bezier-arc leg, using moveRate as per-mille progress, and the movers call OnMoveComplete when
 * a leg ends. OnMoveComplete may hand off to CompleteToSummon, hit targets, start another bounce
 * leg, or start a straight run toward the scene border, during which runAttack keeps hitting. Once
 * isMoved stays set, the next update removes this entity and the carried NPC, and undoes any
 * damage bonus the run added.
 */
namespace Game.Bussiness {
    using System.Collections.Generic;
    using Game.BussinessData;
    using Game.Logic;
    using UnityEngine;
    


    
    /// <summary>
    /// 召唤英雄的单位
    /// 障碍物的释放  cd.2800, 技能释放点
    /// 召唤英雄出征   cd.1400
    /// 召唤骑士     cd.2000
    /// </summary>
    public class BattleSummonHeroActionEntity : BattleBaseAtkEntity {

        /// <summary>
        /// The constructor's data cast to the summon-specific type; Create, CreateFlyEntity and
        /// CompleteToSummon read grid, targetPos, relId, skill and the extra summon fields from it.
        /// </summary>
        private SummonHeroUnitEntityData currentEntityData;

        public SummonParamElement summon;

        //================================召唤单位飞行相关
        enum FlyMode {
            /// <summary>
            /// Moves toward targetPos at a fixed speed; OnMoveComplete also forces this mode for
            /// the run toward the border.
            /// </summary>
            StraightLine = 0,
            /// <summary>
            /// Follows a quadratic Bezier from summonBeginPos through summonCenterPos to targetPos,
            /// advancing moveRate by addRate each update.
            /// </summary>
            Arc = 1,
            /// <summary>
            /// Skips flight entirely: Create returns early and the summon is created after the
            /// delayTime parameter elapses.
            /// </summary>
            TargetGrid = 2,
        }

        //枚举单位召唤类型
        enum SummonType {
            defense=0,//防守召唤 （障碍物生成）
            flyBullet = 1, //飞行骷髅
            kingMount = 2 ,//召唤英雄
            wooden_pile=3,//木桩生成 (木子被动)
        }
        //飞行特效
        private SimpleEffect flyEffect;
        /// <summary>
        /// Start point of the current flight leg, taken from the VInt3 pool and returned in
        /// __delete when pooling is on; each bounce overwrites it with the landing position.
        /// </summary>
        private VInt3 summonBeginPos = VInt3.Pop();
        /// <summary>
        /// Bezier control point, set only for arc legs and bounce legs, so it can still be null
        /// when __delete runs.
        /// </summary>
        private VInt3 summonCenterPos;
        /// <summary>
        /// Temporary NPC moved along with this entity; it is only created when no fly effect is
        /// configured, so the bounce and run steps that use it depend on that branch.
        /// </summary>
        private BattleBaseEntity summonEntity;
        //是否召唤小兵结束 受到召唤单位类型影响
        private bool isSummonUnitRun = false;
        //延迟下去 （木桩）
        private bool isDelayDown = false;

        private int maxMoveTime;
        //需要累计的时间
        private int elapsedTime;
        //移动进度(千分比)
        private int moveRate;
        //终点
        private int finalX;
        /// <summary>
        /// finalX and finalZ are the grid position plus the random offset; they aim the caster and
        /// place the down effect, while the flight itself targets the unshifted grid centre.
        /// </summary>
        private int finalZ;


        /// <summary>
        /// Distance per second of game time: the straight-line step is speed * delta / 1000 with
        /// delta in milliseconds.
        /// </summary>
        private int speed;
        //飞行方式
        public int curFlyMode = (int) FlyMode.StraightLine;
        /// <summary>
        /// Length of the current leg; only used to pick addRate.
        /// </summary>
        public int allLen;
        /// <summary>
        /// Per-update moveRate increment on arc legs, replacing the speed-based step when non-zero;
        /// e.g. a 3000-long leg gets 70, so moveRate reaches 1000 on the 15th update (14 × 70 =
        /// 980, then clamped).
        /// </summary>
        public int addRate;

        private bool isShowFlyEffect = false;

        //召唤单位走到地面的时候弹对应次数
        private int pufferJump = 0;
        //召唤单位走到地面的时候炸进行跑跳攻击
        private int runningNum = 0;
        //是否显示飞行动画
        private bool isShowFlyAnim = false;

        //是否到达
        private bool isMoved = false;
        //召唤单位是否跑到了路口
        private bool isRunning = false;

        /// <summary>
        /// Countdown in milliseconds for the landing animation after a bounce; while positive,
        /// UpdateLogic returns before moving.
        /// </summary>
        private int downAnimTime = 0;
        private bool isShowDownAnim;

        /// <summary>
        /// Point on the scene border that the run heads for, computed from the current position and
        /// a random grid in the run skill's range.
        /// </summary>
        private int summonBorderX;
        private int summonBorderZ;

        /// <summary>
        /// Base scale for the NPC during the run; the run skill's flyEntityScale parameter is added
        /// once when the run starts.
        /// </summary>
        private int runStartScale = 650;
        /// <summary>
        /// Damage factor added per ramp step during the run; runFactorMax caps the total, and zero
        /// disables the ramp.
        /// </summary>
        private  int runFactor = 0;
        private  int runFactorMax = 0;
        //延迟时间
        private int delayTime;
        //下场展示延迟的时间
        private int downShowTime;
        private bool isDownShow = false;

        private bool isShowEnterAnim;
        private int enterAnimTime;

        /// <summary>
        /// Accumulator for the run hit interval; the interval is subtracted, not reset, so leftover
        /// time carries over to the next hit.
        /// </summary>
        private int runningAttackTime;
        /// <summary>
        /// Accumulator for the run damage ramp, stepping every 500.
        /// </summary>
        private int runTime;

        /// <summary>
        /// Effect attached to the NPC; the start effect is replaced by the end effect when the run
        /// begins.
        /// </summary>
        private UnitEffect summonUnitEffect;

        /// <summary>
        /// Run skill taken from the caster on the first run hit and reused; UpdateLogic uses it to
        /// undo the ramp.
        /// </summary>
        private  GeometryEntitySkill runSkill;

        /// <summary>
        /// Total damage factor added to the caster's run skill; UpdateLogic subtracts it again when
        /// the entity finishes so the bonus does not outlive the run.
        /// </summary>
        private int runAllFactor; //跑动的总量

        /// <summary>
        /// Caster entity, looked up by relId in Create; it is used as the finder and source for all
        /// hits.
        /// </summary>
        private BattleBaseEntity relEntity;

        /// <summary>
        /// Per-target-count damage ratios in per-mille, loaded only for skill 35800; Attack reads
        /// entry count-1 for a hit on count targets.
        /// </summary>
        private List<int> dicTargetNumFinalDmgRatio;
        /// <summary>
        /// Random offsets applied to the grid position, clamped for baseId 97005; CompleteToSummon
        /// passes them on so the real unit lands at the same shifted point.
        /// </summary>
        private int finalDeltaX;
        private int finalDeltaZ;

        /// <summary>
        /// Passed to the NPC so its animations are driven by this entity's PlayAnim calls.
        /// </summary>
        private bool manualControlAnim = false;
        
        /// <summary>
        /// The entity data is expected to be SummonHeroUnitEntityData; any other type leaves
        /// currentEntityData null.
        /// </summary>
        public BattleSummonHeroActionEntity(SkillEntityData entityData) : base(entityData) {
            currentEntityData = entityData as SummonHeroUnitEntityData;
        }

        /// <summary>
        /// Returns the pooled start and control points before the base teardown, and drops the fly
        /// effect if it is still alive.
        /// </summary>
        protected override void __delete() {
            if (BattleDefine.isUseVIntPool) {
                VInt3.Push(summonBeginPos);
                if (summonCenterPos != null) {
                    VInt3.Push(summonCenterPos);
                }
            }
            RemoveEffect();
            base.__delete();
        }

        /// <summary>
        /// Releases the summon-specific data after the base cleanup.
        /// </summary>
        public override void OnCompleteClean() {
            base.OnCompleteClean();
            currentEntityData = null;
        }

        public override void Create() {
            // Gets an empty game object and transforms for this group; the fly effect is later
            // parented to tposeTransform.
            BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
            if (DebugUtils.IS_DEBUG) {
                gameObject.name = string.Format("召唤单位行为实体.[释放ID.{0}][id.{1}]", currentEntityData.relId, entityData.id);
            }
            // The caster must still exist here: it is dereferenced for facing, start position and
            // forward.
            relEntity = battleEntityProxy.GetEntity(currentEntityData.relId);

            // 计算目标点
            finalDeltaX = 0;
            finalDeltaZ = 0;
            // Default target of (0,0,0) when the data has neither a grid nor a target position.
            VInt3 gridPos = VInt3.Pop();
            // A non-zero grid takes priority over targetPos.
            if (currentEntityData.grid != 0) {
                gridPos = battleLevelProxy.GetGridPosByVint3(currentEntityData.grid);
                //木头召唤不需要格子随机坐标
                var type = GetInt("summonType", 0);
                
                // Wooden piles land exactly on the grid centre with no random offset.
                bool isWooden = type == (int)SummonType.wooden_pile; 
                if (!isWooden) {  
                    // In single mode, columns 2 and 8 also keep the exact grid centre; every other
                    // case gets a random offset.
                    int col = battleLevelProxy.GetGridCol(currentEntityData.grid);
                    //单人模式下第2、8列不做偏移
                    if (!battleProxy.IsSingle() || col != 2 && col != 8) 
                    {
                        // Offset of roughly -800 to +800 on each axis around the grid centre.
                        finalDeltaX = BattleHelper.Random(0, 1600) - 800;
                        finalDeltaZ = BattleHelper.Random(0, 1600) - 800;
                        // Mount summons override the generic offset with values that depend on the
                        // baseId and on the rampart length at the grid.
                        if (type == (int)SummonType.kingMount) {
                            int id = GetInt("baseId",0);
                            // For baseId 97005 the X offset becomes 1600 minus a roll in 0..1600
                            // (shift right) and Z becomes the roll minus 1600 (shift down); with
                            // rampart length of 1 or less, Z is instead about -600 to +100.
                            if (id == 97005) {
                                finalDeltaX = -(BattleHelper.Random(0, 1600) - 1600);
                                finalDeltaZ = BattleHelper.Random(0, 1600) - 1600;
                                if (battleProxy.GetRampartLength(currentEntityData.grid) <= 1) {
                                    finalDeltaZ = BattleHelper.Random(100, 800) - 700;
                                }
                            } else {
                                // Other mounts on a short rampart get a Z offset of about +100 to
                                // +800, so they always land above the grid centre.
                                if (battleProxy.GetRampartLength(currentEntityData.grid) <= 1) {
                                    finalDeltaZ = BattleHelper.Random(100, 800);
                                }
                            }
                        }
                    }
                }
            } else if (currentEntityData.targetPos != null) {
                gridPos = currentEntityData.targetPos;
            }
          

            // Final landing point used for facing, for the down effect and, through the deltas,
            // for the created unit.
            finalX = gridPos.x + finalDeltaX;
            finalZ = gridPos.z + finalDeltaZ;
            //召唤出来的单位不能在天界地界,
            if (GetInt("baseId",0) == 97005) {
                const int xOffset = 2000;
                int borderX = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right)-xOffset;
                int borderLeft = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left)+xOffset;
                int topZ = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up);
                int heightZ =  battleLevelProxy.gridInfo.gridHeight;
                if (battleProxy.IsCooperate()) {
                    topZ -= heightZ * 4;
                } else if (battleProxy.IsSingleGoldDungeon()) {
                    topZ -= heightZ * 3;
                }
                int bottomZ = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down)+heightZ;
                if (finalX < borderLeft) {
                    finalX = borderLeft;
                    // The delta is recomputed after each clamp so CompleteToSummon sees the
                    // clamped offset, not the original roll.
                    finalDeltaX = finalX - gridPos.x;
                } else if (finalX > borderX) {
                    finalX = borderX;
                    finalDeltaX = finalX - gridPos.x;
                }
                if (finalZ < bottomZ) {
                    finalZ = bottomZ;
                    finalDeltaZ = finalZ - gridPos.z;
                } else if (finalZ > topZ) {
                    finalZ = topZ;
                    finalDeltaZ = finalZ - gridPos.z;
                }
            }
            
            //使朝向为召唤的目标位置
            VInt3 toPos = VInt3.Pop(finalX, relEntity.posY, finalZ);
            relEntity.RotateToPos(toPos);

            if (GetInt("summonType",0) == (int)SummonType.kingMount) {
                string enterAnimName = GetString("enterAnimName");
                if (!string.IsNullOrEmpty(enterAnimName) ) {
                  ((BattleRoleStrategyEntity)relEntity).SetMountAnimation(enterAnimName);
                }
            }

            //火炮塔 直接生成 不飞行
            if (curFlyMode == (int) FlyMode.TargetGrid) {
                // 直接生成障碍物
                isDelayDown = true;
                // Setting isSummonUnitRun makes UpdateLogic stop before the movement step, so this
                // mode never calls OnMoveComplete and never creates a flying visual.
                isSummonUnitRun = true;
                return;
            }

            VInt3 beginPos = relEntity.GetPos();

            // A begin position stored on the skill replaces the caster's position as the start
            // point.
            VInt3 skillBeginPos = currentEntityData.skill.GetBeginPos();
            if (skillBeginPos != null) {
                beginPos = skillBeginPos;
            }


            var forward = relEntity.GetForward();

            // Start point must be set before CreateFlyEntity, which places the NPC at
            // summonBeginPos.
            InitPos(beginPos.x, beginPos.y, beginPos.z);
            summonBeginPos.Set(beginPos.x, beginPos.y, beginPos.z);
            //移动速度
            speed = GetInt("moveSpeed");

            // Must run before SetAttr below, since that call also updates summonEntity when the
            // NPC exists.
            CreateFlyEntity();
            // The flight target is the grid centre at the start height; the random offset is not
            // applied to the flight path.
            targetPos.Set(gridPos.x, beginPos.y, gridPos.z);
            // forward is handed to SafeSubDir together with the two points; the normalized
            // direction only decides which side the arc bends to.
            VInt3 toTarget = VInt3.SafeSubDir(targetPos, summonBeginPos, forward);
            int len = toTarget.magnitude;
            toTarget.Normalize();

            // The control point sits 1500 above the target in Z and 1500 back toward the start in
            // X: travelling left puts it at target.x + 1500, otherwise at target.x - 1500.
            if (curFlyMode == (int) FlyMode.Arc) {
                if (toTarget.x < 0) {
                    summonCenterPos = VInt3.Pop(targetPos.x + 1500, targetPos.y, targetPos.z + 1500);
                } else {
                    summonCenterPos = VInt3.Pop(targetPos.x - 1500, targetPos.y, targetPos.z + 1500);
                }

                // Shorter legs get larger increments so they finish in a similar number of
                // updates: up to 2000 → 80, up to 4000 → 70, up to 6000 → 60, longer → 40.
                allLen = len;
                addRate = 40;
                if (allLen <= 2000) {
                    addRate = 80;
                }else if (allLen > 2000 && allLen <= 4000) {
                    addRate = 70;
                }else if (allLen > 4000 && allLen <= 6000) {
                    addRate = 60;
                }
                
                int bulletSpeed = entityData.skill.GetSkillParamsInt("bulletSpeed");
                // A non-zero bulletSpeed skill parameter adds CalPctValue(addRate, bulletSpeed) to
                // the increment; bounce legs recompute addRate without this adjustment.
                if (bulletSpeed != 0) {
                    addRate += BattleHelper.CalPctValue(addRate, bulletSpeed);
                }
            }


            SetAttr("base_move_speed", speed);
            if (summonEntity != null) {
                summonEntity.SetAttr("base_move_speed", speed);
            }


             // The list is only loaded for skill 35800; for every other skill it stays null and
             // Attack applies no target-count bonus.
             if (entityData.skillId == 35800) {
                //群诅咒相关读表信息
                dicTargetNumFinalDmgRatio = DT.BattleData.data_chess_const[124].GetArrayArrayInt()[0];
            }
        }

        /// <summary>
        /// Builds the flying visual: a skill effect when flyEffectId is non-zero, otherwise a
        /// temporary NPC. Only the NPC branch reads the bounce count, the run switch and the start
        /// effect.
        /// </summary>
        private void CreateFlyEntity() {
            int flyEffectId = GetInt("flyEffectId");
            isShowFlyEffect = flyEffectId != 0;
            int groupIndex = entityData.groupIndex;
            if (isShowFlyEffect) {
                int layer = KvData.Layer.customLayer3;
                string effectPath = UtilsPath.GetSkillEffect(flyEffectId);
                flyEffect = new SimpleEffect(groupIndex);
                flyEffect.SetEffectPath(effectPath, flyEffectId);
                flyEffect.SetLayer(layer, false);
                flyEffect.BindParent(tposeTransform);
                flyEffect.Play();
                // The effect is attached to this entity's transform but starts at zero scale.
                CustomUnityUtils.SetLocalScale(flyEffect.transform, 0f, 0f, 0f);
            }else {

                //召唤的单位baseId 可被技能参数覆盖
                int summonBaseId = GetInt("baseId");
                // When isChangeByParam is set, the skill's summonBaseId parameter replaces the
                // configured unit.
                if (GetBool("isChangeByParam") && currentEntityData.skill.ExistsSkillParams("summonBaseId")) {
                    summonBaseId = currentEntityData.skill.GetSkillParamsInt("summonBaseId");
                }                     
       
                int lev = 1;
                var prototype = battleConfigProxy.Get_UnitData_data_unit_data(summonBaseId);
                var data = new GridSummonEntityData() {
                    id = battleEntityProxy.GetEntityUniqueId(groupIndex),
                    baseId = summonBaseId,
                    group = BattleDefine.EntityGroup.friend,
                    groupIndex = groupIndex,
                    entityType = BattleDefine.EntityType.summon_unit,
                    isFly = false,
                    attr = EntityData.CreateAtkEntityAttr(),
                    lev = lev,
                    rotateSpeed = prototype.rotate_speed,
                    genFrame = BattleDefine.logicFrame,
                    placeType = BattleDefine.PlaceType.floor,
                    parentEntityId = entityData.relId,
                    heroBaseId = relEntity.entityData.baseId, //单位技能使用英雄的
                    skillId = entityData.skillId,
                    skillLevel = entityData.skillLev

                };
                // Registers attributes at level 1 for the new attr dictionary before the NPC is
                // built from the same data.
                battleProxy.SetUnitAttr(new UnitAttrData() {
                    baseId = data.baseId,
                    attrDict = data.attr,
                    lev =  data.lev,
                    attrCalLev = 1,
                    groupIndex = data.groupIndex
                });
                
                var entity = new BattleNpcEntity(data);
                manualControlAnim = true;
                entity.manualControlAnim = manualControlAnim;
                entity.loadedAnimName = GetString("flyAnimName");
                entity.Create();

                //使用之前的召唤位置
                entity.InitPos(summonBeginPos.x, summonBeginPos.y, summonBeginPos.z);
                // Bounce count: the configured value, plus jumpNum, plus one more when the
                // jumpOneProb roll succeeds; runningNum is replaced rather than added to.
                pufferJump = GetInt("pufferJump", 0);
                 if (GetBool("isChangeByParam") ) {
                        if (currentEntityData.skill.ExistsSkillParams("jumpNum")) {
                            int addJumpNum = currentEntityData.skill.GetSkillParamsInt("jumpNum");
                            pufferJump += addJumpNum;
                        }
                        if (currentEntityData.skill.ExistsSkillParams("jumpOneProb") &&   BattleHelper.ProbPctValue(currentEntityData.skill.GetSkillParamsInt("jumpOneProb"))) {
                            pufferJump += 1;
                        }
                        if ( currentEntityData.skill.ExistsSkillParams("runningNum")) {
                            int addRunNum = currentEntityData.skill.GetSkillParamsInt("runningNum");
                            runningNum = addRunNum;
                        }
                }
             
                entity.PlayAnim(GetString("flyAnimName"), 0f, true);
                isShowFlyAnim = true;
                // The flight animation plays at 1.5 times speed.
                entity.SetAnimSpeed(1.5f);

                
                
                //召唤单位飞行过程大小变化
                int flyScale = GetInt("summonFlyScale");
                if (GetBool("isChangeByParam") && currentEntityData.skill.ExistsSkillParams("flyEntityScale")) {
                    int addFlyScale = currentEntityData.skill.GetSkillParamsInt("flyEntityScale");
                    flyScale += addFlyScale;
                }
                // Zero leaves the NPC at its default scale.
                if (flyScale != 0) {
                    entity.ChangeScale(flyScale);
                }

                summonEntity = entity;
                // Registered with the entity proxy so that UpdateLogic and CompleteToSummon can
                // remove it through RemoveEntity.
                battleEntityProxy.AddEntity(summonEntity.entityData.id, summonEntity);

                //飞行小人不显示阴影
                summonEntity.HideShadow();

        
                int startEffectId = GetInt("unitStartEffectId");
                // The skill parameter overrides the configured start effect only when
                // isChangeByParam is set and the parameter exists.
                if (GetBool("isChangeByParam") && currentEntityData.skill.ExistsSkillParams("unitStartEffectId")) {
                    startEffectId = currentEntityData.skill.GetSkillParamsInt("unitStartEffectId");
                }
                if (startEffectId != 0) {
                    summonUnitEffect = new UnitEffect(summonEntity.entityData.groupIndex);
                    summonUnitEffect.SetConfig(startEffectId);
                    summonUnitEffect.BindEntity(summonEntity, false);
                    summonUnitEffect.Play();
                    summonEntity.AddEffect(summonUnitEffect);
                }

            }






        }

        /// <summary>
        /// Called by both movers when moveRate reaches 1000, always with null. It ends the leg,
        /// then either hits and possibly bounces again, starts the run, or leaves isMoved set so
        /// the next update removes everything.
        /// </summary>
        public override void OnMoveComplete(BattleBaseAtkEntity entity) {
            isMoved = true;
            
            if (flyEffect != null) {
                flyEffect.DeleteMe();
                flyEffect = null;
            }

            //防守召唤结束
            if (GetInt("summonType") == (int) SummonType.defense) {
                CompleteToSummon();
            }
           
            // Once the run has started, arriving at the border does no landing hit and raises no
            // event.
            if (!isRunning) {
                Attack();
                //有弹跳次数 或者是群诅咒技能 进行下个流程
                bool moveCompleteIsWaitForNext = pufferJump > 0 || entityData.skillId == 35800;
                battleEventCtrl.OnAtkMoveComplete(this, entityData.relId, entityData.skillId, GetPos(),0, moveCompleteIsWaitForNext);

                //召唤单位弹地效
                int summonType = GetInt("summonType");
                if (summonType == (int) SummonType.flyBullet) { //飞行骷髅
                    int soundId = GetInt("downSoundId");
                    if (soundId != 0) {
                        CSSoundManager.Instance.PlaySkill(soundId);
                    }
                }


            }

            // Bounce: plays the landing animation and clears isMoved so the entity flies another
            // leg instead of being removed.
            if (pufferJump > 0) {
                //弹跳一次
                isShowDownAnim = true;
                summonEntity.PlayAnim(GetString("downAnimName"), 0f, true);
                downAnimTime = GetInt("downAnimNameTime");
                isMoved = false;
                moveRate = 0;
                pufferJump -= 1;
                
                //获取跳动目标
                GeometryEntitySkill skill = currentEntityData.skill;
                RangeInfo atkRange = skill.GetAtkRange();
                 VInt3 bulletBeginPos = GetPos();

                 int atkStep = (int) BattleDefine.SkillAtkStep.trap;
                 SkillRelTransInfo transInfo = new SkillRelTransInfo() {
                     posX = bulletBeginPos.x, posY = bulletBeginPos.y, posZ = bulletBeginPos.z,
                     dirX = currentEntityData.transInfo.dirX, dirZ = currentEntityData.transInfo.dirZ,
                     atkStep = atkStep
                 };

                 int targetX = 0,targetZ = 0;
                // 寻找目标确定新的落点
                 BattleDefine.TargetPriorityType priorityType = BattleDefine.TargetPriorityType.spec_find_monster;
                 // Looks for a new target from the landing point with the trap step and the
                 // spec_find_monster priority; the first id found becomes the next landing spot.
                 List<int> findList = GeometrySkillSelector.SkillFindEntity(relEntity, atkRange, skill, transInfo, null, skill.GetTargetNum(), priorityType);
                
                if (findList.Count > 0) {
                    int targetId = findList[0];
                    
                    BattleBaseEntity target = battleEntityProxy.GetEntity(targetId);
                   
                    
                    var pos = target.GetPos();
                    targetX = pos.x;
                    targetZ = pos.z;
                }else {
                    //否则随机
                    int curFrameGrid = battleLevelProxy.PosToGrid(bulletBeginPos.x, bulletBeginPos.z);
                    // With no target, a weighted random grid is picked from a range built from
                    // const table row 115 around the current grid.
                    DynamicValueInfo rangeParams = new DynamicValueInfo(DT.BattleData.data_chess_const[115].GetArrayArrayArrayInt()[0]);
                    RangeInfo range3 = new RangeInfo(atkRange.type, rangeParams);
                    BattleAtkGridElement gridElement =  (BattleAtkGridElement)BattleHelper.RandByWeight(battleAtkRangeCtrl.GetEntityAtkData(entityData.groupIndex,curFrameGrid, entityData.skillId, entityData.skillLev, range3, atkStep).atkGrids);
                    // No grid available: remaining bounces are dropped, and isMoved and isRunning
                    // are set so no run starts and the next update removes the entity.
                    if (gridElement == null) {
                        FindListIntPool.Release(findList);
                        pufferJump = 0;
                        isMoved = true;
                        isRunning = true;
                        isShowDownAnim = false;
                        return;
                    }
                    TinyPos tp = battleLevelProxy.GetGridPos(gridElement.grid);
                    
                    targetX = tp.x;
                    targetZ = tp.z;
                }


                FindListIntPool.Release(findList);


                // The next leg starts where this one ended; curFlyMode is unchanged, so the bounce
                // follows an arc only when the entity is already in arc mode.
                summonBeginPos.Set(bulletBeginPos.x, bulletBeginPos.y, bulletBeginPos.z);
                targetPos.Set(targetX, bulletBeginPos.y, targetZ);
                
                //给单位转向用的
                VInt3 toTargetTemp = VInt3.Pop( targetX-bulletBeginPos.x, 0,targetZ-bulletBeginPos.z);
                VInt3 toTarget = VInt3.SafeSubDir(targetPos, summonBeginPos, toTargetTemp);
                int len = toTarget.magnitude;
                toTarget.Normalize();
                if (toTarget.x < 0) {
                    summonCenterPos = VInt3.Pop(targetPos.x + 1500, targetPos.y, targetPos.z + 1500);
                } else {
                    summonCenterPos = VInt3.Pop(targetPos.x - 1500, targetPos.y, targetPos.z + 1500);
                }
                
                // Same length-to-increment tiers as in Create; e.g. a 5000-long bounce moves 60
                // per-mille per update.
                allLen = len;
                addRate = 40;
                if (allLen <= 2000) {
                    addRate = 80;
                }else if (allLen > 2000 && allLen <= 4000) {
                    addRate = 70;
                }else if (allLen > 4000 && allLen <= 6000) {
                    addRate = 60;
                }
                
                
            }

            // The run starts only after the last leg ends with nothing pending; runningNum works
            // as an on switch, and isRunning keeps the run to one.
            if (isMoved && runningNum > 0 && !isRunning) {
                
                isRunning = true;

                int skillId = 35803;//骷髅中主机使用的技能
                GeometryEntitySkill skill = relEntity.GetSkillById(skillId);
                RangeInfo range = skill.GetAtkRange();
                //这个技能是最大范围内随机方向转
                 VInt3 rbp = GetPos();
                // 不需要找目标 只需要在技能范围内随机一个位置就可以
                int curGrid = battleLevelProxy.PosToGrid(rbp.x, rbp.z);


                // A weighted random grid within the run skill's range sets the direction, and
                // GetBorderPoint extends it to the scene edge.
                BattleAtkGridElement gridElement =  (BattleAtkGridElement)BattleHelper.RandByWeight(battleAtkRangeCtrl.GetEntityAtkData(entityData.groupIndex,curGrid, skill.skillId, skill.skillLev, range,0).atkGrids);
                if (gridElement == null) {
                    isMoved = true;
                    return;
                }
                TinyPos tp = battleLevelProxy.GetGridPos(gridElement.grid);
                int x = tp.x;
                int z = tp.z;

                 TinyPos tpBorder = BattleHelper.GetBorderPoint(x, z, rbp.x, rbp.z);
                summonBorderX = tpBorder.x;
                summonBorderZ = tpBorder.z;
                // A border point with either coordinate equal to zero cancels the run, and isMoved
                // stays set so the entity is removed.
                if (summonBorderX == 0 || summonBorderZ == 0) {
                    isMoved = true;
                    return;
                }
                
                int flyScale = skill.GetSkillParamsInt("flyEntityScale");
                if (flyScale != 0) {
                    runStartScale += flyScale;
                }
                summonEntity.ChangeScale(runStartScale);
                
                // With isChangeByParam, non-zero runningDmg and runningDmgMax set the ramp step
                // and cap used by runAttack.
                if (GetBool("isChangeByParam")  ) {
                    int runningDmg = currentEntityData.skill.GetSkillParamsInt("runningDmg");
                    if (runningDmg != 0) {
                        runFactor = runningDmg;
                    }
                    int runningDmgMax = currentEntityData.skill.GetSkillParamsInt("runningDmgMax");
                    if (runningDmgMax != 0) {
                        runFactorMax = runningDmgMax;
                    }
                    
                }
                

                isMoved = false;
                moveRate = 0;
                // The run is always a straight line at the move speed, whatever mode the earlier
                // legs used.
                curFlyMode = (int) FlyMode.StraightLine;
                summonEntity.PlayAnim(GetString("finalAnimName"), 0f, true);

                int soundId = GetInt("finalSoundId");
                if (soundId != 0) {
                    CSSoundManager.Instance.PlaySkill(soundId);
                }
                
                rbp =GetPos();
                targetPos.Set(summonBorderX, rbp.y, summonBorderZ);
                // Turns the NPC toward the border point.
                summonEntity.RotateToPos(targetPos, true, 0.1f);
                
               

                // The start effect is dropped before the end effect is attached, so the NPC
                // carries at most one of them.
                if (summonUnitEffect != null) {
                    summonUnitEffect.DeleteMe();
                    summonUnitEffect = null;
                }
                int endEffectId = GetInt("unitEndEffectId");
                //根据参数更换特效
                if (GetBool("isChangeByParam")) {
                    int changeEffectId = currentEntityData.skill.GetSkillParamsInt("unitEndEffectId");
                    if (changeEffectId != 0) {
                        endEffectId = changeEffectId;
                    }
                }
                if (endEffectId != 0) {
                    summonUnitEffect = new UnitEffect(summonEntity.entityData.groupIndex);
                    summonUnitEffect.SetConfig(endEffectId);
                    summonUnitEffect.BindEntity(summonEntity, false);
                    summonUnitEffect.Play();
                    summonEntity.AddEffect(summonUnitEffect);
                }
            }
        }

        /// <summary>
        /// Per update, in this order: the delay timer, the one-shot down effect, the bounce-landing
        /// and entrance animation timers, removal once isMoved is set, movement, and run hits.
        /// </summary>
        public override void UpdateLogic(int delta) {
            if (isDelayDown) {
                delayTime += delta;
                // Without a delayTime parameter, this timer never completes the summon.
                if (ExistsParam("delayTime")) {
                    int cd = GetInt("delayTime");
                    if (delayTime >= cd) {
                        CompleteToSummon();
                    }
                }
            }
            downShowTime += delta;
            int downTime = GetInt("downTime");
            // The down effect is timed from the first update and is independent of movement, so it
            // can play before the flight ends.
            if (!isDownShow && downShowTime >= downTime) {
                PlayDownEffect();
                isDownShow = true;
            }
            // TargetGrid summons stop here and only wait for the delay timer.
            if (isSummonUnitRun) {
                return;
            }

            if (isShowDownAnim) {
                downAnimTime -= delta;
                // Movement pauses while the bounce landing animation runs.
                if (downAnimTime > 0) {
                    return;
                }
                isShowDownAnim = false;
                
                //弹跳完之后播放进场动画
                    summonEntity.PlayAnim(GetString("enterAnimName"), 0f, true);
                    isShowEnterAnim = true;
                    enterAnimTime = GetInt("enterAnimNameTime");
            }
            // The entrance animation runs while the entity moves; when it ends, the flight
            // animation resumes.
            if (isShowEnterAnim) {
                enterAnimTime -= delta;
                if (enterAnimTime <= 0) {
                    //完了之后飞行动作
                    summonEntity.PlayAnim(GetString("flyAnimName"), 0f, true);
                    
                    isShowEnterAnim = false;
    
                }
            }

            // Cleanup after the final leg. Removing the NPC here also covers bounce and run
            // endings, and the subtraction returns the caster's run skill to its damage factor
            // from before the run.
            if (isMoved) {
                if (entityData != null) {
                    battleEntityProxy.RemoveAtkEntity(this, true);
                }

                if (summonEntity != null) {
                    // 这里是飞行过程的生成物
                    battleEntityProxy.RemoveEntity(summonEntity, true, false);
                }
                
                if (runSkill != null && runAllFactor != 0) {
                    relEntity.ChangeSkillExtraDmgFactorWithAR(runSkill.skillId, -runAllFactor);
                }

                return;
            }

            if (curFlyMode == (int) FlyMode.StraightLine) {
                UpdateStraightLineLogic(delta);
            } else if (curFlyMode == (int) FlyMode.Arc) {
                UpdateArcMoveLogic(delta);
            }

            // Runs after movement so the hit uses this update's frame target position.
            runAttack(delta);
        }

        //召唤结束
        private void CompleteToSummon() {
            isDelayDown = false;
            if (entityData != null) {
                battleEntityProxy.RemoveAtkEntity(this, true);
            }

            if (summonEntity != null) {
                battleEntityProxy.RemoveEntity(summonEntity, true, false);
            }
            
            int summonType = GetInt("summonType");

            int soundId = GetInt("downSoundId");
            if (summonType == (int) SummonType.wooden_pile && soundId != 0) { //木桩
                CSSoundManager.Instance.PlaySkill(soundId);
            }
                
            
            int round = battlePvpProxy.round;
            int gateId = battlePvpProxy.curGateId;

            // No unit is queued if the caster is gone by now.
            BattleBaseEntity casterEntity = battleEntityProxy.GetEntity(entityData.relId);
            if (casterEntity != null) {
                CreateOppositeUnitFrameAction actionEntityData = new CreateOppositeUnitFrameAction() {
                    round = round,
                    gateId = gateId,
                    grid = currentEntityData.grid,
                    baseId = GetInt("baseId"),
                    groupIndex = entityData.groupIndex,
                    parentEntityId = entityData.relId,
                    heroBaseId = casterEntity.entityData.baseId,
                    skillId = entityData.skillId,
                    skillLevel = entityData.skillLev,
                    step = casterEntity.entityData.step,
                    finalDeltaX = finalDeltaX,
                    finalDeltaZ = finalDeltaZ,
                    isMount = GetInt("summonType") == (int) SummonType.kingMount,
                    isWoodenPile = currentEntityData.isWoodenPile,
                    addCrystalGolemHp = currentEntityData.addCrystalGolemHp,
                    addCrystalGolemAtk = currentEntityData.addCrystalGolemAtk
                };
                battleFrameActionCtrl.AddCreateOppositeUnit(actionEntityData);
            }
        }


        /// <summary>
        /// 木头召唤需要落下特效
        /// </summary>
        private void PlayDownEffect() {
            //木桩生成特效
            int downEffectId = GetInt("downEffectId");
            if (downEffectId == 0) {
                return;
            }

            int groupIndex = entityData.groupIndex;
            Transform toParent = MultiPlayer.Instance.GetEffectNode(groupIndex);
            int inX = finalX;
            int inZ = finalZ;
            int offsetY = BattleDefine.offsetY;


            // With isChangeByParam, a non-zero downEffectId skill parameter swaps the effect after
            // the zero check above, so a zero configured id still skips it.
            if (GetBool("isChangeByParam")) {
                int changeEffectId = currentEntityData.skill.GetSkillParamsInt("downEffectId");
                if (changeEffectId !=0) {
                    downEffectId = changeEffectId;
                }
            }
            string effectPath = UtilsPath.GetSkillEffect(downEffectId);
            var effect = new SimpleEffect(groupIndex);
            effect.SetEffectPath(effectPath, downEffectId);
            effect.SetPos(inX * 0.001f, offsetY * 0.001f, inZ * 0.001f);
            //support 特效缩放
            if (GetBool("isChangeByParam")) {
                float effectScaleX = 1f;
                float effectScaleY = 1f;
                float effectScaleZ = 1f;
                // effectScale is added to each axis of a base scale of 1; e.g. 0.5 gives 1.5 on
                // every axis, and 0 leaves the scale unchanged.
                float  e = currentEntityData.skill.GetSkillParamsFloat("effectScale");
                if (e != 0f) {
                    effectScaleX +=  e;
                    effectScaleY +=  e;
                    effectScaleZ +=  e;
                }

                if (effectScaleX != 1f || effectScaleY != 1f || effectScaleZ != 1f) {
                    effect.SetScale(effectScaleX, effectScaleY, effectScaleZ);     
                }
            }
            
            int effectLastTime = GetInt("downEffectLastTime");
            // A missing or zero lifetime defaults to 1000 ms, which is 1 second after the 0.001
            // conversion.
            if (effectLastTime == 0) {
                effectLastTime = 1000;
            }

            effect.SetTime(effectLastTime * 0.001f);
            effect.SetLayer(KvData.Layer.customLayer3,false);
            effect.BindParent(toParent);
            effect.Play();

            EffectManager.Instance.AddHostingEffect(effect);

        }
        /// <summary>
        /// Moves one step toward targetPos. moveRate is only a done flag here, set to 1000 on
        /// arrival, so OnMoveComplete runs on the following update. Example: speed 6000 with a 33
        /// ms delta gives a step of 198.
        /// </summary>
        private void UpdateStraightLineLogic(int delta) {
            if (moveRate >= 1000)
            {
                OnMoveComplete(null);
                return;
            }
            VInt3 vec3 = (targetPos - lastPos);
            int posOffset = vec3.magnitude;
            int deltaPos = IntMath.Divide(speed * delta,1000);
            //剩余距离 > 本帧的移动距离
            if (deltaPos < posOffset)
            {
                
                VInt3 nextPos = lastPos + vec3.NormalizeTo(deltaPos);
                SetFrameTargetPos(nextPos.x,nextPos.y,nextPos.z);
                if (summonEntity != null) {
                    summonEntity.SetFrameTargetPos(nextPos.x,nextPos.y,nextPos.z);
                }
            }
            else
            {
                SetFrameTargetPos(targetPos.x, targetPos.y, targetPos.z);
                if (summonEntity != null) {
                    summonEntity.SetFrameTargetPos(targetPos.x, targetPos.y, targetPos.z);
                }
                moveRate = 1000;
            }
        }

        /// <summary>
        /// Advances an arc leg by per-mille progress and scales both visuals along the way;
        /// OnMoveComplete runs in the same update that progress reaches 1000.
        /// </summary>
        private void UpdateArcMoveLogic(int delta) {
            //每帧移动的delta 单位=ms
            int deltaPos = IntMath.Divide(speed * delta, 1000);
            // On arc legs addRate is normally non-zero, so progress per update does not depend on
            // speed or frame time.
            if (addRate != 0) {
                deltaPos = addRate;
            }
            //移动频率
            moveRate += deltaPos;
            if (moveRate > 1000) {
                moveRate = 1000;
            }
            //子弹移动
            int newPositionX, newPositionY, newPositionZ;
            BattleUtils.GetBezierCurveNextPos(moveRate, summonBeginPos, summonCenterPos, targetPos, out newPositionX, out newPositionY, out newPositionZ);
            //大小变化
            float rate = moveRate / 1000.0f;
            if (rate > 1.0){
                rate = 1.0f;
            }
            float scaleTo = 1f;
            float scaleFrom = 1.2f;
            float kScale = (scaleTo - scaleFrom) / 0.25f;
            float bScale = scaleFrom + 0.25f * kScale;
            // With k = -0.8 and b = 1.0 the scale is -0.8r² + 0.8r + 1: it is 1.0 at both ends and
            // peaks at 1.2 when r = 0.5.
            float scale = kScale * rate * rate - kScale * rate + bScale;
            CustomUnityUtils.SetLocalScaleSingle(transform, scale);

            SetFrameTargetPos(newPositionX, newPositionY, newPositionZ);
            //召唤单位
            if (summonEntity != null) {
                CustomUnityUtils.SetLocalScaleSingle(summonEntity.transform, scale);
                summonEntity.SetFrameTargetPos(newPositionX, newPositionY, newPositionZ);
                VInt3 toPos = VInt3.Pop(newPositionX, newPositionY, newPositionZ);
                // Keeps the NPC facing along its path.
                summonEntity.RotateToPos(toPos, true, 0.1f);
            }
            if (moveRate >= 1000) {
                OnMoveComplete(null);
            }
        }



        /// <summary>
        /// Landing hit: damage range at the frame target position, up to the skill's attack count,
        /// with the nearest targets first. Each target gets 1000 per-mille, plus a target-count
        /// bonus for anything that is not a boss or elite.
        /// </summary>
        private void Attack() {
            int atkNum = entityData.skill.GetAtkNum();
            RangeInfo atkRange = entityData.skill.GetDmgRange();
            VInt3 bulletBeginPos = GetFrameTargetPos();
            SkillRelTransInfo transInfo = new SkillRelTransInfo() {
                posX = bulletBeginPos.x, posY = bulletBeginPos.y, posZ = bulletBeginPos.z,
                dirX = entityData.transInfo.dirX, dirZ = entityData.transInfo.dirZ
            };
            BattleDefine.TargetPriorityType priorityType = BattleDefine.TargetPriorityType.target_lately_dis;
            List<int> findList = GeometrySkillSelector.SkillFindEntity(relEntity, atkRange, entityData.skill, transInfo, null, atkNum, priorityType);

            if (findList.Count <= 0) {
                FindListIntPool.Release(findList);
                return;
            }
            BattleHitParam hitParam = new BattleHitParam();
            hitParam.skillId = entityData.skillId;
            hitParam.skillLev = entityData.skillLev;
            hitParam.groupIndex = entityData.groupIndex;
            int finalDmgRatio = 1000;
            int addFinalDmgRatio = 0;
            // The bonus applies only when the ratio list has at least as many entries as there are
            // targets; e.g. with 3 targets and entry[2] = 1300, normal targets get 1300 and a boss
            // gets 1000.
            if (dicTargetNumFinalDmgRatio != null && dicTargetNumFinalDmgRatio.Count >= findList.Count) {
                addFinalDmgRatio = dicTargetNumFinalDmgRatio[findList.Count - 1] - 1000;
            }
            foreach (int targetId in findList) {
                if (!FindEntityUtils.IsBossOrElite(battleEntityProxy.GetEntity(targetId))) {
                    hitParam.finalDmgRatio = finalDmgRatio + addFinalDmgRatio;
                } else {
                    hitParam.finalDmgRatio = finalDmgRatio;
                }
                // The hit is credited to the caster, with this entity's id as the source.
                battleHitResultCtrl.HitResult(entityData.relId, targetId, BattleDefine.HitType.skill, hitParam, entityData.id);
            }

            FindListIntPool.Release(findList);
        }

        /// <summary>
        /// Drops the fly effect; both OnMoveComplete and __delete may call this, and the null reset
        /// makes a second call harmless.
        /// </summary>
        public void RemoveEffect() {
            if (flyEffect != null) {
                flyEffect.DeleteMe();
                flyEffect = null;
            }
        }


        /// <summary>
        /// During the run, hits with skill 35803 at most once per update when runInterval (default
        /// 200 ms) has accumulated. It also ramps that skill's damage factor on the caster, a bonus
        /// UpdateLogic removes at the end.
        /// </summary>
        private void runAttack(int delta) {
            if (!isRunning) {
                return;
            }
            runningAttackTime += delta;
            int runInterval = GetInt("runInterval", 200);
            if (runningAttackTime < runInterval) {
                return;
            }
            runningAttackTime -= runInterval;

            if (runSkill == null) {
                int skillId = 35803;//骷髅中主机使用的技能
                  runSkill = relEntity.GetSkillById(skillId);
            }
            
            int atkNum = runSkill.GetAtkNum();
            //技能伤害升级,
            if (runFactorMax > 0 && runAllFactor < runFactorMax) {
                // The ramp clock advances by this update's delta only on updates that reach a hit.
                runTime += delta;
                int time = 500;
                if (runTime >= time) {
                    relEntity.ChangeSkillExtraDmgFactorWithAR(runSkill.skillId, runFactor);
                    runAllFactor += runFactor;
                    runTime -= time;
                }
            }
            RangeInfo atkRange = runSkill.GetDmgRange();
            VInt3 bulletBeginPos = GetFrameTargetPos();
            SkillRelTransInfo transInfo = new SkillRelTransInfo() {
                posX = bulletBeginPos.x, posY = bulletBeginPos.y, posZ = bulletBeginPos.z,
                dirX = entityData.transInfo.dirX, dirZ = entityData.transInfo.dirZ
            };
            // The keep priority selects targets in the run skill's damage range around the frame
            // target position.
            BattleDefine.TargetPriorityType priorityType = BattleDefine.TargetPriorityType.keep;
            List<int> findList = GeometrySkillSelector.SkillFindEntity(relEntity, atkRange, runSkill, transInfo, null, atkNum, priorityType);

            if (findList.Count <= 0) {
                FindListIntPool.Release(findList);
                return;
            }
            BattleHitParam hitParam = new BattleHitParam();
            hitParam.skillId = runSkill.skillId;
            hitParam.skillLev = runSkill.skillLev;
            hitParam.groupIndex = relEntity.entityData.groupIndex;
            foreach (int targetId in findList) {
                // Run hits give the caster's id as the source and use the caster's group index.
                battleHitResultCtrl.HitResult(entityData.relId, targetId, BattleDefine.HitType.skill, hitParam, entityData.relId);
            }

            FindListIntPool.Release(findList);
        }

        private void PlayHitEffect(int atkEntityId, int targetId) {
            int effectId = GetInt("hit_effectId");
            int boneType = GetInt("hit_boneType");
            battleEffectCtrl.PlayHitEffect(atkEntityId, targetId, effectId, boneType, GetBool("hit_isBreakBone"), GetInt("hit_effectLastTime"), GetInt("hitAudioId"));
        }
    }
}
