/*
 * On execution, creates each configured passive on the group's role strategy entity. Each passive
 * gets the group, defense id, trigger energy, target skill id and weapon skin flag. With 普攻冷却保留
 * set, it also resets the cooldown of role skill 50001.
 */
using System.Collections.Generic;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class RoleStrategyAddPassiveEvent : EventBase
    {
        private int buffId; // 中间机关BUFFID
        
        public override void OnAwake()
        {
            buffId = GetInt("中间机关BUFFID", 0);
        }
        
        protected override OptResult OnExecute()
        {
            // Group index 0 does nothing and reports False.
            if (groupIndex == 0)
                return OptResult.False;

            int attachSkillId = GetInt("目标技能ID", 0);
            BattleRoleStrategyEntity roleEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
            foreach (var passiveId in GetIntList("被动ID"))
            {
                Dictionary<string, object> param1 = new Dictionary<string, object>();
                param1["groupIndex"] = groupIndex;
                param1["defenseId"] = ConfigUtils.GetParamInt(param, "defenseId");
                param1["triggerEnergy"] = ConfigUtils.GetParamInt(param, "triggerEnergy");
                param1["attachSkillId"] = attachSkillId;
                // The flag records whether 武器皮被动 exists, not its value.
                param1["isWeaponSkinPassive"] = ExistsParams("武器皮被动");
                Passive.Create(passiveId, roleEntity, param1);
            }

            if (ExistsParams("普攻冷却保留"))
            {
                GeometryEntitySkill geometrySkill = roleEntity.GetSkillById(50001);
                if (geometrySkill != null)
                {
                    if (ExistsParams("无视皮肤技"))
                    {
                        geometrySkill.SetIgnoreWeaponSkill(true);
                    }

                    geometrySkill.ResetCoolingTime();
                    // If the role's rel_skill state is 50001, the reset cooldown is left as is;
                    // for any other state the next interval is set back to the full intervalTime.
                    switch (roleEntity.GetStateInt(BattleDefine.EntityState.rel_skill))
                    {
                        case 50001:
                            break;
                        default:
                            geometrySkill.nextIntervalTime = geometrySkill.intervalTime;
                            break;
                    }
                }
            }

            return OptResult.True;
        }
    }
}
