/*
 * Plays the configured sound as a skill sound when battlePvpProxy allows it for the entity's
 * group, and stops it on destroy if it loops.
 */
using static Game.BussinessData.DT;
using Game.Bussiness;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class SoundBuff : BuffBase
    {
        int soundId;


        bool isLoop;

        /// <summary>
        /// Handle returned by PlaySkill and needed to stop a looping sound. It stays 0 when the
        /// sound was never played.
        /// </summary>
        long player;

        public override void OnAwake()
        {
            soundId = GetInt("音效ID", 0);

            isLoop = GetBool("是否循环");
        }

        protected override bool OnExecute()
        {
            if (battlePvpProxy.IsPlaySound(bindEntity.entityData.groupIndex, soundId))
            {
                player = CSSoundManager.Instance.PlaySkill(soundId, isLoop);

            }

            return true;
        }

        protected override void OnDestroy()
        {
            // Sounds that do not loop are not stopped here.
            if (isLoop)
            {
                CSSoundManager.Instance.StopSkill(player, soundId);
            }
        }


    }
}
