/*
 * Drives a hero's summoned unit that fights what it meets and otherwise walks toward the nearest
 * selectable enemy. Each tick it releases any skill the selector finds, and some skills lock it
 * onto their target. When no skill fires and its tracked target is gone, unselectable or outside
 * the main skill's range, RecoverMove scans the search grids from OnAwake. It picks the nearest
 * selectable entity and routes the unit to that entity's grid. targetEntityId links the two:
 * RecoverMove sets it, and UpdateLogic checks it on later ticks.
 */
using System.Collections.Generic;
using Game.BussinessData;


namespace Game.Bussiness
{
    /// 伙伴召唤单位AI
    public class HeroSummonUnitAi : AIBase
    {
        private SkillRelTransInfo summonTransInfo = new SkillRelTransInfo();
        /// <summary>
        /// Entity chosen by RecoverMove. A 0 or a missing id makes the next idle tick search again.
        /// </summary>
        private int targetEntityId;
        /// <summary>
        /// The locked target, with its grid and this unit's grid at lock time. The lock is cleared
        /// when either grid changes or the target becomes unselectable.
        /// </summary>
        private int lastAtkEntityId;
        private int lastAtkEntityGrid;
        private int lastRelGrid;
        /// <summary>
        /// Scratch vectors. RecoverMove reuses vint28 for this unit's xz position and vint29 for a
        /// candidate's, and stores their difference in vint31.
        /// </summary>
        private VInt2 vint28 = new VInt2(0, 0);
        private VInt2 vint29 = new VInt2(0, 0);
        private VInt2 vint30 = new VInt2(0, 0);
        private VInt2 vint31 = new VInt2(0, 0);
        private VInt2 vint32 = new VInt2(0, 0);
        
        private BattleBaseEntity lastAtkEntity;
        private GeometryEntitySkill mainSkill;
        private List<int> searchGrids;

        public override void OnAwake()
        {
            int skillId = ((BattleNpcEntity)bindEntity).heroSummonUnitConfig.main_skill_id;
            mainSkill = bindEntity.GetSkillById(skillId);
            BattleNpcEntity npcEntity = (BattleNpcEntity)bindEntity;
            // Grid indices to scan for targets, based on the battle type, subtype and the summon's
            // config.
            RangeInfo geometryArea = BattleUtils.GetSearchGeometryRange(battleProxy.battleType, battleProxy.battleSubType, npcEntity.heroSummonUnitConfig);
            searchGrids = geometryArea.range.GetArrayInt();
        }

        public override void UpdateLogic(int delta)
        {
            if (bindEntity.IsState(BattleDefine.EntityState.rel_skill)) return;
            if (bindEntity.IsState(BattleDefine.EntityState.transmiting)) return;

            if (lastAtkEntityId != 0)
            {
                // 攻击距离内，直接打上一次攻击的目标
                var unit = battleEntityProxy.GetEntity(lastAtkEntityId);
                if (unit == null
                    || lastAtkEntityGrid != unit.curGrid
                    || lastRelGrid != bindEntity.curGrid
                    || false == FindEntityUtils.IsCanSelect(unit, FindEntityDefine.OperateType.atk, false, BattleDefine.AtkType.none, bindEntity)
                )
                {
                    lastAtkEntityId = 0;
                    lastAtkEntityGrid = 0;
                    lastRelGrid = 0;
                }
            }
            
            // Passes the locked target id to the selector as the last one attacked.
            var findResult = GeometrySkillSelector.GetRelSkill(bindEntity, 0, lastAtkEntityId);
            var selectSkill = findResult.skill;
            var entityIds = findResult.entitys;
            if (CheckSkillFindResult(findResult))
            {
                // Skills with the 是否僵持 parameter lock onto the first target, record both grids and
                // stop the unit in place.
                if (selectSkill.GetBaseConfig().extra_param.ContainsKey("是否僵持"))
                {
                    lastAtkEntityId = entityIds[0];
                    var unit = battleEntityProxy.GetEntity(lastAtkEntityId);
                    if (unit != null)
                    {
                        lastAtkEntityGrid = unit.curGrid;
                        lastRelGrid = bindEntity.curGrid;
                    }
                    bindEntity.SetMovable(false);
                }
                selectSkill.Release(entityIds);
                return;    
            }
            
            var targetEntity = battleEntityProxy.GetEntity(targetEntityId);
            // Only reached when no skill fired. RecoverMove then runs on every such tick until the
            // target is selectable and back in range.
            if (targetEntity == null || TargetNotInRange(targetEntity))
            {
                RecoverMove();
            }
        }

