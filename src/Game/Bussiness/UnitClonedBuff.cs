/*
 * Spawns copies of a unit around the bound entity when the buff executes, in one of three ways.
 * With "蘑菇ID" set, HandleMushRoom creates grid-summon units on the side of the hero given by
 * "heroId". When the bound entity's data is marked as a hero summon, creation is queued as frame
 * actions. Otherwise each copy is built here as a BattleNpcEntity with attributes, skills, AI and
 * buffs, then placed by CreateEntityJump or CreateEntityNotJump. Target grids come from a
 * neighbourhood of the bound entity's grid, chosen by battle mode and filtered against barriers
 * and hero platforms.
 */
namespace Game.Bussiness
{
    using System.Collections.Generic;

    //单位分裂Buff
    public class UnitClonedBuff : BuffBase
    {
        /// <summary>
        /// Set once in OnAwake from "蘑菇ID". A non-zero id routes every execution to HandleMushRoom
        /// and becomes the base id of the units it creates.
        /// </summary>
        private bool isMushroom;
        private int baseId;

        public override void OnAwake()
        {
            int mushRoomId = GetInt("蘑菇ID", 0);
            if (mushRoomId != 0)
            {
                this.isMushroom = true;
                this.baseId = mushRoomId;
            }
        }

        protected override bool OnExecute()
        {
            // A failed validity condition returns true with nothing spawned.
            if (!BuffValid.Instance.IsValid(this,config.valid_cond,new BuffValidParam { entityId = bindEntity.entityData.id, targetId = bindEntity.entityData.id}))
            {
                return true;
            }
            if (isMushroom)
            {
                return HandleMushRoom();
            }
            var bindPos = bindEntity.GetRenderPos();

            #region 单位刷新特效

            // The spawn effect plays only when "特效ID" is present; "特效倍数" scales it uniformly and
            // defaults to 1.
            if (ExistsParam("特效ID"))
            {
                SceneEffect summonEffect = new SceneEffect(bindEntity.entityData.groupIndex);
                var effectScale = GetInt("特效倍数", 1);
                summonEffect.SetScale(effectScale, effectScale, effectScale);
                summonEffect.Play(bindPos, GetInt("特效ID", 0), 0);
                EffectManager.Instance.AddHostingEffect(summonEffect);
            }


            #endregion

            #region 根据怪物添加怪

            int num = GetInt("数量", 0);
            int cloneMonsterId = GetInt("怪物ID", 0);

            var isMonsterNotAi = false;
            // AI is switched off only when "禁用AI" exists and equals "是". The flag is passed on to
            // the placement helpers.
            if (ExistsParam("禁用AI") && GetString("禁用AI") == "是")
            {
                isMonsterNotAi = true;
            }

            var isSingleWeek = battleProxy.IsSingleWeekChallenge();
            var isGold = battleProxy.IsSingleGoldDungeon();


            // In the gold dungeon the bound entity is cast to BattleNpcEntity. Its own goldCount
            // and goldBaseId replace the configured count and id when both are non-zero.
            if (isGold)
            {
                BattleNpcEntity npcBindEntity = (BattleNpcEntity)bindEntity;
                //蘑菇召唤
                if (npcBindEntity.GetEntityData().goldBaseId != 0 && npcBindEntity.GetEntityData().goldCount != 0)
                {
                    num = npcBindEntity.GetEntityData().goldCount;
                    cloneMonsterId = npcBindEntity.GetEntityData().goldBaseId;
                }
            }

            // "血量百分比" is passed as the attribute multiplier on both creation paths, as multValue
            // or as cloneMultValue.
            var hpPercent = GetInt("血量百分比", 0);

            // An id of 0 copies the bound entity itself. In that case data is the bound entity's
            // own unit config, which supplies rotate speed, skills and buffs for every copy.
            if (cloneMonsterId == 0)
            {
                cloneMonsterId = bindEntity.entityData.baseId;
            }
            var data = battleConfigProxy.Get_UnitData_data_unit_data(cloneMonsterId); //暂时分裂引用的是自己的数据
            int grid = bindEntity.curGrid;
            var gridPos = battleLevelProxy.GetGridPos(grid);
            int posX = gridPos.x;
            int posZ = gridPos.z;
            int groupIndex = bindEntity.entityData.groupIndex;

            List<int> sourceGrids = null;
            // The neighbourhood choice has a fixed priority: gold dungeon first, then single-week
            // challenge or "分裂散开", then the default. The two ids checked below override all three.
            var isDividing = GetString("分裂散开") == "是";

            if (isGold)
            {
                sourceGrids = BattleUtils.GetRangeGrids(grid, BattleDefine.Orientation5);
            }
            else if (isSingleWeek || isDividing)
            {
                //单人封神召唤的怪物是最近的3个格子
                sourceGrids = BattleUtils.GetRangeGrids(grid, BattleDefine.Orientation5With00);
            }
            else
            {
                sourceGrids = BattleUtils.GetRangeGrids(grid, BattleDefine.Orientation5_2);
            }

            //阿苏娜分裂
            bool isMutant = cloneMonsterId == 10100301 || cloneMonsterId == 10100302;
            if (isMutant)
            {
                sourceGrids = BattleUtils.GetRangeGrids(grid, BattleDefine.Orientation5_3);
            }

            // Grids holding a barrier or a hero platform for this group are left out. If every
            // candidate is excluded, the source's own grid is used instead.
            var toGrids = new List<int>();

            //判断是否是墙和英雄，是以后就不做召唤准备
            foreach (var sourceGrid in sourceGrids)
            {
                var curBarrierStrategyEntity = battleChessProxy.GetBarrierStrategyEntityByGrid(sourceGrid, groupIndex);
                var curHeroPlatformEntity = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(sourceGrid, groupIndex);
                if (curBarrierStrategyEntity == null && curHeroPlatformEntity == null)
                {
                    toGrids.Add(sourceGrid);
                }
            }
            if (toGrids.Count == 0)
            {
                toGrids.Add(grid);
            }


            // Both creation paths treat the bound entity as a BattleNpcEntity and copy round, gate
            // and other fields from its data.
            var entityData = ((BattleNpcEntity)bindEntity).GetEntityData();

            // Hero-summon copies are not built here. Each is queued as a CreateOppositeUnit frame
            // action carrying the parent's skill, hero and step data, and the method returns
            // before the ordinary path.
            if (entityData.isHeroSummon)//阿苏娜分裂出来的单位
            {
                for (int i = 1; i <= num; i++)
                {
                    var count = toGrids.Count;
                    // Round-robin over toGrids with a 1-based index. With 3 grids, i = 1, 2, 3, 4,
                    // 5 picks positions 1, 2, 3, 1, 2.
                    var curIndex = i % count == 0 ? count : i % count;
                    var grid1 = toGrids[curIndex - 1];
                    int finalDeltaX = 0;
                    int finalDeltaZ = 0;
                    var col = battleLevelProxy.GetGridCol(grid1);
                    // Each copy gets an offset of Random(0, 1600) minus 800 on each axis, centred
                    // on zero. In single mode, grids in columns 2 and 8 get no offset.
                    if (battleProxy.IsSingle())
                    {
                        if (col != 2 && col != 8)//决战天阙不加随机
                        {
                            finalDeltaX += BattleHelper.Random(0, 1600) - 800;
                            finalDeltaZ += BattleHelper.Random(0, 1600) - 800;
                        }
                    }
                    else
                    {
                        finalDeltaX += BattleHelper.Random(0, 1600) - 800;
                        finalDeltaZ += BattleHelper.Random(0, 1600) - 800;
                    }

                    var action = new CreateOppositeUnitFrameAction
                    {
                        round = entityData.round,
                        gateId = entityData.gateId,
                        grid = grid1,
                        baseId = cloneMonsterId,
                        groupIndex = groupIndex,
                        parentEntityId = entityData.parentEntityId,
                        heroBaseId = entityData.heroBaseId,
                        skillId = entityData.skillId,
                        skillLevel = entityData.skillLevel,
                        step = entityData.step,
                        finalDeltaX = finalDeltaX,
                        finalDeltaZ = finalDeltaZ,
                        cloneMultValue = hpPercent,
                    };
                    battleFrameActionCtrl.AddCreateOppositeUnit(action);
                }

                return true;
            }

            #region 普通分裂

            // Setting "不计入回合" to "是" stops AddOverNum from counting the copies for the round. This
            // is separate from notCalRoundUnit, which the gold dungeon sets on the data.
            var isCalRoundUnit = true;
            if (ExistsParam("不计入回合") && GetString("不计入回合") == "是")
            {
                isCalRoundUnit = false;
            }

            for (int i = 1; i <= num; i++)
            {
                MonsterEntityData cloneEntityData = new MonsterEntityData();
                // Each copy draws a fresh unique id for its group, and is registered under that id
                // with AddEntity below.
                cloneEntityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                cloneEntityData.baseId = cloneMonsterId;
                cloneEntityData.rotateSpeed = data.rotate_speed;
                cloneEntityData.group = entityData.group;
                cloneEntityData.round = entityData.round;

                #region 单人大魔王穿透复杂，这边特殊赋值一下

                // In the single-week challenge, gate and level come from battlePvpProxy's current
                // state instead of the source data. Further down, that gate's hp and phy factors
                // also replace the source's when the gate exists.
                if (battleProxy.IsSingleWeekChallenge())
                {
                    cloneEntityData.gateId = battlePvpProxy.curGateId;
                    cloneEntityData.lev = battlePvpProxy.monsterLev;
                }
                else
                {
                    cloneEntityData.gateId = entityData.gateId;
                    cloneEntityData.lev = entityData.lev;
                }
                #endregion

                cloneEntityData.entityType = entityData.entityType;
                cloneEntityData.isFly = entityData.isFly;
                cloneEntityData.attrCalLev = entityData.attrCalLev;
                cloneEntityData.groupIndex = (sbyte)groupIndex;
                cloneEntityData.config = data;
                cloneEntityData.isPveHeroSummon = entityData.isPveHeroSummon;
                if (isGold)//金陵副本中的虚拟越界，让武将干掉不会导致回合数加一
                {
                    cloneEntityData.notCalRoundUnit = true;
                }

                // SetUnitAttr writes into this dictionary. The entity constructed below receives
                // it through cloneEntityData.
                cloneEntityData.attr = EntityData.CreateEntityAttr();
                var hpFactor = entityData.hpFactor;
                var phyFactor = entityData.phyFactor;
                if (battleProxy.IsSingleWeekChallenge())
                {
                    var curGateElement = battleLevelProxy.GetGate(cloneEntityData.gateId);
                    if (curGateElement != null)
                    {
                        hpFactor = curGateElement.hpFactor;
                        phyFactor = curGateElement.phyFactor;
                    }
                }
                //限制属性计算 2024 7 12
                battleProxy.SetUnitAttr(new UnitAttrData
                {
                    hpFactor = hpFactor,
                    phyFactor = phyFactor,
                    baseId = cloneEntityData.baseId,
                    attrDict = cloneEntityData.attr,
                    lev = cloneEntityData.lev,
                    attrCalLev = cloneEntityData.attrCalLev,
                    groupIndex = groupIndex,
                    multValue = hpPercent,
                    gateId = cloneEntityData.gateId
                });
                var npcEntity = new BattleNpcEntity(cloneEntityData);
                npcEntity.Create();

                if (isCalRoundUnit)
                {
                    battleLevelProxy.AddOverNum(cloneEntityData.round, groupIndex, 1);
                }
                // Every copy starts at the source grid's centre at the bound entity's height; the
                // placement helpers below then move it.
                int newPosY = bindEntity.posY;
                npcEntity.InitPos(posX, newPosY, posZ);
                if (isGold)
                {
                    // In the gold dungeon, the copy's curGrid is set to the source grid straight
                    // away.
                    npcEntity.curGrid = bindEntity.curGrid;
                }
                battleEntityProxy.AddEntity(cloneEntityData.id, npcEntity);

                // Draws one rate from Random(100, 120) per copy. Each circular attack range of
                // that copy is copied with Copytab, and its radius is scaled by this percentage on
                // the copy only.
                var realRate = BattleHelper.Random(100, 120);
                if (data.skill_list != null)
                {
                    var smallPriority = new Dictionary<int, int>();
                    foreach (var item in data.skill_list)
                    {
                        int skillId = item[0];
                        var lev = item[1];
                        var skillConfig = battleConfigProxy.Get_SkillData_data_skill_base(skillId);
                        // Skills with rel_type 1 become passive skills. All others become active
                        // skills, with the range scaling above, and are ordered by SortSkills
                        // afterwards.
                        if (skillConfig.rel_type == 1)
                        {
                            var passiveSkill = new GeometryPassiveSkill(skillId, lev, npcEntity);
                            npcEntity.AddPassiveSkill(passiveSkill);
                        }
                        else
                        {
                            smallPriority[skillConfig.priority] = skillId;

                            var normalSkill = new GeometryEntitySkill(skillId, lev, npcEntity);
                            npcEntity.AddSkill(normalSkill);
                            var atkRange = normalSkill.GetAtkRange();
                            if (atkRange != null && atkRange.type == Game.BussinessData.RangeDefine.RangeType.circle)
                            {
                                var scaledAtkRange = CloneUtils.Copytab<Game.BussinessData.RangeInfo>(atkRange);
                                scaledAtkRange.radius = BattleHelper.CalPctValue(scaledAtkRange.radius, realRate);
                                normalSkill.SetTempAtkRange(scaledAtkRange);
                            }
                        }
                    }
                    npcEntity.SortSkills();
                    // The floor attack AI is created only when the unit config has a skill list
                    // and AI is not disabled.
                    if (!isMonsterNotAi)
                    {
                        AIBase.Create(AIDefine.NameToId.FloorUnitAttackAi, npcEntity);
                    }
                }

                // PvE hero-summon copies get buff 210001, in addition to every buff in the unit
                // config's buff_list.
                if (cloneEntityData.isPveHeroSummon)
                {
                    BuffBase.Create(210001, npcEntity, null, true);
                }

                foreach (var buffId in data.buff_list)
                {
                    BuffBase.Create(buffId, npcEntity, null, true);
                }

                // Uses the same 1-based round-robin as the hero-summon path, so copy i lands on
                // position ((i - 1) mod count) + 1 of toGrids.
                int newGridIndex = i % toGrids.Count == 0 ? toGrids.Count : i % toGrids.Count;



                var baseId = npcEntity.entityData.baseId;
                bool isNotJumpUnit = baseId == 920060 || baseId == 930020 ||
                   baseId == 92045 || baseId == 93032 || baseId == 92057 || baseId == 92058 || baseId == 92054;
                // Outside the gold dungeon, the listed ids and the two checked earlier skip the
                // jump animation. The two checked earlier first take their target grid's centre as
                // the base point, so each copy is placed around its own grid rather than the
                // source grid.
                if ((isNotJumpUnit || isMutant) && !isGold)
                {
                    if (isMutant)
                    {
                        TinyPos sourcePos = battleLevelProxy.GetGridPos(toGrids[newGridIndex - 1]);
                        posX = sourcePos.x;
                        posZ = sourcePos.z;
                    }
                    //不跳跃的召唤师
                    CreateEntityNotJump(npcEntity, toGrids[newGridIndex - 1], posX, posZ, isMonsterNotAi);
                }
                else
                {
                    // Everything else jumps, including the listed ids when in the gold dungeon.
                    CreateEntityJump(npcEntity, toGrids[newGridIndex - 1], posX, posZ, isGold, isSingleWeek, isMonsterNotAi);
                }

                // This runs after placement. For these ids it replaces the helper's position with
                // one at the bound entity's last position (offset for 92057) and makes the unit
                // immovable.
                if (npcEntity.entityData.baseId == 92045 || npcEntity.entityData.baseId == 93032 || baseId == 92058)
                {
                    //平地不能动的召唤师
                    npcEntity.InitPos(bindEntity.lastPos.x, newPosY, bindEntity.lastPos.z);
                    npcEntity.SetMovable(false);
                }
                else if (npcEntity.entityData.baseId == 92057)
                {
                    //山上不能动的召唤师
                    npcEntity.InitPos(bindEntity.lastPos.x - 250, newPosY, bindEntity.lastPos.z - 600);
                    npcEntity.SetMovable(false);
                }
            }
            #endregion

            #endregion
            return true;
        }

