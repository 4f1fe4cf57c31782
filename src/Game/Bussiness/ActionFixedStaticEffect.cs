/*
 * Waits showDelay milliseconds, then spawns a one-off SimpleEffect at a grid position and hands it
 * to EffectManager. OnAwake reads the effect id and delay once; OnStart resets the timer and
 * resolves relEntity; OnUpdate spawns the effect and ends the node on the same tick.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace Game.Bussiness
{
    public class ActionFixedStaticEffect : BNodeAction
    {
        int timeCount;
        ///特效路径
        string effectPath;
        int showDelay;
        int effectId;

        protected override void __delete()
        {
            OnReset();
            base.__delete();
        }

        public override void OnAwake()
        {
            effectId = GetInt("effectId");
            this.effectPath = UtilsPath.GetSkillEffect(effectId);
            showDelay = GetInt("showDelay");
        }

        protected override void OnStart()
        {
            timeCount = 0;
            relEntity = battleEntityProxy.GetEntity(GetInput().relEntityId);
        }
        /// <summary>
        /// Example: showDelay 300 with delta 100 returns running on two ticks and spawns on the
        /// third; returning success right away means the effect is spawned only once.
        /// </summary>
        protected override BNodeState OnUpdate(int delta)
        {
            timeCount += delta;
            if (timeCount < showDelay)
                return BNodeState.running;
            PlayEffect();
            return BNodeState.success;
        }

        private void PlayEffect()
        {
            // Grid 101 for PVP, single or PVE battles, otherwise 0; a role-strategy entity takes
            // the node's grid1 instead, or 211 in cooperate mode.
            int gridId = 0;
            int groupIndex = relEntity.entityData.groupIndex;


            if (battleProxy.IsPvp())
            {
                gridId = 101;
            }

            else if (battleProxy.IsSingleMode())
            {
                gridId = 101;
            }

            else if (battleProxy.IsPve())
            {
                gridId = 101;
            }

            if (relEntity.IsRoleStrategy())
            {
                gridId = GetInt("grid1");
                if (battleProxy.IsCooperate())
                {
                    gridId = 211;
                }
            }


            Transform parent = MultiPlayer.Instance.GetEffectNode(groupIndex);

            TinyPos bornPos = battleLevelProxy.GetGridPos(gridId);
            int posX = bornPos.x;
            int posZ = bornPos.z;
            // Fixed height above BattleDefine.offsetY; every coordinate is in thousandths and
            // scaled by 0.001.
            int posY = BattleDefine.offsetY + 10;
            string path = UtilsPath.GetSkillEffect(effectId);
            SimpleEffect entityEffect = new SimpleEffect(groupIndex);
            entityEffect.SetEffectPath(path, effectId);
            entityEffect.SetLayer(KvData.Layer.customLayer5);
            entityEffect.SetTime(2);
            entityEffect.SetPos(posX * 0.001f, posY * 0.001f, posZ * 0.001f);

            // Groups shown PVP-flipped get the effect turned 180 degrees around Y.
            if (battleProxy.IsPvpFlipEntity(groupIndex))
            {
                entityEffect.SetRotate(null, 180, null);
            }
            entityEffect.BindParent(parent);
            entityEffect.Play();

            // The node keeps no reference after this, so the effect's 2-second lifetime and
            // cleanup belong to EffectManager.
            EffectManager.Instance.AddHostingEffect(entityEffect);
        }
    }
}
