/*
 * Deals an area hit around the bound entity on each execute in which its validity conditions pass.
 * OnAwake asserts that the target-type and damage-type parameters map through BuffDefine's index
 * tables, and caches the entity's rel_skill state. OnExecute builds a pooled find parameter from
 * the entity's position and facing, and gathers targets in the configured geometry. It then
 * computes one damage value and applies it to each target through battleHitResultCtrl, optionally
 * adding follow-up buffs to them. The attacker is the entity named by the runtime "heroId"
 * parameter when it resolves, otherwise the bound entity. One effect and an optional sound play
 * for the whole area.
 */
using BattleDefine = Game.Bussiness.BattleDefine;
using BuffDefine = Game.Bussiness.BuffDefine;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class RangeDmgBuff : BuffBase
    {
        private int relSkillId;


        public override void OnAwake()
        {
            // An unmapped key fails here at awake instead of throwing KeyNotFoundException from
            // the dictionary indexers in OnExecute.
            string _targetType = GetString("目标类型");
            AssertExUtils.IsTrue(
                BuffDefine.TargetTypeIndex.TryGetValue(_targetType, out _),
                "Buff参数目标类型映射失败[BuffId.{0}][目标类型.{1}]",
                buffId,
                _targetType
            );
            _targetType = GetString("伤害类型");
            AssertExUtils.IsTrue(
                BuffDefine.DmgTypeIndex.TryGetValue(_targetType, out _),
                "Buff参数伤害类型映射失败[BuffId.{0}][伤害类型.{1}]",
                buffId,
                _targetType
            );

            // The skill id is captured once at awake and used as the default skill for every later
            // target search.
            relSkillId = bindEntity.GetStateInt(BattleDefine.EntityState.rel_skill);
        }

        protected override bool OnExecute()
        {
            bool _isValid = BuffValid.Instance.IsValid(this, config.valid_cond, new BuffValidParam()
            {
                entityId = bindEntity.entityData.id,
                targetId = bindEntity.entityData.id,
            });
            if (_isValid == false)
            {
                return false;
            }

            List<int> _targetList = null;

            // 查找目标
            var _findParam = FindEntityParamPool.Get();
            _findParam.targetType = BuffDefine.TargetTypeIndex[GetString("目标类型")];
            // By default the target count is 0. When "目标数量" exists, the count and the grid range
            // come from parameters, and the skill id and buff level are replaced by the fixed
            // values 13104 and 5.
            _findParam.targetNum = 0;
            _findParam.SetEntity(bindEntity);
            _findParam.skillId = relSkillId;
            _findParam.group = bindEntity.entityData.group;
            _findParam.atkType = (BattleDefine.AtkType)config.atk_type;
            _findParam.isBallistic = config.is_ballistic;
            _findParam.attrDmgType = config.dmg_type;
            var _geometry = GetGeometryRange();
            // BUFF的参数目标数量和格子范围（新）
            if (ExistsParam("目标数量")) 
            {
                _findParam.targetNum = GetInt("目标数量", 0);
                _geometry = GetRange("格子范围");
                _findParam.skillId = 13104;
                _findParam.buffLev = 5;
            }
            // The search origin is the bound entity's position, and the direction uses only the X
            // and Z of its forward vector.
            _findParam.transInfo = new SkillRelTransInfo();
            VInt3 _pos = bindEntity.GetPos();
            VInt3 _forward = bindEntity.GetForward();
            _findParam.transInfo.posX = _pos.x;
            _findParam.transInfo.posY = _pos.y;
            _findParam.transInfo.posZ = _pos.z;
            _findParam.transInfo.dirX = _forward.x;
            _findParam.transInfo.dirZ = _forward.z;

            // The caster comes from the runtime "heroId". An unknown or missing id falls back to
            // the bound entity, so _npc is non-null from here on.
            int entityId = ConfigUtils.GetParamInt(param, "heroId", 0);
            BattleBaseEntity _npc = battleEntityProxy.GetEntity(entityId);
            if (_npc == null)
            {
                _npc = bindEntity;
            }
            _targetList = GeometryFindEntity.GetEntityByRange(_findParam, _geometry, FindEntityDefine.OperateType.atk);
            // The find parameter is returned to its pool right after the search, because only the
            // resulting id list is needed.
            FindEntityParamPool.Release(_findParam);

            // 计算伤害
            long _buffResultValue = 0;
            long dmgValue = ConfigUtils.GetParamLong(param, "dmgValue", 0);
            // In dynamic mode, when a runtime "dmgValue" is passed and "动态" is set, the damage is
            // a percentage of that value. The value is negated here and negated again into
            // resultValue, so it ends up positive.
            if (dmgValue != 0 && string.IsNullOrEmpty(GetString("动态")) == false)
            {
                _buffResultValue = - BattleHelper.CalPctValue(dmgValue, GetInt("数值", 0));
            }
            else
            {
                // 不需要施法者的，伤害取施法者的
                string _way = GetString("方式");
                // These two ways scale the caster's current or maximum hp by "数值" and ignore
                // attack.
                if (_way == "施法者剩余生命百分比")
                {
                    _buffResultValue = BattleHelper.CalPctValue(_npc.GetAttr(BattleDefine.Attr.hp), GetInt("数值", 0));
                }
                else if (_way == "施法者最大生命百分比")
                {
                    _buffResultValue = BattleHelper.CalPctValue(_npc.GetAttr(BattleDefine.Attr.max_hp), GetInt("数值", 0));
                }
                else
                {
                    // 战士这里伤害走技能的攻击力
                    long totalPhyAtk = _npc.GetTotalAttr(BattleDefine.Attr.phy_atk, config.defense_id, 0);
                    // When the bound entity is a boss, the caster's fix_boss_phy is added to its
                    // physical attack.
                    if (FindEntityUtils.IsBoss(bindEntity) && _npc != null)
                    {
                        totalPhyAtk += _npc.GetTotalAttr(BattleDefine.Attr.fix_boss_phy, config.defense_id, 0);
                    }
                    // "固定值" ignores attack, and "百分比" scales totalPhyAtk. Any other way leaves the
                    // base at 0.
                    if (_way == "固定值")
                    {
                        _buffResultValue = GetInt("数值", 0);
                    }
                    else if (_way == "百分比")
                    {
                        _buffResultValue = BattleHelper.CalPctValue(totalPhyAtk, GetInt("数值", 0));
                    }

                    // 额外固定值（主要用于战前青铜之刃被动效果额外伤害部分）
                    int extFixValue = GetInt("额外固定值", 0);
                    // The extra fixed value is added in this branch whatever the way. For example,
                    // a 固定值 of 100 plus an extra 20 gives 120.
                    if (extFixValue != 0) 
                    {
                        _buffResultValue += extFixValue;
                    } 
                }
            }

            // 伤害
            var _lstBuffId = ConfigUtils.GetParamIntArray(configParam, "BUFFID");
            int _buffCrit = 0;
            // "概率" is passed through unchanged as buffCrit on every hit.
            if (ExistsParam("概率"))
            {
                _buffCrit =  GetInt("概率", 0);
            }
            foreach (int _targetId in _targetList)
            {
                var _hitParam = new BattleHitParam();
                _hitParam.buffId = buffId;
                // Flips the sign so that a positive computed damage becomes a negative
                // resultValue.
                _hitParam.resultValue = -_buffResultValue;
                // Damage type and floating-text style are only set when their parameter is
                // present, each looked up in its BuffDefine index table.
                if (GetString("伤害类型") != null) _hitParam.dmgType = BuffDefine.DmgTypeIndex[GetString("伤害类型")];
                if (GetString("伤害飘字") != null) _hitParam.dmgShow = BuffDefine.DmgShowIndex[GetString("伤害飘字")];
                _hitParam.groupIndex = _npc.entityData.groupIndex;
                _hitParam.buffCrit = _buffCrit;
                _hitParam.isEnergyAtk = ConfigUtils.GetParamBool(param, "isEnergyAtk");
                battleHitResultCtrl.HitResult(_npc.entityData.id, _targetId, BattleDefine.HitType.buff, _hitParam);
                // Checked after HitResult; only a negative result plays the common hit effect on
                // that target.
                if (_hitParam.resultValue < 0 )
                {
                    battleEffectCtrl.PlayHitEffect(_npc.entityData.id, _targetId, BattleDefine.commonHitEffectId);
                }

                // 施加持续伤害类Buff
                if (_lstBuffId != null)
                {
                    // Each target receives every buff id listed in "BUFFID", with this buff's
                    // runtime param passed on.
                    var _targetEntity = battleEntityProxy.GetEntity(_targetId);
                    foreach (var _buffId in _lstBuffId)
                    {
                        BuffBase.Create(_buffId, _targetEntity, param, true);
                    }
                }
            }

            // 特效
            int _effectId = GetInt("特效ID", 0);
            // One effect is played from the caster to the bound entity for the whole area, scaled
            // by the geometry ratio, rather than one per target.
            if (_effectId != 0)
            {
                //一片BUFF范围伤害只需要播放一个受击特效即可
                int _ratio = GetGeometryRangeRatio();
                battleEffectCtrl.PlayHitEffectByConfigID(_npc.entityData.id, bindEntity.entityData.id, _effectId, _ratio);
            }
            
            // 音效
            int _soundId = GetInt("音效ID", 0);

            // The sound only plays when battlePvpProxy allows this sound for the bound entity's
            // group.
            if (_soundId != 0 && battlePvpProxy.IsPlaySound(bindEntity.entityData.groupIndex, _soundId))
                CSSoundManager.Instance.PlaySkill(_soundId);
            return true;
        }
    }
}