        /// <summary>
        /// Returns true on every path. A missing hero, or a boss whose summonMushroom is already
        /// set, spawns nothing.
        /// </summary>
        private bool HandleMushRoom()
        {
            int grid = bindEntity.curGrid;

            var heroEntity = battleEntityProxy.GetEntity(ConfigUtils.GetParamInt(param, "heroId", 0));
            if (heroEntity == null)
            {
                return true;
            }

            var bossEntity = (BattleNpcEntity)bindEntity;
            if (bossEntity.summonMushroom)
            {
                return true;
            }

            var bindPos = bindEntity.GetRenderPos();
            #region 单位刷新的特效

            if (GetInt("特效ID", 0) != 0)
            {
                SceneEffect summonEffect = new SceneEffect(bindEntity.entityData.groupIndex);
                summonEffect.Play(bindPos, GetInt("特效ID", 0), 0);
                EffectManager.Instance.AddHostingEffect(summonEffect);
            }
            #endregion

            //分裂英雄
            int groupIndex = heroEntity.entityData.groupIndex;

            int num = GetInt("数量", 0);

            // With probability "概率", the "数量" count is replaced by the id of a weighted pick from
            // "特殊概率". Its rows are (id, weight) pairs; for example, rows (2, 70) and (4, 30)
            // choose between 2 and 4 units by those weights.
            if (BattleHelper.ProbPctValue(GetInt("概率", 0)))
            {
                #region 特殊概率

                var weights = new List<WeightElement>();
                foreach (var weightInfo in GetInt2DList("特殊概率"))
                {
                    WeightElement weightElement = new WeightElement();
                    weightElement.id = weightInfo[0];
                    weightElement.weight = weightInfo[1];
                    weights.Add(weightElement);
                }

                num = BattleHelper.RandByWeight(weights).id;

                #endregion
            }

            var entityData = ((BattleHeroEntity)heroEntity).GetEntityData();
            for (int i = 1; i <= num; i++)
            {
                // Each unit belongs to the hero's group on the friend side and copies the hero's
                // attributes and special attributes. It is placed at the bound entity's position
                // plus an offset of Random(0, 1600) minus 800 on each axis.
                GridSummonEntityData entityData1 = new GridSummonEntityData();
                entityData1.centerGrid = grid;
                entityData1.entityType = BattleDefine.EntityType.summon_unit;
                entityData1.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                entityData1.group = BattleDefine.EntityGroup.friend;
                entityData1.groupIndex = groupIndex;

                entityData1.relId = heroEntity.entityData.id;
                entityData1.skillId = 34700;
                entityData1.skillLev = 1;
                entityData1.targetGrid = grid;
                entityData1.baseId = this.baseId;
                entityData1.heroBaseId = heroEntity.entityData.baseId;
                entityData1.heroGroupIndex = heroEntity.entityData.groupIndex;
                entityData1.step = heroEntity.entityData.step;
                entityData1.isMushroom = true;
                entityData1.attr = CloneUtils.Copytab(heroEntity.entityData.attr);
                entityData1.specialAttr = CloneUtils.Copytab(entityData.specialAttr);
                var pos = bindEntity.GetPos();
                int finalDeltaX = BattleHelper.Random(0, 1600) - 800;
                int finalDeltaZ = BattleHelper.Random(0, 1600) - 800;
                entityData1.posX = pos.x + finalDeltaX;
                entityData1.posZ = pos.z + finalDeltaZ;
                //跳动入场

                BattleGridSummonEntity entity = new BattleGridSummonEntity(entityData1);
                entity.Create();
                battleEntityProxy.AddEntity(entityData1.id, entity);

                battleEventCtrl.OnCreateUnit(entityData1.id, entityData1.baseId, entityData1.groupIndex, entityData1.entityType, entityData1.targetGrid);
            }

            return true;
        }

