/*
 * Hides the bound entity while the buff lasts. In "失效" mode it lifts the stealth while one of the
 * listed skills is being released. OnExecute sets the stealth state and invisibility, OnUpdate
 * switches both on each tick from the entity's rel_skill state, and OnDestroy clears them and
 * undoes the optional model alpha change.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class StealthBuff : BuffBase
    {
        bool needCheck;

        /// <summary>
        /// Keys are the "技能ID" skill IDs and every value is true; a duplicate ID throws from
        /// Dictionary.Add.
        /// </summary>
        Dictionary<int, bool> dicSkillIds;
        public override void OnAwake()
        {
            needCheck = GetString("方式") == "失效";

            List<int> skillIds = GetIntList("技能ID");
            if(skillIds != null)
            {
                dicSkillIds = new Dictionary<int, bool>();
                foreach (int item in skillIds)
                {
                    dicSkillIds.Add(item, true);
                }
            }

            // This option casts bindEntity to BattleNpcEntity, so it needs that entity type.
            if (ExistsParam("改变模型") && GetString("改变模型") == "是")
            {
                ((BattleNpcEntity)bindEntity).SetSpecAlpha(true);
            }
        }

        protected override bool OnExecute()
        {
            bindEntity.SetState(BattleDefine.EntityState.stealth);
            bindEntity.SetInvisible();

            // An empty or missing "播放动作" plays no animation.
            if (!string.IsNullOrEmpty(GetString("播放动作")) )
            {
               bindEntity.ChangeAnimByBuff(GetString("播放动作"), GetInt("播放动作时间"));
            }
            return true;
        }

        protected override void OnUpdate(int delta)
        {
            if (!needCheck)
                return;

            bool isState = bindEntity.IsState(BattleDefine.EntityState.stealth);
            // With no skill list, stealth is never lifted by OnUpdate.
            if (dicSkillIds != null && dicSkillIds.Count > 0)
            {
                // 0 means no skill is being released.
                int skillID = bindEntity.GetStateInt(BattleDefine.EntityState.rel_skill);
                //出手时恢复可见
                if (skillID !=0 && dicSkillIds.ContainsKey(skillID) && dicSkillIds[skillID] && isState)
                {
                    bindEntity.ClearState(BattleDefine.EntityState.stealth);
                    bindEntity.CancelInvisible();
                }

                // 没有使用攻击技能或者不是对应攻击技能，且还未隐身 恢复隐身
                if ((skillID == 0 || !dicSkillIds.ContainsKey(skillID) || !dicSkillIds[skillID]) && !isState)
                {
                    bindEntity.SetState(BattleDefine.EntityState.stealth);
                    bindEntity.SetInvisible();
                }
            }
        }

        protected override void OnDestroy()
        {
            // Cleared on destroy even if OnUpdate had already revealed the entity.
            bindEntity.ClearState(BattleDefine.EntityState.stealth);
            bindEntity.CancelInvisible();

            if (ExistsParam("改变模型") && GetString("改变模型") == "是")
            {
                ((BattleNpcEntity)bindEntity).SetSpecAlpha(false);
            }
        }

    }
}