        /// <summary>
        /// True when the target cannot be selected or lies outside the main skill's attack range,
        /// measured from the current position and facing. With no main skill, a selectable target
        /// counts as in range.
        /// </summary>
        private bool TargetNotInRange(BattleBaseEntity targetEntity)
        {
            if (!FindEntityUtils.IsCanSelect(targetEntity, FindEntityDefine.OperateType.atk, false, BattleDefine.AtkType.none, bindEntity)) return true;
            if (mainSkill == null)  return false;
            
            RangeInfo areaConfig = mainSkill.GetAtkRange();
            VInt3 targetPos = targetEntity.GetPos();
            VInt3 selfPos = bindEntity.GetPos();
            VInt3 selfForward = bindEntity.GetForward();
            summonTransInfo.posX = selfPos.x;
            summonTransInfo.posY = selfPos.y;
            summonTransInfo.posZ = selfPos.z;
            summonTransInfo.dirX = selfForward.x;
            summonTransInfo.dirZ = selfForward.z;
            return !GeometryFindEntity.IsInRange(targetPos, areaConfig, summonTransInfo);
        }

        /// 恢复移动
        public void RecoverMove()
        {
            BattleNpcEntity npcEntity = (BattleNpcEntity)bindEntity;
            MonsterEntityData npcEntityData = npcEntity.GetEntityData();
            
            var gridInfo = battleLevelProxy.GetAllGridAttr(npcEntityData.groupIndex);

            BattleNpcEntity targetNpcEntity = null;
            int minSqrDistance = 0;
            var myPos = bindEntity.GetPos();
            vint28.Set(myPos.x, myPos.z);
            // Keeps the entity with the smallest magnitude of the xz difference. On a tie the
            // first one found stays, since only a strictly smaller value replaces it.
            foreach (int gridIndex in searchGrids)
            {
                foreach (var item in gridInfo[gridIndex].entitys.Items())
                {
                    var unit = item.Value;
                    BattleNpcEntity tmpNpcEntity = (BattleNpcEntity)unit;
                    
                    if (false == FindEntityUtils.IsCanSelect(tmpNpcEntity, FindEntityDefine.OperateType.atk, false, BattleDefine.AtkType.none, bindEntity)) continue;
                    
                    var myPos2 = tmpNpcEntity.GetPos();
                    vint29.Set(myPos2.x, myPos2.z);
                    vint31 = vint28 - vint29;
                    int curSqrDistance = vint31.magnitude;
                    
                    if (targetNpcEntity == null)
                    {
                        targetNpcEntity = tmpNpcEntity;
                        minSqrDistance = curSqrDistance;
                        continue;
                    }
                    
                    if (curSqrDistance >= minSqrDistance) continue;
                    
                    targetNpcEntity = tmpNpcEntity;
                    minSqrDistance = curSqrDistance;
                }
            }
            
            
            // No candidate, or a candidate on this unit's own grid, leaves the unit standing and
            // unmovable.
            if (targetNpcEntity == null)
            {
                bindEntity.PlayAnim("stand");
                bindEntity.SetMovable(false);
                return;
            }
            
            targetEntityId = targetNpcEntity.entityData.id;
            if (targetNpcEntity.curGrid == bindEntity.curGrid)
            {
                bindEntity.PlayAnim("stand");
                bindEntity.SetMovable(false);
                return;
            }
            
            // If no route comes back (routeList null), nothing below runs and movability is left
            // as it was.
            int? routeIndex = battlePvpProxy.SetSingleCustomizedRoute(npcEntityData.groupIndex, npcEntity, bindEntity.curGrid, targetNpcEntity.curGrid, out List<int> routeList);
            if (routeList != null)
            {
                npcEntityData.routeIndex = routeIndex.Value;
                npcEntityData.tempRouteIndex = 1;
                npcEntityData.isCustomizedRoute = true;
                // Reuses the unit's existing MoveAutoAi (id 1001) by switching its line. Otherwise
                // it sets move_lineing with the route element and creates a new MoveAutoAi
                // starting at node 1.
                MoveAutoAi moveAi = (MoveAutoAi) bindEntity.GetAI(1001);
                if (moveAi != null)
                {
                    moveAi.ChangeAILine(routeIndex.Value, bindEntity.curGrid, true);
                }
                else
                {
                    var routeElement = battleLevelProxy.GetLine(npcEntityData.routeIndex);
                    bindEntity.SetState(BattleDefine.EntityState.move_lineing, routeElement);
                    AiCreateParam aiCreateParam = new AiCreateParam();
                    aiCreateParam.routeIndex = npcEntityData.routeIndex;
                    aiCreateParam.nodeIndex = 1;
                    moveAi = (MoveAutoAi) Create(AIDefine.NameToId.MoveAutoAi, bindEntity, aiCreateParam);
                }

                bindEntity.SetMovable(true);
            }
        }
    }
}