        /// <summary>
        /// Picks a landing point near a grid and assigns a route. It then animates the copy from
        /// its current position to that point over 500 time units, growing from scale 0 to 1. The
        /// unit stays immovable in the jump state until the move completes.
        /// </summary>
        private void CreateEntityJump(BattleNpcEntity npcEntity, int grid, int x, int z, bool isGoldDungeon, bool isSingleWeekChallenge, bool notUseAi)
        {
            int deltaX = 0;
            int deltaZ = 0;

            // For ids 940090 and 940091, and in the gold dungeon or single-week challenge, the
            // base point is the target grid's centre; otherwise it stays the caller's x and z.
            // Every case adds a fresh offset of Random(1, 1600) minus 800.
            if (npcEntity.entityData.baseId == 940090 || npcEntity.entityData.baseId == 940091)
            {
                var gridPos = battleLevelProxy.GetGridPos(grid);
                x = gridPos.x;
                z = gridPos.z;

                deltaX = BattleHelper.Random(1, 1600) - 800;
                deltaZ = BattleHelper.Random(1, 1600) - 800;
            }
            else
            {
                deltaX = BattleHelper.Random(1, 1600) - 800;
                deltaZ = BattleHelper.Random(1, 1600) - 800;
            }

            if (isGoldDungeon || isSingleWeekChallenge)
            {
                var gridPos = battleLevelProxy.GetGridPos(grid);
                x = gridPos.x;
                z = gridPos.z;

                deltaX = BattleHelper.Random(1, 1600) - 800;
                deltaZ = BattleHelper.Random(1, 1600) - 800;
            }



            int newPosX = x + deltaX;
            int newPosZ = z + deltaZ;

            // The landing point is clamped inside the scene border: 2000 in from left and right,
            // 1600 up from the bottom, and flush with the top. For example, with a left border of
            // 0, an x of 1500 becomes 2000.
            int rightMax = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right) - 2000;
            int leftMin = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left) + 2000;
            int topMax = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up);
            int bottomMin = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down) + 1600;


            if (newPosX < leftMin)
            {
                newPosX = leftMin;
            }
            else if (newPosX > rightMax)
            {
                newPosX = rightMax;
            }
            if (newPosZ < bottomMin)
            {
                newPosZ = bottomMin;
            }
            else if (newPosZ > topMax)
            {
                newPosZ = topMax;
            }

            // The grid and temp route come from the clamped point, so a clamped unit takes the
            // route at its actual landing spot.
            int newGrid = battleLevelProxy.PosToGrid(newPosX, newPosZ);
            int newTempRoute = BattleHelper.GridToTempRouteIndex(newGrid, battleProxy.IsCooperate());
            var jumpCreateParam = VInt3.Pop(newPosX, npcEntity.lastPos.y, newPosZ);
            var distance = (jumpCreateParam - npcEntity.lastPos).magnitude;

            npcEntity.SetState(BattleDefine.EntityState.jump, null);
            npcEntity.SetMovable(false);
            npcEntity.SetScale(0, 10000, null);
            int entityGroupIndex = npcEntity.entityData.groupIndex;
            int baseId = npcEntity.entityData.baseId;
            int newLine = battlePvpProxy.SetSpecLine(entityGroupIndex, newGrid, baseId, newTempRoute, false, out List<int> canLineToGrids);
            // Route state, movement AI and the first target node are set only when SetSpecLine
            // reports reachable grids. Otherwise the unit still jumps but gets no route here.
            if (canLineToGrids != null)
            {
                RouteElement info = battleLevelProxy.GetLine(newLine);
                npcEntity.SetState(BattleDefine.EntityState.move_lineing, info);
                npcEntity.GetEntityData().routeIndex = newLine;
                npcEntity.GetEntityData().tempRouteIndex = newTempRoute;
                AiCreateParam aiParam = new AiCreateParam();
                int newNodeIndex = 1;
                aiParam.routeIndex = newLine;
                aiParam.nodeIndex = newNodeIndex;
                if (!notUseAi)
                {
                    AIBase.Create(AIDefine.NameToId.MoveAutoAi, npcEntity, aiParam);
                }
                int nodeGrid = newGrid;
                int moveIndex = newNodeIndex;
                if (info.nodes.Count >= 2)
                {
                    nodeGrid = info.nodes[2].grid;
                    moveIndex++;
                }
                npcEntity.SetState(BattleDefine.EntityState.target_node_grid, new TargetNodeGridParam { targetGrid = nodeGrid, moveIndex = moveIndex });

                npcEntity.SetState(BattleDefine.EntityState.need_recover_move, newNodeIndex);
            }

            MoveBaseCreateParam param = new MoveBaseCreateParam();
            param.targetPos = jumpCreateParam;
            param.time = 500;
            // Speed is distance * 1000 / 500, so distance 4000 gives 8000 and every jump takes the
            // same fixed time regardless of length.
            param.speed = IntMath.Divide(distance * 1000, param.time);
            param.startScale = 0.0f;
            param.endScale = 1.0f;
            param.heightChangeScale = 0.0f;
            npcEntity.jumpAction = MoveBase.Create(MoveBaseType.line, npcEntity, param);
            // On landing, the move action is released and cleared, the jump state removed,
            // InitGrid called and movement re-enabled. Gold-dungeon copies also receive buff
            // 7100004 at this point.
            npcEntity.jumpAction.onComplete = (BattleBaseEntity entity) =>
            {
                var npcEntity = (BattleNpcEntity)entity;
                if (npcEntity.jumpAction != null)
                {
                    npcEntity.jumpAction.DeleteMe();
                    npcEntity.jumpAction = null;
                }

                npcEntity.ClearState(BattleDefine.EntityState.jump);
                npcEntity.InitGrid();
                npcEntity.SetMovable(true);
                if (isGoldDungeon)
                {
                    BuffBase.Create(7100004, npcEntity, null, true);
                }
            };
        }

        //创建一个不需要跳跃的实体
        private void CreateEntityNotJump(BattleNpcEntity npcEntity, int grid, int x, int z, bool notUseAi)
        {
            // Uses the same offset, border clamp and route setup as CreateEntityJump, but places
            // the unit at the clamped point at once. It is movable immediately, with no scale-in
            // or jump state.
            int deltaX = BattleHelper.Random(1, 1600) - 800;
            int deltaZ = BattleHelper.Random(1, 1600) - 800;

            int newPosX = x + deltaX;
            int newPosZ = z + deltaZ;

            int rightMax = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right) - 2000;
            int leftMin = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left) + 2000;
            int topMax = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up);
            int bottomMin = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down) + 1600;

            if (newPosX < leftMin)
            {
                newPosX = leftMin;
            }
            else if (newPosX > rightMax)
            {
                newPosX = rightMax;
            }
            if (newPosZ < bottomMin)
            {
                newPosZ = bottomMin;
            }
            else if (newPosZ > topMax)
            {
                newPosZ = topMax;
            }

            int newGrid = battleLevelProxy.PosToGrid(newPosX, newPosZ);

            int entityGroupIndex = npcEntity.entityData.groupIndex;
            int baseId = npcEntity.entityData.baseId;
            int newTempRoute = BattleHelper.GridToTempRouteIndex(newGrid, battleProxy.IsCooperate());
            int newLine = battlePvpProxy.SetSpecLine(entityGroupIndex, newGrid, baseId, newTempRoute, false, out List<int> canLineToGrids);
            // As in the jump path, route, AI and target node are set only when SetSpecLine returns
            // reachable grids.
            if (canLineToGrids != null)
            {
                RouteElement info = battleLevelProxy.GetLine(newLine);
                npcEntity.SetState(BattleDefine.EntityState.move_lineing, info);

                npcEntity.entityData.routeIndex = newLine;
                npcEntity.GetEntityData().tempRouteIndex = newTempRoute;
                AiCreateParam aiParam = new AiCreateParam();
                int newNodeIndex = 1;
                aiParam.routeIndex = newLine;
                aiParam.nodeIndex = newNodeIndex;
                if (!notUseAi)
                {
                    AIBase.Create(AIDefine.NameToId.MoveAutoAi, npcEntity, aiParam);
                }

                int nodeGrid = newGrid;
                int moveIndex = newNodeIndex;
                if (info.nodes.Count >= 2)
                {
                    nodeGrid = info.nodes[2].grid;
                    moveIndex++;
                }
                npcEntity.SetState(BattleDefine.EntityState.target_node_grid, new TargetNodeGridParam { targetGrid = nodeGrid, moveIndex = moveIndex });
                npcEntity.SetState(BattleDefine.EntityState.need_recover_move, newNodeIndex);
            }
            // The position is set after the route state, and InitGrid runs once the final position
            // is in place.
            npcEntity.InitPos(newPosX, npcEntity.lastPos.y, newPosZ);
            npcEntity.InitGrid();
            npcEntity.SetMovable(true);

        }

        protected override void OnDestroy()
        {

        }
    }
}
