/*
 * Does nothing while active. On destroy it clears the ordinary disable flag on every active and
 * passive skill of the bound entity. Force-disabled skills are skipped, so they stay off.
 */
using static Game.BussinessData.DT;
using Game.Bussiness;
using Game.Logic;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class EnableSkillBuff : BuffBase
    {
        public override void OnAwake()
        {
            
        }

        protected override bool OnExecute()
        {

            return true;
        }


        protected override void OnDestroy()
        {

            foreach (var skill in bindEntity.GetSkills())
            {
                // Force-disabled skills keep whatever disable flag they already have.
                if (!skill.isForceDisable)
                {
                    skill.SetDisable(false);

                }
            }

            foreach (var node in bindEntity.GetPasvSkills().Items())
            {
                var skill = node.Value;

                if (!skill.isForceDisable)
                {
                    skill.SetDisable(false);
                }
            }
        }
    }
}
