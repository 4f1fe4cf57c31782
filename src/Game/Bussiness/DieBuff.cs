/*
 * Kills the bound entity through a buff. OnAwake plays an optional kill effect at the entity's
 * position. OnExecute zeroes its HP, records a buff-type hit whose attacker is the entity itself,
 * and passes the death to battleCtrl.CheckoutDie. Parameters decide whether an NPC yields no sp,
 * whether its lifetime ends at once, the suicide and revive flags, and which kill text floats up.
 * If the runtime params name a hero through "entityId", the HP removed is credited to that hero's
 * damage.
 */
using static Game.BussinessData.DT;

using Game.Bussiness;
using UnityEngine;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class DieBuff : BuffBase
    {

        public override void OnAwake()
        {
            int effectId = GetInt("斩杀特效", 0);

            PlayDieEffect(effectId);
        }

        protected override bool OnExecute()
        {
            if (ExistsParam("不给钱"))
            {
                var npcEntity = bindEntity as BattleNpcEntity;

                npcEntity.GetEntityData().isNotAddSp = true;
            }
            if (ExistsParam("消散"))
            {
                bindEntity.SetLifeTime(0);
            }
            // HP is read before it is zeroed so that the amount removed can be credited as hero
            // damage below.
            long newHP = bindEntity.GetAttr(BattleDefine.Attr.hp);
            bindEntity.SetAttr(BattleDefine.Attr.hp, 0);

            var beAtkParam = new BattleBeAtkParam();

            beAtkParam.atkId = bindEntity.entityData.id;
            beAtkParam.hitType = BattleDefine.HitType.buff;

            // Recorded as the last attack info, so the death is attributed to the entity itself
            // with a buff hit type.
            bindEntity.SetState(EntityState.last_be_attack_info, beAtkParam);

            bindEntity.isSuicide = GetString("自杀") == "是";

            bool isRevive = false;
            if (ExistsParam("斩杀复活") && GetString("斩杀复活") == "是")
            {
                isRevive = true;
            }

            battleCtrl.CheckoutDie(bindEntity.entityData.id, false,true,isRevive);
        
            string killText = GetString("伤害飘字");

            // Only "斩杀" and "斩杀数字" show kill text. Any other value, including a missing one, shows
            // none.
            if (killText == "斩杀")
            {
                battleFacade.NotifyEvent("ShowFlyingText", FlyingText.blood, bindEntity, FlyingTextScale.normal, -1L, 0, DmgShow.kill, 0);
            }
            else if (killText == "斩杀数字")
            {
                battleFacade.NotifyEvent("ShowFlyingText", FlyingText.blood, bindEntity, FlyingTextScale.normal, -1L, 0, DmgShow.killNumber, 0);
            }

            // Read from the runtime params, not configParam. It defaults to 0, and only a hero
            // found by this ID receives the credit.
            int entityId = ConfigUtils.GetParamInt(param, "entityId", 0);
            var entity = battleEntityProxy.GetEntity(entityId);
            if (entity != null && entity.IsHero())
            {
                // newHP, the HP held before zeroing, is passed for both amount arguments.
                battleResultProxy.AddHeroDmg(entity.entityData.baseId, newHP, newHP, entity.entityData.groupIndex, bindEntity);
            }


            return true;
        }

        void PlayDieEffect(int effectId)
        {
            // An effect ID of 0, the default when "斩杀特效" is unset, skips the effect.
            if (effectId == 0)
                return;

            int groupIndex = bindEntity.entityData.groupIndex;

            Transform parend = MultiPlayer.Instance.GetEffectNode(groupIndex);
            VInt3 pos = bindEntity.GetPos();

            SimpleEffect effect = new SimpleEffect(groupIndex);
            effect.SetConfig(effectId);
            effect.BindParent(parend);
            // Positions are integers in thousandths, so a pos.x of 1500 becomes 1.5 on the effect.
            effect.SetPos(pos.x * 0.001f, pos.y * 0.001f, pos.z * 0.001f);
            effect.Play();

            // Passed to EffectManager as a hosted effect, and the buff keeps no reference to it.
            EffectManager.Instance.AddHostingEffect(effect);
        }

        protected override void OnDestroy()
        {

        }

       

    }
}
