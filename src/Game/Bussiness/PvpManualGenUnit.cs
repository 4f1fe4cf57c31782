/*
 * Creates one unit on demand from a frame action: either a guide unit with a freshly built gate,
 * or a unit for an existing gate looked up by id. CreateUnitInner does all the work. It fills the
 * entity data, derives HP and attack factors from the gate and battle mode, and computes
 * attributes. It then resolves the spawn and target grids and creates and places the entity.
 * Finally it links the entity to its summoning parent, starts its movement, and applies buffs and
 * passives from the parent, the summon config and mode rules. Many action fields use -1 for "not
 * given". OnAwake must run first so that arenaAtk holds the arena_atk constant.
 */
using Game.BussinessData;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class PvpManualGenUnit : GenUnitBase
    {
        /// <summary>
        /// First value of the arena_atk constant, multiplied into the physical factor of PvP
        /// monsters.
        /// </summary>
        private float arenaAtk;
        public PvpManualGenUnit(GateElement gate, RoundElement roundInfo) : base(gate, roundInfo)
        {

        }

        /// <summary>
        /// 重载Lua
        /// </summary>
        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        public override void OnAwake()
        {
            arenaAtk = DT.ArenaData.data_const["arena_atk"].GetArrayFloat()[0];
        }

        /// <summary>
        /// 创建玩法引导的特殊怪物
        /// </summary>
        /// <param name="data"></param>
        public BattleNpcEntity CreateGuideUnit(CreateOppositeUnitFrameAction data)
        {
            // Replaces this instance's gate field with a new gate whose id is 0 and whose
            // attrCalLev is the action's level, so later uses of the field see this gate.
            gate = new GateElement
            {
                gateId = 0,
                attrCalLev = data.level,
                lev = 1,
            };
            return CreateUnitInner(data, gate);
        }

        /// <summary>
        /// 手动发怪
        /// </summary>
        /// <param name="data"></param>
        public BattleNpcEntity CreateUnit(CreateOppositeUnitFrameAction data)
        {
            int gateId = data.gateId;
            // A zero gate id fails the assertion and then returns null, so callers must handle a
            // null entity.
            AssertExUtils.IsTrue(gateId != 0, "pvp手动出怪逻辑里，gateId不能为0，怪物BaseId[{0}] lineId[{1}], groupIndex[{2}], gridIndex[{3}]", data.baseId, data.lineId, data.groupIndex, data.gridIndex);
            if (gateId == 0)
            {
                return null;
            }
            var gate = battleLevelProxy.GetGate(gateId);
            return CreateUnitInner(data, gate);
        }

        private BattleNpcEntity CreateUnitInner(CreateOppositeUnitFrameAction data, GateElement gate)
        {
            int round = data.round;
            int baseId = data.baseId;
            int lineId = data.lineId;
            var grid = data.grid;
            int groupIndex = data.groupIndex;
            var gridIndex = data.gridIndex;
            var parentEntityId = data.parentEntityId;
            var step = data.step;
            var level = data.level;
            var heroBaseId = data.heroBaseId;
            var skillId = data.skillId;
            var skillLevel = data.skillLevel;
            var finalDeltaX = data.finalDeltaX;
            var finalDeltaZ = data.finalDeltaZ;
            var cloneMultValue = data.cloneMultValue;
            var isMount = data.isMount;
            var isSmallSummon = data.isSmallSummon;
            bool isWoodenPile = data.isWoodenPile;
            long addCrystalGolemHp = data.addCrystalGolemHp;
            long addCrystalGolemAtk = data.addCrystalGolemAtk;
            bool isDebugGenUnit = data.isDebugGenUnit;
            int buffId = data.buffId;
            int buffValue = data.buffValue;
            // 普通怪物默认先走第一个网格
            int lineNodeIndex = 1;

            // A heroBaseId of -1 marks a plain monster; any other value makes a hero summon. A
            // summon joins the friend group, gets its summon config for this group, base id and
            // step, and counts as a PvE summon in PvE or single mode.
            bool isHeroSummon = heroBaseId != -1;
            UnitInfo unitData = battleConfigProxy.Get_UnitData_data_unit_data(baseId);

            var isPveHeroSummon = isHeroSummon && (battleProxy.IsPve() || battleProxy.IsSingleMode());
            var entityType = isHeroSummon ? BattleDefine.EntityType.hero_summon : BattleDefine.EntityType.monster;
            UnitHeroSummonInfo unitHeroSummonInfo = null;
            if (isHeroSummon)
            {
                unitHeroSummonInfo = battleConfigProxy.GetUnitHeroSummonData(groupIndex, baseId, step);
            }

            MonsterEntityData info = new MonsterEntityData();
            info.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            info.baseId = baseId;
            info.rotateSpeed = unitData.rotate_speed;
            info.group = isHeroSummon ? BattleDefine.EntityGroup.friend : BattleDefine.EntityGroup.enemy;
            info.round = round;
            info.gateId = gate.gateId;
            info.entityType = entityType;
            info.isFly = unitData.walk_type == (int)BattleDefine.WalkType.fly;
            info.config = unitData;
            info.groupIndex = groupIndex;
            // A lineId of -1 falls back to route 1.
            info.routeIndex = lineId == -1 ? 1 : lineId;
            info.lineNodeIndex = lineNodeIndex;
            info.parentEntityId = parentEntityId;
            info.heroBaseId = heroBaseId;
            info.skillId = skillId;
            info.skillLevel = skillLevel;
            info.step = step;
            info.isHeroSummon = isHeroSummon;
            info.isPveHeroSummon = isPveHeroSummon;
            info.offsetDir = BattleDefine.GridOffsetDir.mid;
            info.genFrame = BattleDefine.logicFrame;
            info.cloneMultValue = cloneMultValue;
            info.isMount = isMount;
            info.isSmallSummon = isSmallSummon;
            info.isDebugGenUnit = isDebugGenUnit;
            info.isWoodenPile = isWoodenPile;
            if (battleProxy.IsCooperate())
            {
                info.isCooperateGroup = true;
            }
            // Level defaults to the proxy's monster level. An action level other than -1 or 0
            // overrides it, and lev always equals attrCalLev.
            info.attrCalLev = battlePvpProxy.monsterLev;
            if (level != -1 && level != 0)
            {
                info.attrCalLev = level;
            }
            info.lev = info.attrCalLev;

            float hpFactor = 1f;
            float phyFactor = 1f;

            // Hero summons keep factors of 1. Monsters take the gate's factors. PvP then scales
            // attack by the PvP fix and the arena constant. The single Christmas challenge instead
            // scales both factors by fix numbers in thousandths: the product is truncated to long
            // and divided by 1000. For example, 1.5 x 1200 gives 1800, which is then divided by
            // 1000.
            if (!isHeroSummon)
            {
                hpFactor = gate.hpFactor;
                phyFactor = gate.phyFactor;
                if (battleProxy.IsPvp())
                {
                    phyFactor = phyFactor * battleProxy.pvpMonsterPhyFix * arenaAtk;
                }
                else if (battleProxy.IsSingleChristmasChallenge())
                {
                    hpFactor = IntMath.Divide((long)(1f * hpFactor * battleChristmasChallengeCtrl.curMinionFixNum), 1000L);
                    phyFactor = IntMath.Divide((long)(1f * phyFactor * battleChristmasChallengeCtrl.curAttackFixNum), 1000L);
                }
            }
            info.hpFactor = hpFactor;
            info.phyFactor = phyFactor;

            info.attr = EntityData.CreateEntityAttr();
            // Attributes are computed into info.attr before the entity exists, including the clone
            // multiplier and the crystal golem HP and attack additions.
            battleProxy.SetUnitAttr(new UnitAttrData
            {
                hpFactor = hpFactor,
                phyFactor = phyFactor,
                baseId = info.baseId,
                attrDict = info.attr,
                lev = info.lev,
                attrCalLev = info.attrCalLev,
                groupIndex = info.groupIndex,
                isHeroSummon = isHeroSummon,
                step = info.step,
                parentEntityId = parentEntityId,
                multValue = cloneMultValue,
                gateId = info.gateId,
                addCrystalGolemHp = addCrystalGolemHp,
                addCrystalGolemAtk = addCrystalGolemAtk,
            });
            RouteElement routeLine = battleLevelProxy.GetLine(info.routeIndex);
            // Only monsters need a route. A summon may continue without one, but a monster without
            // a route fails the assertion and returns null.
            if (!isHeroSummon && routeLine == null)
            {
                AssertExUtils.IsNotNull(routeLine, "手动发怪时路线为空 baseId[{0}], gridIndex[{1}], routeIndex[{2}]", baseId, gridIndex, info.routeIndex);
                return null;
            }

            int nodeIndex = lineNodeIndex;
            int genGrid = 0, targetGrid = 0;
            if (routeLine != null)
            {
                // With a gridIndex, the unit spawns at that route grid and aims at the next one,
                // or at itself when no next grid exists, and nodeIndex comes from the grid index.
                // Without a gridIndex, node 1 is the spawn and node 2 the target.
                if (gridIndex != -1)
                {
                    genGrid = battleLevelProxy.GetLineGridByIndex(routeLine, gridIndex);
                    targetGrid = battleLevelProxy.GetLineGridByIndex(routeLine, gridIndex + 1);
                    if (targetGrid == 0)
                    {
                        targetGrid = genGrid;
                    }
                    nodeIndex = battleLevelProxy.GetLineNodeIndexByGridIndex(routeLine, gridIndex);
                }
                else
                {
                    genGrid = routeLine.nodes[nodeIndex].grid;
                    targetGrid = routeLine.nodes[nodeIndex + 1].grid;
                }
            }
            // An explicit grid overrides both the spawn and the target, so the unit faces its own
            // grid.
            if (grid != -1)
            {
                genGrid = grid;
                targetGrid = grid;
            }
            if (targetGrid == 0)
            {
                targetGrid = genGrid;
            }

            // A zero spawn grid only raises an assertion; the unit is still created.
            if (genGrid == 0)
            {
                AssertExUtils.IsTrue(false, "baseId[{0}] gridIndex[{1}] nodeIndex[{2}]", info.baseId, gridIndex, nodeIndex);
            }

            // The temporary route index is derived from the spawn grid, not from lineId.
            info.tempRouteIndex = BattleHelper.GridToTempRouteIndex(genGrid, battleProxy.IsCooperate());

            VInt3 pos = BattleUtils.GetGridPosByOffset(genGrid, targetGrid, 0, info.offsetDir, genGrid, battleProxy.battleType);
            var nextPos = BattleUtils.GetGridPosByOffset(genGrid, targetGrid, 0, info.offsetDir, targetGrid, battleProxy.battleType);

            var entity = new BattleNpcEntity(info);
            entity.Create();

            // The final deltas shift the position after the grid offset, while facing still uses
            // the unshifted target position.
            pos.x = pos.x + finalDeltaX;
            pos.z = pos.z + finalDeltaZ;
            entity.InitPos(pos.x, BattleDefine.offsetY, pos.z);
            entity.RotateToPos(nextPos);

            // A summon whose parent still exists is linked both ways and inherits the parent's
            // group index as heroGroupIndex and the parent's special attributes.
            if (isHeroSummon && parentEntityId != -1)
            {
                BattleBaseEntity parentEntity = battleEntityProxy.GetEntity(parentEntityId);
                if (parentEntity != null)
                {
                    entity.SetSummonParentEntity(parentEntity, skillId);
                    parentEntity.AddSummonChildEntity(entity);
                    int parentGroupIndex = parentEntity.entityData.groupIndex;
                    info.heroGroupIndex = parentGroupIndex;
                    info.specialAttr = parentEntity.entityData.specialAttr;
                }
            }
            //是怪物并且，不是石堆开始逻辑，石堆不动
            if (routeLine != null && !isWoodenPile)
            {
                // Movement heads for the target grid at node nodeIndex + 1, and need_recover_move
                // stores nodeIndex. Wooden piles and units without a route get no move state.
                entity.SetState(BattleDefine.EntityState.move_lineing, routeLine);
                entity.SetState(BattleDefine.EntityState.target_node_grid, new TargetNodeGridParam
                {
                    targetGrid = targetGrid,
                    moveIndex = nodeIndex + 1,
                });
                entity.SetState(BattleDefine.EntityState.need_recover_move, nodeIndex);
            }

            InitUnit(entity, genGrid);
            //先根据父物体添加buff
            if (isHeroSummon && parentEntityId != -1)
            {
                BattleBaseEntity parentEntity = battleEntityProxy.GetEntity(parentEntityId);
                if (parentEntity != null)
                {
                    // Parent passives that carry a passiveParam dictionary are created first,
                    // walking the list from its end; entries without one log an error. A second
                    // pass then adds the buffs and passives listed in the parent's summon-buff and
                    // summon-passive entries.
                    for (int i = parentEntity.entityData.specialAttr.Count - 1; i >= 0; i--)
                    {
                        ScSpecAttr attrConfig = parentEntity.entityData.specialAttr[i];
                        if (attrConfig.way == (int)BattleHeroSpecialAttributeCtrl.HandlesEnum.Passive)
                        {
                            object nextData;
                            if (attrConfig.dicArgs.TryGetValue("passiveParam", out nextData))
                            {
                                Passive.Create(attrConfig.value, entity, (Dictionary<string, object>)nextData);
                            }
                            else
                            {
                                PrintUtils.LogError("passiveParam is null");
                            }
                        }
                    }
                    for (int i = parentEntity.entityData.specialAttr.Count - 1; i >= 0; i--)
                    {
                        ScSpecAttr attrConfig = parentEntity.entityData.specialAttr[i];
                        if (attrConfig.way == (int)BattleHeroSpecialAttributeCtrl.HandlesEnum.addSummonHeroUnitBuff)
                        {
                            foreach (var buffIndex in attrConfig.target)
                            {
                                BuffBase.Create(buffIndex, entity);
                            }
                        }
                        else if(attrConfig.way == (int)BattleHeroSpecialAttributeCtrl.HandlesEnum.addSummonHeroUnitPassive)
                        {
                            foreach (var passiveIndex in attrConfig.target)
                            {
                                Passive.Create(passiveIndex, entity);
                            }
                        }
                    }
                }
            }
            if (unitHeroSummonInfo != null)
            {
                // The summon config's initial buffs are always applied; its initial passives only
                // when that array is non-null and non-empty.
                foreach (var buffIndex in unitHeroSummonInfo.init_buff)
                {
                    BuffBase.Create(buffIndex, entity);
                }
                if (unitHeroSummonInfo.init_passives != null && unitHeroSummonInfo.init_passives.Length > 0)
                {
                    foreach (var passiveIndex in unitHeroSummonInfo.init_passives)
                    {
                        Passive.Create(passiveIndex, entity);
                    }
                }
            }

            // For summons with a geometry range in this battle type, each small monster on the
            // given grid for this group gets buff 210002. Its targetGrid is the monster's last
            // grid, or the given grid when the last grid is 0.
            if (unitHeroSummonInfo != null && BattleUtils.GetSummonGeometryRange(battleProxy.battleType, battleProxy.battleSubType, unitHeroSummonInfo) != null)
            {
                var aryMonsters = battleMonsterGridCtrl.GetGridEntitys(groupIndex, grid);
                foreach (var dieMonster in aryMonsters)
                {
                    if (FindEntityUtils.IsSmallMonster(dieMonster))
                    {
                        var curGridIndex = dieMonster.lastGrid;
                        if (curGridIndex == 0)
                        {
                            curGridIndex = grid;
                        }

                        if (curGridIndex != 0)
                        {
                            Dictionary<string, object> buffArg = new Dictionary<string, object>()
                            {
                                { "targetGrid", curGridIndex },
                            };
                            BuffBase.Create(210002, dieMonster, buffArg);
                        }
                    }
                }
            }

            // In the single Christmas challenge, a first-category unit with a buff id gets that
            // buff, with buffValue passed as its value argument.
            if (battleProxy.IsSingleChristmasChallenge() && unitData.unit_category_type == (int)BattleDefine.UnitCategoryType.first && buffId != 0)
            {
                //buff的Value生成参数
                Dictionary<string, object> arg = new Dictionary<string, object>()
                {
                    { "value", buffValue },
                };

                BuffBase.Create(buffId, entity, arg);
            }
            // The round's unit count for this category, group and entity type rises by one for
            // each unit created here, summons included.
            battleLevelProxy.AddRoundUnitNum(entity.GetEntityData().round, (BattleDefine.UnitCategoryType)unitData.unit_category_type, 1, groupIndex, entityType, isHeroSummon);
            return entity;
        }

    }
}
