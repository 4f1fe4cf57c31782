/*
 * Sums the damage of the bound entity's damage buffs and deals it as one buff hit credited to a
 * source hero. OnAwake resolves that source from the entityId param. A hero gives its own baseId;
 * any other entity is cast to BattleNpcEntity and gives the heroBaseId it carries, and the
 * source's group index is recorded in both cases. OnExecute totals the matching buffs into a
 * BattleHitParam carrying those source fields and passes it to battleHitResultCtrl, with entityId
 * as the hit source.
 */
namespace Game.Bussiness
{
    public class CalPoisonDmgBuff : BuffBase
    {
        public override void OnAwake()
        {
            var setEntityId = ConfigUtils.GetParamInt(param, "entityId", 0);
            var targetEntity = battleEntityProxy.GetEntity(setEntityId);
            // If no entity has this id, relBaseId and relGroupIndex are not assigned here.
            if (targetEntity != null)
            {
                if (targetEntity.IsHero())
                {
                    relBaseId = targetEntity.entityData.baseId;
                }
                else
                {
                    relBaseId = ((BattleNpcEntity)targetEntity).GetEntityData().heroBaseId;
                }
                
                relGroupIndex = targetEntity.entityData.groupIndex;
            }
        }

        protected override bool OnExecute()
        {
            // Buffs are fetched with spec type 1. Only DmgEntityBuff instances with isBuffChangeHp
            // set contribute, each adding its calDmg result while the out value is discarded.
            var buffList = bindEntity.GetSameSpecTypeBuff(bindEntity.entityData.id, 1);
            long result = 0;
            foreach (var buff in buffList)
            {
                if (buff is DmgEntityBuff)
                {
                    var tBuff =(DmgEntityBuff)buff;
                    if (tBuff.isBuffChangeHp)
                    {
                        result += tBuff.calDmg(out _);
                    }
                }
            }
            var hitResult = new BattleHitParam();
            hitResult.buffId = buffId;
            hitResult.skillId = ConfigUtils.GetParamInt(configParam, "技能ID", 0);
            hitResult.relBaseId = relBaseId;
            hitResult.relGroupIndex = relGroupIndex;
            hitResult.dmgType = BattleDefine.DmgType.phy;
            hitResult.dmgShow = BattleDefine.DmgShow.poisonCrit;
            // The hit's groupIndex is the source's group, not the bound entity's.
            hitResult.groupIndex = relGroupIndex;
            hitResult.resultValue = result;
            var targetId = ConfigUtils.GetParamInt(param, "entityId", 0);
            int hitId = 0;
            if (targetId != 0)
            {
                hitId = targetId;
            }
            battleHitResultCtrl.HitResult(hitId, bindEntity.entityData.id, BattleDefine.HitType.buff, hitResult);
            // resultValue is read after HitResult has received the param, and the common hit
            // effect plays only when that value is below zero.
            if (hitResult.resultValue < 0)
            {
                battleEffectCtrl.PlayHitEffect(hitId, bindEntity.entityData.id, BattleDefine.commonHitEffectId, 0,false);
            }
            return true;
        }
    }
}
