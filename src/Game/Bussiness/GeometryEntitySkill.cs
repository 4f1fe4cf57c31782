/*
 * Manages one active skill bound to a battle entity: its cooldown and attack-speed-scaled wait
 * timers, release counting and repeat charges, and the behaviour tree that plays the skill.
 * UpdateLogic ticks both timers down, and CanRelease checks them along with the release type and
 * whether the tree is running. Release builds a SkillRelTransInfo for the release position and
 * direction, fires the release event, then hands off to PlaySkill, which configures and starts the
 * reusable skill tree. Completion comes back through RelComplete, or through RelBreak when
 * interrupted; both go through SkillComplete to reset per-release state. ComputeCoolingTime then
 * re-arms the timers, and it may roll a chance to skip the cooldown.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    public class GeometryEntitySkill : GeometrySkillBase
    {
        //技能冷却时间
        public int coolingTime;
        //技能行为树
        public BTree skillTree;
        //技能间隔时间
        public int intervalTime;
        //技能等待时间
        public int needWaitTime;
        //技能等待时间
        public int waitTime;
        //技能展示基础总CD时间
        public int showBaseNeedWaitTime;
        //技能展示的缩短后需要等待的总CD时间（攻速缩短、增减攻速buff影响下的）
        public int showChangeWaitTime;
        //技能展示的缩短后需要等待的总CD时间
        public int showNeedWaitTime;
        //技能重复次数
        private int repeatNum;
        //技能重复最大次数
        private int maxRepeatNum;
        //技能一次性重复次数
        public int onceRepeatNum;
        //技能释放次数
        private int maxReleaseNum;
        /// <summary>
        /// Counts finished or broken releases. When maxReleaseNum is non-zero and this count
        /// reaches it, the skill removes itself from the bound entity.
        /// </summary>
        public int releaseNum;
        //技能开始释放时间
        private int releaseStartTime;
        //技能循环节点执行次数
        private int loopDecoratorExcuteNum;
        //技能循环节点执行最大次数
        private int loopDecoratorMaxNum;
        //是否忽略武器神器技能
        public bool isIgnoreWeaponSkill = false;
        //是否是普通攻击
        public bool isNormalAtk;
        //是否是战意技
        bool isBigSkill;
        //是否是奖励技能
        bool isDrawSkill;
        //是否是独立技能不能动
        bool isIndependent;
        //不是第一次攻击
        public bool notFirstAtk = false;
        //受攻速影响，释放技能过程中会变化的
        public bool isCalPlaySkill;
        //攻击次数记录
        private int hitCount;
        //是否是近战怪物的普通攻击
        public bool isMeleeMonsterNormalAttack;
        //下次强制设置的冷却时间
        private int nextCoolingTime;
        //下次强制设置的间隔时间
        public int nextIntervalTime;
        public int waitEnd;
        public int lastResetCDFrame;
        public bool isRandomBeginPos;
        public int fixOverNum;
        public int maxComboNum;
        //技能释放的逻辑帧
        public int relFrame;
        public BattleBaseAtkEntity mainAtkEntity;
        private LoopDecorator loopDecorator;
        //需要添加的展示buff
        private int needAddBuffId;
        //播放速度
        private int playSpeed = 1000;
        //技能树释放参数
        private Dictionary<string, object> skillTreeReleaseParams = new Dictionary<string, object>();

        /// <summary>
        /// The initial cooldown is the pre-cooling time. needWaitTime starts as the interval, or as
        /// the full cooling time when there is no interval. Skill type 1 marks a normal attack, 2 a
        /// big skill, 4 a draw skill and 100 an independent skill. Only normal attacks whose config
        /// allows it get attack-speed-scaled playback.
        /// </summary>
        public GeometryEntitySkill(int skillId, int skillLev, BattleBaseEntity bindEntity) : base(skillId, skillLev, bindEntity)
        {
            coolingTime = GetPreCoolingTime();
            intervalTime = GetIntervalTime();
            needWaitTime = intervalTime != 0 ? intervalTime : GetCoolingTime();
            waitTime = 0;
            showBaseNeedWaitTime = needWaitTime;
            showNeedWaitTime = needWaitTime;
            playSpeed = 1000;
            repeatNum = 0;
            maxRepeatNum = 0;
            onceRepeatNum = 0;
            maxReleaseNum = config.release_num;
            releaseNum = 0;
            releaseStartTime = 0;

            loopDecoratorExcuteNum = 0;
            loopDecoratorMaxNum = 0;

            int skillTypeInt = baseConfig.skill_type;
            isNormalAtk = skillTypeInt == 1;
            isBigSkill = skillTypeInt == 2;
            isDrawSkill = skillTypeInt == 4;
            isIndependent = skillTypeInt == 100;
            //是否是普通攻击 计算攻速
            isCalPlaySkill = isNormalAtk && baseConfig.not_change_anim_speed != 1;
            //奖励技能需要到0立即释放
            if(bindEntity.IsHero() && ((BattleHeroEntity)bindEntity).GetEntityData().drawSource == BattleDefine.HeroSource.Draw && isDrawSkill){
                // A draw skill on a hero that came from a draw starts with no cooldown, so it can
                // fire on the first check.
                coolingTime = 0;
            }
        }

        /// <summary>
        /// Takes the skill tree out of the entity proxy before destroying it, so the proxy no
        /// longer holds a deleted tree.
        /// </summary>
        protected override void __delete()
        {
            if(skillTree != null){
                battleEntityProxy.RemoveSkillTree(skillTree);
                skillTree.DeleteMe();
                skillTree = null;
            }
            base.__delete();
        }

        //技能帧逻辑
        public void UpdateCoolingTime(int delta){
            if(coolingTime <= 0){
                return;
            }
            coolingTime -= delta;
            if(coolingTime < 0){
                coolingTime = 0;
            }
        }

        //技能是否可以释放
        public bool CanRelease(){
            if(baseConfig.rel_type == 1){
                return false;
            }
            if(baseConfig.rel_type == 2 && triggerNum <= 0){
                return false;
            }
            if(coolingTime == -1){
                return false;
            }
            if(coolingTime > 0){
                return false;
            }
            if(waitTime > 0){
                return false;
            }
            if(skillTree != null && skillTree.IsStart()){
                return false;
            }
            return true;
        }

        /// <summary>
        /// A true flag adds one trigger, or num triggers when num is non-zero; false removes one.
        /// Both timers are cleared. For rel_type 2, the cooldown is then recomputed, which sets
        /// coolingTime back to the full cooling time.
        /// </summary>
        public void SetCanRel(bool flag,int num = 0){
            int triggerChange = flag?1:-1;
            if(flag == true && num != 0)triggerChange = num;

            coolingTime = 0;
            waitTime = 0;
            ChangeTriggerNum(triggerChange);

            if(baseConfig.rel_type == 2){
                ComputeCoolingTime();
            }
        }
        public void ClearCanRel(){
            triggerNum = 0;
        }
        /// <summary>
        /// Convenience overload that passes the shared default SkillRelTransParam.
        /// </summary>
        public void Release(List<int> entitys,SkillRelTransInfo transInfo = null){
            Release(entitys,transInfo,dummySkillRelTransParam);
    }

        /// <summary>
        /// Main release. It resolves position and direction when transInfo is not supplied, marks
        /// the entity as casting, fires events, plays the tree, then re-arms the cooldown and
        /// applies any repeat charge. The first entry of entitys is the main target, and 0 means
        /// there is none.
        /// </summary>
        public void Release(List<int> entitys,SkillRelTransInfo transInfo,SkillRelTransParam param){
        //设置技能伤害是否触发
        hitCount = 0;
        relFrame = BattleDefine.logicFrame;//技能释放的逻辑帧
        int firstEntityId = entitys.Count > 0 ? entitys[0] : 0;

        // A caller-supplied transInfo skips all the position and direction logic below, including
        // the config overrides.
        if(transInfo == null){
            if(firstEntityId != 0){
                //有位置,有方向
                BattleBaseEntity centerEntity = battleEntityProxy.GetEntity(firstEntityId);
                if(centerEntity == null){
                    PrintUtils.LogColorFormat("GeometryEntitySkill.Release时目标Entity为null，skillId[{0}], monsterId[{1}]",baseConfig.id,firstEntityId);
                    return;
                }
                transInfo = new SkillRelTransInfo ();
                VInt3 centerPos = centerEntity.GetPos();

                // geometry_rel_range_type 0 uses the target's position as the origin. Any other
                // value uses the caster's own position.
                if(baseConfig.geometry_rel_range_type == 0){
                    //将目标的位置作为起点
                    transInfo.posX = centerPos.x;
                    transInfo.posY = centerPos.y;
                    transInfo.posZ = centerPos.z;
                    transInfo.targetPos = centerPos;
                }
                else{
                    VInt3 myPos = bindEntity.GetPos();
                    transInfo.posX = myPos.x;
                    transInfo.posY = myPos.y;
                    transInfo.posZ = myPos.z;
                    transInfo.targetPos = myPos;
                }
                //指向目标位置
                if(baseConfig.geometry_rel_dir_type == 0){
                    // The caster's x and z are taken at the target's height, so the difference is
                    // purely horizontal and normalising does not lose length to y. The caster's
                    // forward vector is passed to SafeSubDir as the fallback direction.
                    VInt3 myTempPos = bindEntity.GetPos();
                    releaseV31.Set(myTempPos.x,centerPos.y,myTempPos.z);
                    VInt3 modelPos = releaseV31;
                    VInt3 centerDir = VInt3.SafeSubDir(centerPos,modelPos,bindEntity.GetForward());
                    centerDir.Normalize();
                    transInfo.dirX = centerDir.x;
                    transInfo.dirZ = centerDir.z;
                }
                else{
                    VInt3 targetPos = bindEntity.GetForward();
                    transInfo.dirX = targetPos.x;
                    transInfo.dirZ = targetPos.z;
                }

            }
            else{
                //没有位置,有方向
                VInt3 entityPos = bindEntity.GetPos();
                VInt3 entityForward = bindEntity.GetForward();
                transInfo = new SkillRelTransInfo();
                transInfo.posX = entityPos.x;
                transInfo.posY = entityPos.y;
                transInfo.posZ = entityPos.z;
                transInfo.dirX = entityForward.x;
                transInfo.dirZ = entityForward.z;
            }
            // A stored begin position or direction overrides what was resolved above. The random
            // and up branches below store their result back through SetBeginDir.
            var beginPos = GetBeginPos();
            if(beginPos != null){
                transInfo.posX = beginPos.x;
                transInfo.posY = beginPos.y;
                transInfo.posZ = beginPos.z;
            }
            var beginDir = GetBeginDir();
            if(beginDir != null){
                transInfo.dirX = beginDir.x;
                transInfo.dirZ = beginDir.z;
            }

            //参数修改朝向
            Dictionary<string, DynamicValueInfo> extraParams = baseConfig.extra_param;
            
            // Direction vectors are integers with a length of about 1000. Each random branch picks
            // x and then derives z as sqrt(1000000 - x²), so the vector stays on that circle.
            if(ConfigUtils.GetParamString(extraParams,"朝向") == "随机"){
                //随机朝向
                int upDirAngle = ConfigUtils.GetParamInt(extraParams,"向上角度",0);
                if(upDirAngle != 0){
                    if(BattleHelper.ProbPctValue(ConfigUtils.GetParamInt(extraParams,"向上概率",0))){
                        //朝上方的角度范围内随机
                        int cosInt = IntMath.Divide(1000 * upDirAngle,180);
                        int tempRandom2 = BattleHelper.Random(1,cosInt);
                        int newdirZ2 =  IntMath.Sqrt(1000000 - tempRandom2*tempRandom2);
                        transInfo.dirX = BattleHelper.ProbHalf()?tempRandom2:-tempRandom2;
                        transInfo.dirZ = newdirZ2;

                        SetBeginDir (VInt3.Pop (transInfo.dirX, 0, transInfo.dirZ));
                    }
                    else{
                        //剩余概率随机处理
                        int tempRandom = BattleHelper.Random(1,1000+IntMath.Divide(1000 * (180 - upDirAngle),180));
                        if(tempRandom > 1000){
                            tempRandom = 2000 - tempRandom;
                            int newdirZ =  IntMath.Sqrt(1000000 - tempRandom*tempRandom);
                            transInfo.dirX = BattleHelper.ProbHalf()?tempRandom:-tempRandom;
                            transInfo.dirZ = newdirZ;

                            SetBeginDir (VInt3.Pop (transInfo.dirX, 0, transInfo.dirZ));
                        }
                        else{
                            int newdirZ =  IntMath.Sqrt(1000000 - tempRandom*tempRandom);
                            transInfo.dirX = BattleHelper.ProbHalf()?tempRandom:-tempRandom;
                            transInfo.dirZ = -newdirZ;

                            SetBeginDir (VInt3.Pop (transInfo.dirX, 0, transInfo.dirZ));
                        }
                        
                    }
                    
                }
                else{
                    // With no up angle, x is drawn from 1 to 1000 and both signs are random, so
                    // the direction can land in any quadrant.
                    int tempRandom = BattleHelper.Random(1,1000);
                    int newdirZ =  IntMath.Sqrt(1000000 - tempRandom*tempRandom);
                    transInfo.dirX = BattleHelper.ProbHalf()?tempRandom:-tempRandom;
                    transInfo.dirZ = BattleHelper.ProbHalf()?newdirZ:-newdirZ;
                    SetBeginDir (VInt3.Pop (transInfo.dirX, 0, transInfo.dirZ));
                }
            }
            else if(ConfigUtils.GetParamString(extraParams,"朝向") == "向上"){
                //朝向镜头上方，等于玩家操作上滑
                transInfo.dirX = 0;
                transInfo.dirZ = 1000;
                SetBeginDir (new VInt3 (transInfo.dirX, 0, transInfo.dirZ));
            }
            else if(ConfigUtils.ExistsParam(extraParams,"向上偏移角度")){
                //向上偏移角度
                int upDirAngle = ConfigUtils.GetParamInt(extraParams,"向上偏移角度",0);
                // Rotates the current x/z direction by the configured angle. The sign flips when x
                // is positive, so directions on either side of the z axis are turned the same way
                // relative to it.
                tempDir.Set(transInfo.dirX,transInfo.dirZ);
                if(tempDir.x > 0){
                    upDirAngle = -upDirAngle;
                }
                IntMath.VecRotationMatrix(tempDir,upDirAngle,tempDir);
                transInfo.dirX = tempDir.x;
                transInfo.dirZ = tempDir.y;
            }
            // Moves the origin to a configured grid. The list's second entry is used in
            // cooperative mode and the first otherwise, so cooperative configs need at least two
            // entries.
            if(ConfigUtils.ExistsParam(extraParams,"目标格子")){
                List<int> indexs = ConfigUtils.GetParamIntArray(extraParams,"目标格子");
                int girdIndex;
                if(battleProxy.IsCooperate()){
                    girdIndex = indexs[1];
                }
                else{
                    girdIndex = indexs[0];
                }
                TinyPos gridPos = battleLevelProxy.GetGridPos(girdIndex);
                transInfo.posX = gridPos.x;
                transInfo.posZ = gridPos.z;
            }

            //初始位置改为怪物最多的列
            if(extraParams.ContainsKey("初始位置") && ConfigUtils.GetParamString(extraParams,"初始位置") == "怪物最多列"){
                int bestEntityCount = 0;
                int bestCol = 0;
                Dictionary<int,int> lastCounts = new Dictionary<int, int>();
                foreach(var item in battleLevelProxy.GetAllGridAttr(bindEntity.entityData.groupIndex)){
                    int gridIndex = item.Key;
                    int entitysCount = item.Value.entitys.Count;
                    int col = battleLevelProxy.GetGridCol(gridIndex);
                    int newValue;
                    if(lastCounts.TryGetValue(col,out newValue)){
                        newValue = newValue + entitysCount;
                    }
                    else{
                        newValue = entitysCount;
                    }
                    // The comparison is strict, so when two columns tie, the one that reached the
                    // total first stays the best.
                    if(newValue > bestEntityCount){
                        bestEntityCount = newValue;
                        bestCol = col;
                    }
                    lastCounts[col] = newValue;
                }
                
                // If no grid holds any entity, bestCol stays 0 and nothing is stored. The row
                // index used depends on cooperative mode.
                if(bestCol != 0){
                    int rowIndex = 0;
                    if(battleProxy.IsCooperate()){
                        rowIndex = 21;
                    }
                    else{
                        rowIndex = 15;
                    }
                    TinyPos colPos = battleLevelProxy.GetColRowPosXZ(bestCol,rowIndex);
                    int posX = colPos.x;
                    int posZ = colPos.z;

                    //偏移半个格子高度
                    posZ += IntMath.Divide(battleLevelProxy.gridInfo.gridHeight,2);
                    SetBeginPos(new VInt3(posX,BattleDefine.offsetY,posZ));
                }
            }
            // For this skill and passive pair, the direction is forced to straight left or
            // straight right with equal chance, and the choice is stored as the begin direction.
            if(this.skillId == 34803 && this.GetTriggerPassiveId() == 348008){
                if(BattleHelper.ProbHalf()){
                    transInfo.dirX = 1000;
                    transInfo.dirZ = 0;
                    SetBeginDir (VInt3.Pop (transInfo.dirX, 0, transInfo.dirZ));
                }
                else{
                    transInfo.dirX = -1000;
                    transInfo.dirZ = 0;
                    SetBeginDir (VInt3.Pop (transInfo.dirX, 0, transInfo.dirZ));
                }
            }
        }

        // centerGrid is the grid under the final origin. It is passed both to the release event
        // and to the skill tree.
        var centerGrid = battleLevelProxy.PosToGrid(transInfo.posX,transInfo.posZ);
        // Independent skills do not put the caster into the casting state and do not turn it.
        if(!isIndependent){
            bindEntity.SetState(BattleDefine.EntityState.rel_skill,skillId);
            //设置旋转转向
            SetRelDir(firstEntityId,transInfo);
        }

        // Passives are added and one trigger is used before the event fires, so listeners see the
        // updated trigger count.
        AddPassives();
        ChangeTriggerNum(-1);
        battleEventCtrl.OnRelSkill(bindEntity.entityData.id,skillId,centerGrid,this,transInfo,firstEntityId);
        //释放事件中绑定单位可能已被移除
        if(bindEntity == null){
            return;
        }

        if(skillId == 60071){
            int xuKongDefenseId = 3005;
            int xuKongGroupIndex = bindEntity.entityData.groupIndex;
            int xuKongTriggerValue = DT.DefenseData.data_get_defense_base[xuKongDefenseId].weapon_skin_trigger_energy;
            battleEventCtrl.OnRampartStrategyRel(xuKongDefenseId,xuKongGroupIndex,xuKongTriggerValue);
            FlyRampartSkillData dyAddVO = new FlyRampartSkillData(){
                groupIndex = xuKongGroupIndex,
                defenseId = xuKongDefenseId,
            };
            battleFacade.NotifyEvent("ShowFlyRampartSkillItem",dyAddVO);
        }
        //记录战斗数据
        if(bindEntity.IsHero() || bindEntity.IsRoleStrategy()){
            battleReportCtrl.AddHeroSkillUseNum(bindEntity.entityData.groupIndex, bindEntity.entityData.baseId, bindEntity.entityData.id, skillId);
        }

        bool isPlaySkill = PlaySkill(entitys,firstEntityId,transInfo,centerGrid,param);

        releaseStartTime = battleProxy.GetTime();
        // When there is no tree to play, completion runs at once, so release counting and the
        // completion event still happen.
        if(!isPlaySkill){
            RelComplete();
        }
        if(triggerNum == 0){
            SetTriggerPassiveId(0);
        }
        //增加用于UI展示的buff
        if(needAddBuffId != 0){
            BuffBase.Create(needAddBuffId,bindEntity,null,false);
            needAddBuffId = 0;
        }
        ComputeCoolingTime();
        // ComputeCoolingTime re-arms both timers first, and repeat charges then zero them again.
        // With maxRepeatNum 2, repeatNum goes 0→1 and then 1→2 with no cooldown. On the third
        // release it resets to 0 and the normal cooldown applies, so the skill fires three times
        // back to back.
        if(onceRepeatNum > 0){
            coolingTime = 0;
            waitTime = 0;
            onceRepeatNum--;
        }
        else if(repeatNum < maxRepeatNum){
            coolingTime = 0;
            waitTime = 0;
            repeatNum++;
        }
        else{
            repeatNum = 0;
        }
        // These two skill ids also apply buff 5050000 to the caster on every release.
        if(dicRoleMountSkillId.ContainsKey(skillId)){
            BuffBase.Create(5050000,bindEntity,null,false);
        }

    }
    /// <summary>
    /// Keys are the skill ids checked at the end of Release; only the keys are used.
    /// </summary>
    private static Dictionary<int,bool> dicRoleMountSkillId = new Dictionary<int, bool>{
        {50501,true},
        {50511,true},
    };
    /// <summary>
    /// Static scratch vectors are shared by every instance. Their contents are only meaningful
    /// until the next call that writes them.
    /// </summary>
    private static VInt3 releaseV31 = new VInt3(0,0,0);
    private static VInt2 tempDir = new VInt2();

    /// <summary>
    /// Turns the caster toward a point chosen by geometry_rel_dir_type. Direction types become a
    /// point one unit length (1000) ahead of the caster. The keep type, and any case that does not
    /// match, leaves setRelDir null, so there is no rotation.
    /// </summary>
    private void SetRelDir(int firstEntityId,SkillRelTransInfo transInfo){
        SkillDefine.GeometryRelDirType relDirType = (SkillDefine.GeometryRelDirType)baseConfig.geometry_rel_dir_type;
        VInt3 setRelDir = null;
        if(relDirType == SkillDefine.GeometryRelDirType.enemy_empty_strategy){
            //朝向沿着敌方空格子走向
            int finalGroupAndLine = battlePvpCtrl.GetFinalGroupAndLine(bindEntity.entityData.groupIndex);
            var enemyStrategy = battleChessProxy.GetEmptyStrategyEntity(finalGroupAndLine);
            var strategyPos = enemyStrategy.GetPos();
            var strategyDir = enemyStrategy.GetForward();
            // The parameter is reassigned to a new object here, so the caller's transInfo is not
            // affected by this branch. Only the strategy's forward vector is used to aim.
            transInfo = new SkillRelTransInfo();
            transInfo.posX = strategyPos.x;
            transInfo.posY = strategyPos.y;
            transInfo.posZ = strategyPos.z;
            transInfo.dirX = strategyDir.x;
            transInfo.dirZ = strategyDir.z;
            setRelDirV31.Set(transInfo.dirX,0,transInfo.dirZ);
            setRelDirV31.NormalizeTo(1000);
            VInt3 curEntityPos = bindEntity.GetPos();
            // The facing point is the caster's position plus the unit direction. For example, a
            // caster at (5000, y, 2000) with a direction of (0, 0, 1000) faces (5000, y, 3000).
            int foreX = curEntityPos.x + setRelDirV31.x;
            int foreY = curEntityPos.y;
            int foreZ = curEntityPos.z + setRelDirV31.z;
            setRelDirV31 .Set(foreX,foreY,foreZ);
            setRelDir = setRelDirV31;
        }
        else if(relDirType == SkillDefine.GeometryRelDirType.place_gird && bindEntity.IsHero() && ((BattleHeroEntity)bindEntity).GetEntityData().placeGird != 0){
            TinyPos gridPos = battleLevelProxy.GetGridPos(((BattleHeroEntity)bindEntity).GetEntityData().placeGird);
            int dirX = gridPos.x;
            int dirZ = gridPos.z;
            int dirY = bindEntity.GetPos().y;
            setRelDirV31.Set(dirX,dirY,dirZ);
            setRelDir = setRelDirV31;
        }
        else if(relDirType == SkillDefine.GeometryRelDirType.place_gird && ConfigUtils.ExistsParam(baseConfig.extra_param,"目标格子")){
            List<int> targetGrids = ConfigUtils.GetParamIntArray(baseConfig.extra_param,"目标格子");
            int targetGrid = battleProxy.IsCooperate() ? targetGrids[1] : targetGrids[0];
            TinyPos gridPos = battleLevelProxy.GetGridPos(targetGrid);
            int dirX = gridPos.x;
            int dirZ = gridPos.z;
            int dirY = bindEntity.GetPos().y;
            setRelDirV31.Set(dirX,dirY,dirZ);
            setRelDir = setRelDirV31;
            transInfo.posX = dirX;
            transInfo.posZ = dirZ;
        }
        else if(relDirType != SkillDefine.GeometryRelDirType.keep){
            //transInfo 方向已经被更改了
            setRelDirV31.Set(transInfo.dirX,0,transInfo.dirZ);
            setRelDirV31.NormalizeTo(1000);
            VInt3 curEntityPos = bindEntity.GetPos();
            int foreX = curEntityPos.x + setRelDirV31.x;
            int foreY = curEntityPos.y;
            int foreZ = curEntityPos.z + setRelDirV31.z;
            setRelDirV31 .Set(foreX,foreY,foreZ);
            setRelDir = setRelDirV31;
        }
        if(setRelDir == null){
            return;
        }
        //转向不考虑夹角大的情况直接转动
        bindEntity.RotateToPos(setRelDir,false,0);
        
    }

    //播放技能
    private bool PlaySkill(List<int> entitys,int firstEntityId,SkillRelTransInfo transInfo,int centerGrid,SkillRelTransParam param){

        // Returns false when the skill has no tree id, and Release then completes the skill at
        // once. Otherwise it sets playback speed, rebuilds the release parameters and input, and
        // starts the tree, reusing the existing tree unless a reload was flagged.
        int treeId = GetPlayId();
        if(treeId == 0 ){
            return false;
        }
        CalPlaySpeed();
        ClearSkillTreeReleaseParams();
        //动态技能树参数
        Dictionary<string, DynamicValueInfo> extraParams = baseConfig.extra_param;
        // For each of three entries, slot 1 is 0 and slots 2 and 3 hold 1 and 2 in a random order.
        if(skillId == 31100 || skillId == 31101){
            //返回随机方向数据
            Dictionary<int,Dictionary<int,int>> dirParams = new Dictionary<int, Dictionary<int, int>>();
            for(int i = 1;i <= 3;i++){
                int tempValue = BattleHelper.Random(1,2);
                dirParams[i] = new Dictionary<int, int>(){
                    {1,0},
                    {2,tempValue},
                    {3,tempValue == 1 ? 2: 1},
                };
            }
            SetSkillTreeReleaseParams("dirParams",dirParams);
        }
        else if(skillId == 33201){
            List<int> decorators = BattleHelper.GetRandomList(1,8,8);
            SetSkillTreeReleaseParams("indexParams",decorators);
        }
        else if(skillId == 13100){
            // Each loop pass pushes 0, a random 1 or 2, and then the other value. Tree 131001
            // pushes a second such triple interleaved, for six entries per pass. There are 2 +
            // loopNum passes, so loopNum 1 on another tree gives nine entries, indexed 0 to 8.
            PrimitiveFifoMap<int, int> dirParams = new PrimitiveFifoMap<int, int>();
            int loopNum = GetSkillParamsInt("loopNum",0);
            int index = 0;//循环middle-left-right
            for (int i = 1; i <= 2 + loopNum ; i++)
            {
                int tempValue = BattleHelper.Random(1,2);
                int tempValue1 = 0;
                dirParams.PushBack(index,0);
                index++;
                if(treeId == 131001){
                    dirParams.PushBack(index,0);
                    index++;
                }
                dirParams.PushBack(index,tempValue);
                index++;

                if(treeId == 131001){
                    tempValue1 = BattleHelper.Random(1,2);
                    dirParams.PushBack(index,tempValue1);
                    index++;
                }
                dirParams.PushBack(index,tempValue == 1 ? 2: 1);
                index++;
                if(treeId == 131001){
                    dirParams.PushBack(index,tempValue1 == 1 ? 2: 1);
                    index++;
                }
            }
            SetSkillTreeReleaseParams("dirFifoParams",dirParams);
        }
        else if(ConfigUtils.GetParamString(extraParams,"朝向") == "角度"){
            SetSkillTreeReleaseParams("forwardAngles",CloneUtils.Copytab(ConfigUtils.GetParamIntArray(extraParams,"角度")));
        }

        // Builds a list of markNum copies of markValue. A markNum of 0 or less gives an empty
        // list.
        if(markParam != null){
            List<int> decorators = new List<int>();
            for(int i = 1;i <= markParam.markNum;i++){
                decorators.Add(markParam.markValue);
            }
            SetSkillTreeReleaseParams("markParams",decorators);
        }

        //开始播放技能
        BTreeInput input = new BTreeInput ();
        input.relEntityId=bindEntity.entityData.id;
        input.skill=this;
        input.playSpeed=playSpeed;
        input.transInfo=transInfo;
        input.targetGrid=centerGrid;
        input.centerGrid = centerGrid;
        input.firstEntityId = firstEntityId;
        input.groupIndex = bindEntity.entityData.groupIndex;
        input.isMonster = bindEntity.IsMonster();
        input.param = param;

        // The logic frame is stamped on the input's param so the tree can tell which release it
        // belongs to.
        input.param.relFrame = BattleDefine.logicFrame;
        // The entity's energy-attack flag is used up by the next normal attack and reset here.
        // Other skills take the flag from the passed param.
        if(isNormalAtk && bindEntity.entityData.isEnergyAtk){
            input.isEnergyAtk = true;
            bindEntity.entityData.isEnergyAtk = false;
        }
        else{
            input.isEnergyAtk = param.isEnergyAtk;
        }
        bindEntity.mainTargetId = firstEntityId;//重新记录主目标
        // The tree is created only when it is missing or a reload is flagged. Before a new one is
        // made, the old one is taken out of the proxy and deleted.
        if(skillTree == null || needReloadSkillTree){
            if(skillTree != null){
                battleEntityProxy.RemoveSkillTree(skillTree);
                skillTree.DeleteMe();
                skillTree = null;
            }
            needReloadSkillTree = false;
            SkillTreeInfo skillTreeInfo = battleConfigProxy.Get_SkillTree(treeId);
            AssertExUtils.IsNotNull(skillTreeInfo,"技能行为树配置不存在[技能ID.{0}][行为树ID.{1}]",skillId,treeId);
            skillTree = BTree.Create<BTree>(skillTreeInfo);
            if(treeId == 810000){
                isMeleeMonsterNormalAttack = true;
            }else{
                isMeleeMonsterNormalAttack = false;
            }
        }
        // Callbacks are reattached on every play, so the ready and complete steps route back to
        // this instance.
        skillTree.readyCallback = OnReadyComplete;
        skillTree.completeCallback = RelComplete;
        battleEntityProxy.CancelRemoveSkill(skillTree);
        // A null target list is cached as an empty list, so the tree always finds a list under
        // this key.
        skillTree.AddCacheData("targets", entitys ?? new List<int>());
        if(skillId == 33200){
            List<int> finalDmgAppend = CloneUtils.Copytab(DT.BattleData.data_chess_const[122].GetArrayArrayInt()[0]);
            skillTree.AddCacheData("aryFinalDmgAppend", finalDmgAppend);
        }
        else if(skillId == 33100){
            //同上
            List<int> finalDmgAppend = CloneUtils.Copytab(DT.BattleData.data_chess_const[119].GetArrayArrayInt()[0]);
            skillTree.AddCacheData("aryFinalDmgAppend", finalDmgAppend);
        }

        // Start does not register the tree with the entity proxy; OnReadyComplete does that when
        // the tree reports ready.
        skillTree.Start(input);
        return true;
    }

    //计算技能播放的速度
    private void CalPlaySpeed(){
        //计算技能播放的速度
        if(!isCalPlaySkill){
            // Skills with isCalPlaySkill false keep their current playSpeed, which is 1000 from
            // the constructor.
            return;
        }
        //当前攻速
        int atkSpeed = (int)bindEntity.GetTotalAttr(BattleDefine.Attr.atk_speed, baseConfig.defense_id, skillId);//总攻速
        int baseAtkSpeed = (int)bindEntity.GetBaseAttr(BattleDefine.Attr.atk_speed, baseConfig.defense_id);//基础攻速
        // Playback rate follows the total attack speed, where 1000 is normal speed.
        playSpeed = atkSpeed;
        
        //攻速倍率修正
        int animSpeed = GetSkillParamsInt("animSpeed");
        // An extra animSpeed offset is added, and the result is then capped at 5000, which is five
        // times normal. The cap only applies when an offset is configured.
        if(animSpeed != 0){
            playSpeed += animSpeed;
            playSpeed = Math.Min(playSpeed,5000);//动画速率不要超过5倍
        }
    }

    //技能帧逻辑
    public void UpdateLogic(int delta){
        // Both timers tick down by the same delta each logic frame.
        UpdateCoolingTime (delta);
        UpdateWaitTime(delta);
    }

    //准备播放技能表现
    private void OnReadyComplete(){
        // Registers and starts the tree, then runs a first update of 66 scaled by play speed. At a
        // speed of 1500, that is 66*1500/1000 = 99. A speed of 0 uses 66 unscaled.
        battleEntityProxy.AddSkillTree(skillTree);
        skillTree.SetStart(true);
        int timeTick = 66;
        int speed = skillTree.input.playSpeed;
        if (speed != 0)
        {
            timeTick = IntMath.Divide(timeTick * speed,1000);
        }
        skillTree.Update(timeTick);
    }

    //技能释放中断
    public void RelBreak(){

        if(bindEntity == null){
            return;
        }


        // Same ending as RelComplete, except the caster is always returned to stand and no lasting
        // time is recorded.
        SkillComplete(true);

        var resetCD = GetSkillParamsBool("isResetCD",false);
        battleEventCtrl.OnRelSkillComplete(bindEntity.entityData.id,skillId,resetCD);
        if(resetCD)
            SetSkillParamsInt("isResetCD",false);

        // A maxReleaseNum of 0 means there is no release limit.
        if(maxReleaseNum != 0){
            releaseNum++;
            if(releaseNum >= maxReleaseNum){
                bindEntity.RemoveSkill(skillId);
            }
        }
    }

    //技能释放完成
    private void RelComplete(){

        // The entity may already be gone when the tree calls back, and then nothing is recorded.
        if(bindEntity == null){
            return;
        }

        // Lasting time is the battle time since releaseStartTime, which Release sets after
        // PlaySkill.
        SetLastingTime(battleProxy.GetTime() - releaseStartTime);
        SkillComplete();

        var resetCD = GetSkillParamsBool("isResetCD",false);
        battleEventCtrl.OnRelSkillComplete(bindEntity.entityData.id,skillId,resetCD);
        if(resetCD)
            SetSkillParamsInt("isResetCD",false);

        // Counts the release. On reaching the configured limit, the skill removes itself from the
        // entity.
        if(maxReleaseNum != 0){
            releaseNum++;
            if(releaseNum >= maxReleaseNum){
                bindEntity.RemoveSkill(skillId);
            }
        }
    }

    //技能结束
    private void SkillComplete(bool isBreak = false){

        // The casting states are cleared only when they still name this skill, so a skill that
        // took over the caster is not interrupted. As written, stand plays when the caster is in
        // neither loop animation and has no changeAnimRun, or whenever isBreak is set.
        if(!isIndependent){
            if(bindEntity.GetStateInt(BattleDefine.EntityState.rel_skill) == skillId){
                bindEntity.ClearState(BattleDefine.EntityState.rel_skill);
                bindEntity.ClearState(BattleDefine.EntityState.move_rel_skill);
            }
            //循环动作中不切回待机，中断时总是切回
            if(bindEntity.playAnimName != "action1_loop" && bindEntity.playAnimName != "action2_loop" && bindEntity.entityData.changeAnimRun == null || isBreak)
                bindEntity.PlayAnim("stand");
        }

        RemovePassives();
        //技能树释放参数
        ClearSkillTreeReleaseParams();
        //技能选中条件恢复
        targetFilter = new List<SkillTargetFilterInfo>();
        // Target filters are rebuilt from clones of the config entries, which undoes any changes
        // made to them during the release.
        foreach(var target in config.target_filter){
            targetFilter.Add((SkillTargetFilterInfo)target.Clone());
        }
        //循环节点的记录恢复
        loopDecoratorExcuteNum = 0;
        loopDecoratorMaxNum = 0;
        // Loop-decorator counters and the interlace fly-effect index are per-release values and
        // are cleared here.
        if(GetSkillParamsInt("interlaceFlyEffectIndex") != 0){
            SetSkillParamsObject("interlaceFlyEffectIndex",null);
        }
        //存在检查在停止 生命周期没走完
        if(skillTree != null){
            // The tree is reset and kept rather than deleted, so the next PlaySkill can reuse it.
            battleEntityProxy.RemoveSkillTree(skillTree);
            skillTree.SetStart(false);
            skillTree.Reset();
        }
        ComputeProbSkillParams();
        SetIgnoreWeaponSkill(false);

    }

    //计算技能冷却时间
    public override void ComputeCoolingTime(){
        // The cooldown is set from config, or replaced once by nextCoolingTime, and CalWaitTime
        // resets the wait to full. Some skills then get a chance to skip this cooldown. A success
        // zeroes coolingTime and caps waitTime at 100.
        coolingTime = GetCoolingTime();
        // A nextCoolingTime of 0 means there is no override, so a forced cooldown of 0 cannot be
        // set this way.
        if(nextCoolingTime != 0){
            //强行设置技能的冷却时间
            coolingTime = nextCoolingTime;
            nextCoolingTime = 0;
        }
        CalWaitTime(true);
        #region 概率不进入CD
        // While ignoreProbNoCd is still set from the previous success, this whole section is
        // skipped and the flag is cleared at the end. A chance-based skip therefore cannot happen
        // on two cooldowns in a row. The counted 4060 path below does not set the flag.
        if(bindEntity != null && ignoreProbNoCd == false){
            int groupIndex = bindEntity.entityData.groupIndex;
            //战意技
            if(baseConfig.is_continue_skill == 1){
                // Spec attribute 4060 acts as a stock: each positive value gives one guaranteed
                // skip and is reduced by 1.
                if(battleHeroEchoAttributeCtrl.GetSpecAttr(4060,groupIndex) > 0){
                    if(coolingTime > 0){
                        coolingTime = 0;
                    }
                    if(waitTime > 100){
                        waitTime = 100;
                    }
                    battleHeroEchoAttributeCtrl.ChangeSpecAttr(4060,groupIndex,-1);
                    return;
                }
                // The 4061 chance is only rolled when no guide is running.
                bool guideBattle = !playerBattleGuideCtrl.IsInGuiding();
                int groupIndexProb = battleHeroEchoAttributeCtrl.GetSpecAttr(4061,groupIndex);
                if(guideBattle && BattleHelper.ProbPctValue(groupIndexProb)){
                    if(coolingTime > 0){
                        coolingTime = 0;
                    }
                    if(waitTime > 100){
                        waitTime = 100;
                    }
                    ignoreProbNoCd = true;
                    return;
                }
            }
            //英雄
            if(bindEntity.IsHero()){
                // Heroes with angelResetProb roll it for big skills and the two listed skill ids.
                // A success also queues a display buff that Release creates.
                int? groupIndexProb = ((BattleHeroEntity)bindEntity).GetEntityData().angelResetProb;
                if(groupIndexProb.HasValue){
                    //主动技能CD强制清空
                    if(baseConfig.is_continue_skill == 1 || this.skillId == 13000 || this.skillId == 40700){
                        if(BattleHelper.ProbPctValue(groupIndexProb.Value)){
                            //增加一个buff用于UI的展示
                            needAddBuffId = 4030166;
                            if(coolingTime > 0){
                                coolingTime = 0;
                            }
                            if(waitTime > 100){
                                waitTime = 100;
                            }
                            ignoreProbNoCd = true;
                            return;
                        }
                    }
                }
            }

        }
        #endregion
        ignoreProbNoCd = false;
    }

    //计算技能总CD时间
    public void CalWaitTime(bool isReset = false){
        //计算间隔时间
        intervalTime = GetIntervalTime();
        // The one-shot interval override is used once, then cleared.
        if(nextIntervalTime != 0){
            intervalTime = nextIntervalTime;
            nextIntervalTime = 0;
        }
        //无间隔时间
        if(intervalTime <= 0){
            // With no interval, the wait timer is left untouched.
            return;
        }
        //计算新的技能等待时间
        int waitTimeRatio = 1000;
        // Without a reset, the remaining fraction of the wait is kept. For example, waitTime 500
        // of needWaitTime 2000 gives a ratio of 250. A needWaitTime of 0 or less returns without
        // changing anything.
        if(!isReset){
            //wait时间修饰
            if(needWaitTime > 0){
                waitTimeRatio = IntMath.Divide(Math.Max(waitTime,0) * 1000,needWaitTime);
            }
            else{
                //如果为处于攻速间隔时间中，则不修正waitTime
                return;
            }
        }
        //当前攻速
        int atkSpeed = (int)bindEntity.GetTotalAttr(BattleDefine.Attr.atk_speed, baseConfig.defense_id, skillId);//总攻速
        int baseAtkSpeed = (int)bindEntity.GetBaseAttr(BattleDefine.Attr.atk_speed, baseConfig.defense_id);//基础攻速
        // Zero attack speed is asserted as a config error and then still used in the calculation
        // below.
        if(baseAtkSpeed == 0){
            AssertExUtils.IsTrue(false,"单位出现基础攻速为0[{0}]",bindEntity.entityData.baseId);
        }
        if(atkSpeed == 0){
            AssertExUtils.IsTrue(false,"单位出现总攻速为0[{0}]",bindEntity.entityData.baseId);
        }
        int finalIntervalTime = intervalTime;
        // Above 1000, the interval divides: 2000 at an attack speed of 1250 becomes 1600. At or
        // below 1000, it stretches linearly: 2000 at 800 becomes 2000 + 400 = 2400.
        if(atkSpeed > 1000){
            finalIntervalTime = IntMath.Divide(intervalTime * 1000,atkSpeed);
        }
        else{
            finalIntervalTime = intervalTime + IntMath.Divide(intervalTime * (1000 - atkSpeed),1000);
        }
        needWaitTime = finalIntervalTime;

        // The kept fraction is applied to the new length, so ratio 250 of 1600 gives 400. The
        // check runs before the 100 minimum is applied.
        waitTime = IntMath.Divide(needWaitTime * waitTimeRatio,1000);
        CheckComputeWaitTime(waitTimeRatio);
        //最小等待时间
        waitTime = Math.Max(waitTime,100);//技能等待时间

    }

    /// <summary>
    /// Recomputes the wait from the current attack speed and compares it with the stored values.
    /// Any mismatch is logged and sets the static BattleDefine.isSuspectCheat flag, after which
    /// later checks return at once.
    /// </summary>
    private void CheckComputeWaitTime(int waitTimeRatio){
        if(BattleDefine.isSuspectCheat){
            return;
        }
        int atkSpeed = (int)bindEntity.GetTotalAttr(BattleDefine.Attr.atk_speed, baseConfig.defense_id, skillId);//总攻速
        int finalIntervalTime = intervalTime;
        if(atkSpeed > 1000){
            finalIntervalTime = IntMath.Divide(intervalTime * 1000,atkSpeed);
        }
        else{
            finalIntervalTime = intervalTime + IntMath.Divide(intervalTime * (1000 - atkSpeed),1000);
        }
        int tempWaitTime = IntMath.Divide(finalIntervalTime * waitTimeRatio,1000);//技能等待时间
        // Both the full period and the scaled wait must match. waitTime is compared before
        // CalWaitTime raises it to its minimum of 100.
        if(finalIntervalTime != needWaitTime || tempWaitTime != waitTime){
            PrintUtils.LogErrorFormat("该玩家疑似修改计算技能冷却时间 skillId:{0} finalIntervalTime:{1} needWaitTime:{2} tempWaitTime:{3} waitTime:{4}",skillId,finalIntervalTime,needWaitTime,tempWaitTime,waitTime);
            BattleDefine.isSuspectCheat = true;
        }
    }

    /// <summary>
    /// Fills display-only values and does not touch the live timers. It does not apply
    /// nextIntervalTime.
    /// </summary>
    public void ComputeShowWaitTime(){
        //计算间隔时间
        int showIntervalTime = GetIntervalTime();
        //无间隔时间
        if(showIntervalTime <= 0){
            return;
        }
        //当前攻速
        int atkSpeed = (int)bindEntity.GetTotalAttr(BattleDefine.Attr.atk_speed, baseConfig.defense_id, skillId);//总攻速
        int baseAtkSpeed = (int)bindEntity.GetBaseAttr(BattleDefine.Attr.atk_speed, baseConfig.defense_id);//基础攻速
        int finalIntervalTime = showIntervalTime;
        if(atkSpeed > 1000){
            finalIntervalTime = IntMath.Divide(showIntervalTime * 1000,atkSpeed);
        }
        else{
            finalIntervalTime = showIntervalTime + IntMath.Divide(showIntervalTime * (1000 - atkSpeed),1000);
        }
        int showNeedWaitTimeParm = finalIntervalTime;
        // The base display value uses the config interval and base attack speed only. An interval
        // of 2000 at a base speed of 1000 gives 2000.
        int showBaseNeedWaitTimeParm = IntMath.Divide(config.interval_time * 1000,baseAtkSpeed);;
        showNeedWaitTime = showNeedWaitTimeParm;
        showBaseNeedWaitTime = showBaseNeedWaitTimeParm;
    }

    //技能等待
    private void UpdateWaitTime(int delta){
        // Counts the wait down by delta and clamps it at 0, in the same way as the cooldown.
        if(waitTime <= 0){
            return;
        }
        waitTime -= delta;
        if(waitTime < 0){
            waitTime = 0;
        }
    }

    public void SetCurrentCoolingTime(int time){
        coolingTime = time;
    }
    /// <summary>
    /// Adds to, or subtracts from, the number of extra back-to-back releases that Release grants.
    /// </summary>
    public void ChangeRepeatNum(int num){
        maxRepeatNum += num;
    }
    /// <summary>
    /// Stores a one-shot cooldown and interval scaled by ratio. They are used by the next
    /// ComputeCoolingTime and CalWaitTime, and then cleared.
    /// </summary>
    public void SetNextCoolingTime(int ratio){
        nextCoolingTime = BattleHelper.CalPctValue(GetCoolingTime(),ratio);
        nextIntervalTime = BattleHelper.CalPctValue(GetIntervalTime(),ratio);
    }
    /// <summary>
    /// While a timer is running, both timers are cleared. When the skill is already ready, one
    /// extra charge is granted instead, if none is pending.
    /// </summary>
    public void ResetCoolingTime(){
        if(coolingTime > 0 || waitTime > 0){
            coolingTime = 0;
            waitTime = 0;
        }
        else{
            if(onceRepeatNum == 0){
                onceRepeatNum = 1;
            }
        }
    }
    /// <summary>
    /// When the skill is cooling, clearing the timers counts as one of the num grants, so only num
    /// - 1 charges are added. Otherwise all num charges are added.
    /// </summary>
    public void ChangeOnceRepeatNum(int num){
        if(coolingTime > 0 || waitTime > 0){
            coolingTime = 0;
            waitTime = 0;
            onceRepeatNum = onceRepeatNum + num - 1;
        }
        else{
            onceRepeatNum += num;
        }
    }

    /// <summary>
    /// Loop-decorator state read and written by the skill tree. SkillComplete resets both counters
    /// to 0.
    /// </summary>
    public void SetLoopDecoratorExcuteNum(int num){
        loopDecoratorExcuteNum = num;
    }
    public int GetLoopDecoratorExcuteNum(){
        return this.loopDecoratorExcuteNum;
    }

    public void SetLoopDecoratorMaxNum(int num){
        this.loopDecoratorMaxNum = num;
    }
    public int GetLoopDecoratorMaxNum(){
        return this.loopDecoratorMaxNum;
    }
    public void SetLoopDecorator(LoopDecorator loopDecorator){
        this.loopDecorator = loopDecorator;
    }
    public LoopDecorator GetLoopDecorator(){
        return this.loopDecorator;
    }

    private void ClearSkillTreeReleaseParams(){
        skillTreeReleaseParams.Clear();
    }
    /// <summary>
    /// A null value removes the key instead of storing null.
    /// </summary>
    public void SetSkillTreeReleaseParams(string key,object param){
        if(param == null){
            skillTreeReleaseParams.Remove(key);
            return;
        }
        skillTreeReleaseParams[key] = param;
    }
    /// <summary>
    /// Appends to a list under key, creating the list on first use. An existing value under key
    /// must be a List&lt;SkillRelTransInfo&gt;, or the cast throws.
    /// </summary>
    public void AddSkillTreeReleaseParamsTransInfo(string key,SkillRelTransInfo param){
        object skillUseInfo;
        bool hasKey = skillTreeReleaseParams.TryGetValue(key, out skillUseInfo);
        List<SkillRelTransInfo> distancePosList;
        if(hasKey){
            distancePosList = (List<SkillRelTransInfo>)skillUseInfo;
        }
        else{
            distancePosList = new List<SkillRelTransInfo>();
            skillTreeReleaseParams[key] = distancePosList;
        }
        distancePosList.Add(param);
    }
    public object GetSkillTreeReleaseParams(string key){
        object param;
        if(!skillTreeReleaseParams.TryGetValue(key, out param)){
            return null;
        }
        return param;
    }
    /// <summary>
    /// A missing key returns 0. A stored value that is not a boxed int throws when it is unboxed.
    /// </summary>
    public int GetSkillTreeReleaseParamsInt(string key){
        object param;
        if(!skillTreeReleaseParams.TryGetValue(key, out param)){
            return 0;
        }
        return (int)param;
    }
        public string GetSkillTreeReleaseParamsString(string key){
        object param;
        if(!skillTreeReleaseParams.TryGetValue(key, out param)){
            return null;
        }
        return (string)param;
    }
    
    public BattleBaseEntity GetBindEntity(){
    return bindEntity;
    }

    public void SetIgnoreWeaponSkill(bool flag){
        isIgnoreWeaponSkill = flag;
    }
    /// <summary>
    /// Shared default param that the short Release overload passes.
    /// </summary>
    private static SkillRelTransParam dummySkillRelTransParam = default(SkillRelTransParam);
    private static VInt3 setRelDirV31 = new VInt3(0,0,0);
        }

    }
