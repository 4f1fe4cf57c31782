/*
 * Re-selects a skill's targets for a behaviour-tree node. If a cached target list still holds a
 * live entity, it stops early. Otherwise it fills a pooled FindEntityParam from the skill's base
 * and level config, searches the skill's range from a chosen origin and caches the resulting ids.
 * The first target found then either feeds a newly created buff, or replaces the input's trans
 * info with a position on the target and a direction toward it. The config flags and the skill id
 * are read once in OnAwake, and OnUpdate returns success on every path, even when nothing is
 * found.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class ActionAnewSelectTarget : BNodeAction
    {
        /// <summary>
        /// 切换技战斗流程
        /// </summary>
        private bool isNeedChangeProcess = false;

        /// <summary>
        /// 没有目标时直接结束
        /// </summary>
        private bool isNeedInexistTarget = false;

        /// <summary>
        /// 技能id
        /// </summary>
        private int skillId;
        
        protected override void __delete()
        {
            // OnReset runs before the base teardown; it is empty here, so deletion only reaches
            // base.__delete.
            OnReset();
            base.__delete();
        }
        
        public override void OnAwake()
        {
            // Both flags and the skill id are read from the node config here, kept in fields and
            // used by every later OnUpdate.
            isNeedChangeProcess = GetBool("isNeedChangeProcess");
            isNeedInexistTarget = GetBool("isNeedInexistTarget");
            skillId = GetInt("skillId");
        }

        protected override BNodeState OnUpdate(int delta)
        {
            List<int> targets = null;
            
            // With this flag, selection is skipped while any id in the cached "targets" list still
            // resolves to an entity; a null list, or one whose entities are all gone, falls
            // through to a new search.
            if (isNeedInexistTarget)
            {
                // 原本存储的目标仍存在时，结束
                targets = GetCacheData<List<int>>("targets");
                bool exist = false;
                if (targets != null)
                {
                    foreach (int entityId in targets)
                    {
                        if (battleEntityProxy.GetEntity(entityId) != null)
                        {
                            exist = true;
                            break;
                        }
                    }
                }
                if (exist)
                {
                    return BNodeState.success;
                }
            }
            
            BTreeInput input = GetInput();
            GeometryEntitySkill geoSkill = input.skill;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            // The base config supplies attack type, ballistic flag, damage type and extra params;
            // the level config, keyed by skill id plus the skill's current level, supplies target
            // type, priorities, filter, special sign and the heal check.
            Game.BussinessData.SkillInfo skillInfoData = battleConfigProxy.Get_SkillData_data_skill_base(skillId);
            Game.BussinessData.SkillLevInfo skillLevInfo = battleConfigProxy.Get_SkillData_data_skill_lev(Define.ConfigKey(skillId, geoSkill.GetConfig().lev));
            
            Game.BussinessData.RangeInfo range = geoSkill.GetAtkRange();
            if (skillId == 34601)
            {
                // 亡灵将军二阶，使用伤害范围
                range = geoSkill.GetDmgRange();
            }
            int maxTargetCount = geoSkill.GetAtkNum();
            // The param comes from a pool and goes back through Release right after the search, so
            // it must not be read after that call.
            FindEntityParam param = FindEntityParamPool.Get();
            param.targetType = (BattleDefine.TargetType)skillLevInfo.target_type;
            param.targetNum = maxTargetCount;
            param.targetPriorityType = (BattleDefine.TargetPriorityType)skillLevInfo.priority_type;
            param.secondTargetPriorityType = (BattleDefine.TargetPriorityType)skillLevInfo.second_priority_type;
            param.SetEntity(entity);
            param.group = entity.entityData.group;
            param.skillId = skillId;
            param.skillLev = skillLevInfo.lev;
            param.targetFilter = skillLevInfo.target_filter;
            param.atkType = (BattleDefine.AtkType)skillInfoData.atk_type;
            param.isBallistic = skillInfoData.is_ballistic;
            param.attrDmgType = skillInfoData.dmg_type;
            param.specSign = skillLevInfo.spec_sign;
            
            if (skillId == 34804)
            {
                param.isQuickFindTarget = skillLevInfo.quick_find_target == 1;
            }
            
            // Both branches below either replace this default or fill in its position and
            // direction before the search uses it.
            param.transInfo = new SkillRelTransInfo();
            
            // 如果是第二个技能 需要根据主技能确定位置
            if (ConfigUtils.GetParamString(skillInfoData.extra_param, "类型") == "攻击衍生")
            {
                // A derived skill starts from the input's position and direction; when the skill's
                // base config has a "不动" entry and a begin position exists, only the position is
                // swapped for that begin position and the inherited direction is kept.
                param.transInfo = new SkillRelTransInfo
                {
                    posX = input.transInfo.posX,
                    posY = input.transInfo.posY,
                    posZ = input.transInfo.posZ,
                    dirX = input.transInfo.dirX,
                    dirZ = input.transInfo.dirZ
                };

                VInt3 pos = geoSkill.GetBeginPos();
                if (ConfigUtils.GetParamString(geoSkill.GetBaseConfig().extra_param, "不动") != null && pos != null)
                {
                    VInt3 posTemp = pos;
                    param.transInfo.posX = posTemp.x;
                    param.transInfo.posY = posTemp.y;
                    param.transInfo.posZ = posTemp.z;
                }
            }
            else
            {
                // Any other skill searches from the caster's current position and facing; the Y
                // part of the forward vector is not kept.
                VInt3 posTemp = entity.GetPos();
                VInt3 dirTemp = entity.GetForward();
                param.transInfo.posX = posTemp.x;
                param.transInfo.posY = posTemp.y;
                param.transInfo.posZ = posTemp.z;
                param.transInfo.dirX = dirTemp.x;
                param.transInfo.dirZ = dirTemp.z;
            }
            
            // The center grid comes from the origin's X and Z only.
            param.centerGrid = battleLevelProxy.PosToGrid(param.transInfo.posX, param.transInfo.posZ);
            
            // 根据技能配置的伤害类型选择操作目标类型
            FindEntityDefine.OperateType operateType = FindEntityDefine.OperateType.none;
            
            // Only dmg_type 2 searches with the heal operation; every other value, including 0,
            // searches as attack.
            if (skillLevInfo.dmg_type == 2)
            {
                operateType = FindEntityDefine.OperateType.heal;
            }
            else
            {
                operateType = FindEntityDefine.OperateType.atk;
            }
            
            targets = GeometryFindEntity.GetEntityByRange(param, range, operateType);
            
            FindEntityParamPool.Release(param);
            // Both keys are written on every pass that reaches the search, even when the list is
            // empty; the early check above reads "targets" back on a later update.
            AddCacheData("targets", targets);
            AddCacheData("tempSkillId", skillId);
            
            // Id 0 stands for no target; only the first id, in the order the search returned it,
            // is used from here on.
            int targetId = targets.Count > 0 ? targets[0] : 0;
            VInt3 newTargetPos = VInt3.Pop();
            
            if (targetId != 0)
            {
                BattleBaseEntity target = battleEntityProxy.GetEntity(targetId);
                
                if (target != null)
                {
                    VInt3 selfPos = entity.GetPos();
                    // For the direction below, a skill begin position, when set, replaces the
                    // caster position as the start point.
                    VInt3 specPos = geoSkill.GetBeginPos();
                    if (specPos != null)
                    {
                        selfPos = specPos;
                    }
                    newTargetPos = target.GetPos();

                    if (isNeedChangeProcess)
                    {
                        // 处理召唤物踩石条件
                        if (entity.IsState(BattleDefine.EntityState.change_skill_target))
                        {
                            foreach (var item in entity.buffList.Items())
                            {
                                var buff = item.Value;
                                // 先前踩石记录状态的buff，需要移除
                                if (buff.config.buff_type == 51)
                                {
                                    buff.SetRemove(true);
                                }
                            }
                        }

                        // 通过Buff去做监听位置移动
                        var parameters = new Dictionary<string, object>
                        {
                            {"input", input},
                            {"oldTargetPos", VInt3.Pop(input.transInfo.posX, input.transInfo.posY, input.transInfo.posZ)},
                            {"newTargetPos", newTargetPos}
                        };
                        // The buff gets the unchanged input, the old origin as read from
                        // input.transInfo, and the target position; in this mode input.transInfo
                        // itself is not rewritten here.
                        BuffBase.Create(210016, entity, parameters);
                    }
                    else
                    {
                        // 重新计算方向
                        var transTemp = VInt3.Pop(newTargetPos.x - selfPos.x, 0, newTargetPos.z - selfPos.z);
                        transTemp.Normalize();
                        var transInfo = new SkillRelTransInfo();
                        transInfo.posX = newTargetPos.x;
                        transInfo.posY = newTargetPos.y;
                        transInfo.posZ = newTargetPos.z;
                        transInfo.dirX = transTemp.x;
                        transInfo.dirZ = transTemp.z;
                        transInfo.targetPos = newTargetPos;
                        // A new object replaces input.transInfo instead of editing the old one, so
                        // any holder of the previous object keeps its values; targetPos is the
                        // same VInt3 whose coordinates fill the position fields.
                        input.transInfo = transInfo;

                        // The caster turns to the target only when geometry_rel_dir_type is 0; any
                        // other value leaves its facing as it is.
                        if (skillInfoData.geometry_rel_dir_type == 0)
                        {
                            entity.RotateToPos(newTargetPos);
                        }
                    }
                }
            }
            
            // Also reached when no target was found, and in that case input.transInfo is left
            // unchanged.
            return BNodeState.success;
        }
        
        public override void OnReset()
        {
        }
    }
}
