/*
 * A behaviour-tree action that plays a skill sound when it starts and succeeds on its first
 * update. OnStart reads the sound settings and may swap the sound id. It then plays the sound if
 * the PvP proxy allows it for the caster's group index and keeps the returned player handle.
 * Looping or non-breakable sounds are stopped through that handle on reset and finish, and
 * deletion stops any held sound whatever its flags.
 */
using Game.BussinessData;
using Game.Logic;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class ActionSound : BNodeAction
    {
        bool isLoop;
        /// <summary>
        /// Handle of the playing sound; NULL_PLAYER means nothing was started, and every stop call
        /// checks for it.
        /// </summary>
        long player = CSSoundManager.NULL_PLAYER;
        int soundId;
        bool isNotStop;
        bool isNotBreak;

        protected override void __delete()
        {
            if (player != CSSoundManager.NULL_PLAYER)
            {
                CSSoundManager.Instance.StopSkill(player,soundId);
            }
            base.__delete();
        }

        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        public override void OnAwake()
        {
        }

        protected override void OnStart()
        {
            var input = GetInput();
            isLoop = GetBool("isLoop");
            player = CSSoundManager.NULL_PLAYER;
            soundId = GetInt("soundId");
            isNotStop = GetBool("isNotStop");
            isNotBreak = GetBool("isNotBreak");

            var baseEntity = battleEntityProxy.GetEntity(input.relEntityId);
            // For this caster base id and sound id, successive starts alternate between 6000906
            // and 6000907, with lastFlySpineSoundId on the entity recording which one was used
            // last.
            if (baseEntity.entityData.baseId == 20016 && soundId == 6000906)
            {
                if (baseEntity.lastFlySpineSoundId == 6000906)
                {
                    soundId = 6000907;
                }
                baseEntity.lastFlySpineSoundId = soundId;
            }
            
            // With isChangeByParam, a non-zero soundId skill parameter overrides the node's id. A
            // soundParam list then lets BattleUtils pick an id from the bound entity's base id and
            // the skill id, and a zero result keeps the earlier choice.
            if (GetBool("isChangeByParam"))
            {
                var geometryEntitySkill = input.skill;
                int backupSoundId = geometryEntitySkill.GetSkillParamsInt("soundId");
                if (backupSoundId != 0)
                {
                    soundId = backupSoundId;
                }

                List<int> param = geometryEntitySkill.GetSkillParamsArrayInt("soundParam");
                if(param != null)
                {
                    backupSoundId = BattleUtils.GetSoundIdByParam(geometryEntitySkill.GetBindEntity().entityData.baseId, geometryEntitySkill.skillId
                        , param.ToArray(), soundId);
                    if (backupSoundId != 0)
                    {
                        soundId = backupSoundId;
                    }
                }
            }
            PlaySound(input);
        }

        protected override BNodeState OnUpdate(int delta)
        {
            return BNodeState.success;
        }

        public override void OnReset()
        {
            if (isLoop ||isNotBreak)
            {
                if (player != CSSoundManager.NULL_PLAYER)
                {
                    CSSoundManager.Instance.StopSkill(player,soundId);
                }
            }
        }

        private void PlaySound(BTreeInput input)
        {
            float cameraZ = GameContext.GetInstance().MainCamera.transform.localPosition.z;
            var pvpTop = CameraUtils.GetPvpMapTop();

            var baseEntity = battleEntityProxy.GetEntity(input.relEntityId);
            if (battlePvpProxy.IsPlaySound(baseEntity.entityData.groupIndex, soundId))
            {
                player = CSSoundManager.Instance.PlaySkill(soundId, isLoop, isNotBreak);
            }
        }
        public override void OnFinish()
        {
            if (player != CSSoundManager.NULL_PLAYER)
            {
                if (isLoop ||isNotBreak)
                {
                    CSSoundManager.Instance.StopSkill(player, soundId);
                }
            }
        }
    }
}
