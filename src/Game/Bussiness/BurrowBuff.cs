/*
 * Puts the bound entity into the burrow state and makes it invisible while the buff lasts,
 * optionally playing the animation named by "播放动作". When "方式" equals "失效", OnUpdate checks every
 * tick which skill the entity is releasing. A listed skill ID brings the entity out of the burrow,
 * and any other skill or none burrows it again. OnDestroy clears both burrow and invisibility.
 */
using Game.Bussiness;

using System.Collections.Generic;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class BurrowBuff : BuffBase
    {
        /// <summary>
        /// True only when "方式" is "失效". Every step of OnUpdate depends on it.
        /// </summary>
        private bool needCheck = false;

        /// <summary>
        /// Used as a set, and the bool values are never read. It stays null when "技能ID" is absent,
        /// which turns off the toggling in OnUpdate even when needCheck is set.
        /// </summary>
        private Dictionary<int, bool> dicSkillIds;

        public override void OnAwake()
        {

            needCheck = GetString("方式") == "失效";

            List<int> skillIds = GetIntList("技能ID");

            if (skillIds != null)
            {
                dicSkillIds = new Dictionary<int, bool>();

                foreach (var id in skillIds)
                {
                    // Dictionary.Add throws on a repeated key, so the IDs configured under "技能ID"
                    // must be distinct.
                    dicSkillIds.Add(id, true);
                }
            }
        }

        protected override bool OnExecute()
        {
            bindEntity.SetState(EntityState.burrow);
            bindEntity.SetInvisible();

            if(!string.IsNullOrEmpty(GetString("播放动作")))
            {
                // The duration argument falls back to 0 when "播放动作时间" is not configured.
                bindEntity.ChangeAnimByBuff(GetString("播放动作"), GetInt("播放动作时间", 0));

            }

            return true;
        }

        protected override void OnUpdate(int delta)
        {

            if (needCheck)
            {
                bool isBurrowed = bindEntity.IsState(EntityState.burrow);

                if (dicSkillIds != null && dicSkillIds.Count > 0)
                {
                    // A value of 0 means no skill is being released.
                    int skillId = bindEntity.GetStateInt(EntityState.rel_skill);

                    // Example: with IDs {101}, releasing 101 while burrowed surfaces the entity.
                    // Once the state reads 0 again, the next tick burrows it.
                    if ((skillId != 0 && dicSkillIds.ContainsKey(skillId)) && isBurrowed)
                    {
                        bindEntity.ClearState(EntityState.burrow);
                        bindEntity.CancelInvisible();
                        
                    }

                    // isBurrowed was read before the first branch, and the two conditions exclude
                    // each other on skillId, so a single tick never both clears and re-sets the
                    // state.
                    if (skillId == 0 || !dicSkillIds.ContainsKey(skillId))
                    {
                        if (!isBurrowed)
                        {
                            bindEntity.SetState(EntityState.burrow);
                            bindEntity.SetInvisible();
                        }
                    }
                }
            }

        }

        protected override void OnDestroy()
        {
            bindEntity.ClearState(EntityState.burrow);
            bindEntity.CancelInvisible();
        }

    }
}
