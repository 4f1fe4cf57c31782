/*
 * Makes the bound entity disappear. It is excluded from attack selection at once, then either
 * shrinks to zero scale over the "速度" time, or, when "直接隐藏" is "是", has its effects, bones and
 * shadow hidden on each execution. OnExecute also handles removal for rampart units and the "移除"
 * option, and timed self-removal for heroes given a "destroy" param. OnDestroy takes the entity
 * out of the entity proxy; for direct hiding it then shows the bones and shadow again.
 */
using static Game.BussinessData.DT;
using Game.Bussiness;
using System.Collections.Generic;
using UnityEngine;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class DisappearModelBuff : BuffBase
    {
        private bool isDirectHide = false;

        public override void OnAwake()
        {
            bindEntity.SetState(EntityState.disable_be_atk_select);

            isDirectHide = GetString("直接隐藏") == "是";

            if (!isDirectHide)
            {
                bindEntity.HideAllEffect();
                ChangeScale();
            }
        }

        protected override bool OnExecute()
        {

            if (bindEntity.IsRampartStrategyUnit())
            {
                bindEntity.removed = true;
            }

            if (ConfigUtils.GetParamBool(param, "destroy") && bindEntity.IsHero())
            {
                // A destroying hero is released once it is not casting, has no summoned children
                // and no source buffs.
                if (!bindEntity.IsState(EntityState.rel_skill) && bindEntity.GetSummonChildEntitys().Count == 0 && bindEntity.sourceBuffList.Count == 0)
                {
                    SetRemove(true);

                }
                // Regardless of those conditions, removal is forced once time exceeds 60 * 1000.
                if (time > 60 * 1000)
                {
                    SetRemove(true);
                }
            }

            if (isDirectHide)
            {
                bindEntity.HideAllEffect();
                bindEntity.HideBone();
                bindEntity.HideShadow();
            }

            if (GetString("移除") == "是")
            {
                battleEntityProxy.RemoveEntityById(bindEntity.entityData.id);
            }

            if (bindEntity.IsRampartStrategyUnit())
            {
                bindEntity.entityData.isRemove = true;
            }


            return true;
        }


        /// <summary>
        /// Each overlay restarts the shrink tween, unless the entity is hidden directly.
        /// </summary>
        protected override void OnOverlay(Dictionary<string, object> newParam)
        {
            if (!isDirectHide)
            {
                ChangeScale();
            }
        }

        /// <summary>
        /// "速度" is divided by 1000, so a value of 500 gives a tween length of 0.5. The cast
        /// requires the entity to be a hero.
        /// </summary>
        void ChangeScale()
        {
            ((BattleHeroEntity)bindEntity).TweenZeroScale(ConfigUtils.GetParamInt(configParam, "速度", 0) / 1000f);
        }


        protected override void OnCancel()
        {

        }

        protected override void OnDestroy()
        {
            // Only the presence of "destroy" is checked here, while OnExecute reads it as a bool.
            if (ConfigUtils.ExistsParam(param, "destroy"))
            {
                battleEntityProxy.RemoveEntity(bindEntity);
            }

            if (isDirectHide)
            {
                // Bones and shadow are shown after the entity is removed from the proxy, restoring
                // the visibility that OnExecute hid.
                battleEntityProxy.RemoveEntity(bindEntity);
                bindEntity.ShowBone();
                bindEntity.ShowShadow();
            }
        }

        protected override void OnReset()
        {

        }
    }

}
