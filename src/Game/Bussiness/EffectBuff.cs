/*
 * On awake, applies optional effects driven by config keys. With 龙魂 and BUFFID it shows the
 * merge-count tip using that buff's overlay count. It can also set an effect lifetime and replay
 * the effect, and it sets the animation to load. Destroy and reset do nothing.
 */
using static Game.BussinessData.DT;
using UnityEngine;

namespace Game.Bussiness
{
    //实体身上的Buff
    public class EffectBuff : BuffBase
    {
        public override void OnAwake()
        {
            if (ExistsParam("龙魂") && ExistsParam("BUFFID"))
            {
                var buff = this.bindEntity.GetBuffById(GetInt("BUFFID"));
                if (buff != null)
                {
                    battleFacade.NotifyEvent("ShowHeroMergeCountTips", (BattleHeroEntity)bindEntity,2, buff.overlayNum);
                }
            }

            if (ExistsParam("设置特效长度"))
            {
                SetStartLifetime(GetInt("设置特效长度"), GetString("节点名"));
                ReShowEffect();        
            }
            if (ExistsParam("播放动作"))
            {
                bindEntity.loadedAnimName = GetString("播放动作");
            }
        }

        protected override void OnDestroy()
        {
        }

        protected override void OnReset()
        {

        }
    }
}
