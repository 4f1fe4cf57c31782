/*
 * Picks and releases a role's skill each update, unless role skills are disabled or a skill is
 * already being released. Skills in the morph map alternate with a morph version. The first time
 * such a skill is chosen, its morph skill is made releasable instead and the frame ends. The next
 * time it is released normally and skill 50400 is made releasable again. In single missions, a
 * voice line may play for skill 50003 when no voice is already playing.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class RoleStrategyAi : AIBase
    {
        /// <summary>
        /// Skill ids already considered for voice playback. Entries are only ever set to true, so
        /// each skill is considered once per AI.
        /// </summary>
        Dictionary<int, bool> dicPlaySoundSkillId = new Dictionary<int, bool>();
        /// <summary>
        /// Maps a skin skill id to its morph skill id; a hit toggles isMorph.
        /// </summary>
        Dictionary<int, int> dicRoleSkinSkillMorphSkillId = new Dictionary<int, int>()
        {
            [50301] = 50401,
            [50303] = 50402,
            [50305] = 50403,
            [50311] = 50405,
        };

        public bool isMorph = false;
        public int elvesMorphSkillId = 50404;
        public override void UpdateLogic(int delta)
        {
            if (BattleDefine.isDisableRoleSkill) return;
            if (bindEntity.IsState(BattleDefine.EntityState.rel_skill))
            {
                return;
            }
            var result = GeometrySkillSelector.GetRelSkill(bindEntity);
            if (!CheckSkillFindResult(result)) return;
            var skill = result.skill;

            var morphSkillId = 0;
            // With isMorph false, the morph skill is enabled and the frame ends; with it true, the
            // flag resets and the chosen skill is released. For example, 50301 chosen twice
            // enables 50401 first, then releases 50301.
            if (dicRoleSkinSkillMorphSkillId.TryGetValue(skill.skillId, out morphSkillId))
            {
                if (isMorph)
                {
                    isMorph = false;
                }
                else
                {
                    ReleaseMorphSkill(morphSkillId);
                    isMorph = true;
                    return;
                }
            }

            skill.Release(result.entitys);
            // morphSkillId is still 0 for unmapped skills, since TryGetValue writes the default on
            // a miss.
            if (morphSkillId != 0)
            {
                ResetMorphSkill();
            }

            if (battleProxy.IsSingleMission())
            {
                var skillId = skill.skillId;
                if (!CSSoundManager.Instance.IsVoicePlaying())
                {
                    bool playSkillSound = false;
                    // True when the skill is missing from the map or stored as false; only then
                    // can the voice play and the skill be marked.
                    if (!dicPlaySoundSkillId.TryGetValue(skillId, out playSkillSound) || (dicPlaySoundSkillId.TryGetValue(skillId, out playSkillSound) && playSkillSound == false))
                    {
                        // 没播放过这个技能的中途
                        if (skillId == 50003) // 50003   魔炎迫袭
                        {
                            CSSoundManager.Instance.PlayVoice(BaseUtils.RandomByArray(new int[] { 50028, 50029 }), false);
                        }
                        dicPlaySoundSkillId[skillId] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the morph skill and adds it, re-sorting the list, when the entity does not have
        /// it, then marks it releasable.
        /// </summary>
        public void ReleaseMorphSkill(int morphSkillId)
        {
            var skill = bindEntity.GetSkillById(morphSkillId);
            if (skill == null)
            {
                skill = new GeometryEntitySkill(morphSkillId, 1, bindEntity);
                bindEntity.AddSkill(skill);
                bindEntity.SortSkills();
            }
            skill.SetCanRel(true);
        }

        public void ResetMorphSkill()
        {
            var normalSkillId = 50400;
            var normalSkill = bindEntity.GetSkillById(normalSkillId);
            if (normalSkill != null)
            {
                normalSkill.SetCanRel(true);
            }
        }

        /// <summary>
        /// 客户端补丁，点击的时候播放变身技能
        /// 这里强制放了一个技能，之后状态机异常以后服务器会收到一个异常。
        /// </summary>
        public void PlayElvesSkinSkill()
        {
            // Only when no skill is being released, it enables the elves morph skill and skill
            // 50400 together.
            if (!bindEntity.IsState(BattleDefine.EntityState.rel_skill))
            {
                this.ReleaseMorphSkill(elvesMorphSkillId);
                ResetMorphSkill();
            }
        }
    }
}
