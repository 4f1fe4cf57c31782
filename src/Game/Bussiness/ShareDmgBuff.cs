/*
 * Splits damage dealt to a source entity among the entities that carry this buff. OnAwake requires
 * a source id in param "entityId", registers OnReduceHp for share_dmg on that source with this
 * target and buff id, and marks the target with the share_dmg state. Each callback deals this
 * entity's share as a real-damage buff hit credited to the event's relId and returns that share.
 */
using Game.BussinessData;
using UnityEngine;


namespace Game.Bussiness
{
    public class ShareDmgBuff : BuffBase
    {

        int shareRatio = 0;
        public override void OnAwake()
        {
            shareRatio = ConfigUtils.GetParamInt(configParam, "分摊比例");
            //主要影响剩余血量、rage、护盾 以及吸血效果
            AssertExUtils.IsTrue(shareRatio >= 0, "分摊比例buff数值不允许出现负数[BuffId:{0}][数值:{1}]", buffId, shareRatio);

            int skillEntityId = ConfigUtils.GetParamInt(param, "entityId");
            AssertExUtils.IsTrue(skillEntityId != 0, "分摊比例buff触发者不允许为空[BuffId:{0}]", buffId);

            //添加减伤监听
            var BattleEventParam = new BattleEventParam();
            BattleEventParam.entityId = skillEntityId;
            BattleEventParam.bindEntityId = bindEntity.entityData.id;
            BattleEventParam.id = buffId;
            BattleEventParam.callParam = OnReduceHp;
            AddEvent(BattleDefine.Event.share_dmg, BattleEventParam);
            bindEntity.SetState(BattleDefine.EntityState.share_dmg, buffId);

        }

        protected long OnReduceHp(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventShareDmgCallParam)_param;
            //共享人数
            int sharedNum = param.num ?? 0;
            // With ratio 0, the share count gains one and the full damage is split. Otherwise
            // sharedNum stays as passed and only "分摊比例" of the damage is split. For example, ratio
            // 0, num 2 and damage 100 give 3 parts of 33.
            if (shareRatio == 0)
            {
                ++sharedNum;
            }
            //分摊伤害量
            int totalDmgValue = (int)(param.dmgValue ?? 0);
            if (shareRatio != 0)
            {
                totalDmgValue = BattleHelper.CalPctValue(totalDmgValue, shareRatio);
            }
            int shareDmgValue = IntMath.Divide(totalDmgValue, sharedNum);
            // The share drops by one when num shares would exceed the total. A null num makes the
            // comparison false.
            if ((param.num * (shareDmgValue)) > totalDmgValue)
            {
                --shareDmgValue;
            }

            var battleHitParam = new BattleHitParam();
            battleHitParam.buffId = buffId;
            battleHitParam.resultValue = shareDmgValue;
            battleHitParam.dmgType = BattleDefine.DmgType.real;
            battleHitParam.groupIndex = bindEntity.entityData.groupIndex;
            battleHitResultCtrl.HitResult(param.relId, bindEntity.entityData.id, BattleDefine.HitType.buff, battleHitParam, 0);

            AddExecNum();
            return shareDmgValue;
        }

        protected override void OnDestroy()
        {
        }

    }
}
