/*
 * Stun effect. On awake it may lengthen the duration by the distance to the source, rolls
 * resistance, then enforces a minimum time. Execute sets the dizziness state and plays an
 * animation. Cancel clears the state only when no other buff of the same type remains.
 */
using System;
namespace Game.Bussiness
{
    using System;

    public class DizzinessStateBuff : BuffBase
    {
        public override void OnAwake()
        {
            BattleBaseEntity releEntity = battleEntityProxy.GetEntity(ConfigUtils.GetParamInt(param, "entityId", 0));

            // Adds the x/z distance times "距离时间系数千分比" / 1000 to the duration; for example, 3000
            // units apart at 200 adds 600.
            if (releEntity != null && this.ExistsParam("距离时间系数千分比"))
            {
                VInt3 relPos = releEntity.GetPos();
                VInt3 curPos = this.bindEntity.GetPos();

                int valueDiv = IntMath.Divide(IntMath.Sqrt((long)Math.Pow(curPos.x - relPos.x, 2)
                      + (long)Math.Pow(curPos.z - relPos.z, 2)) * this.GetInt("距离时间系数千分比"), 1000);

                this.SetLastTime(this.lastTime + valueDiv);
            }
            // When the resist check fails, the minimum time below is not applied.
            if (!ComputeControlRatio(BattleDefine.Attr.dizziness_resist))
            {
                return;
            }

            // "最小时间" only raises the duration; a value of 0 or less is ignored.
            int var = this.GetInt("最小时间");
            if (var > 0 && this.lastTime < var)
            {
                this.SetLastTime(var);
            }
        }
        protected override bool OnExecute()
        {
            bindEntity.SetState(BattleDefine.EntityState.dizziness);
            bool breakSkill = battleCtrl.CheckoutBreakSkill(bindEntity, BattleDefine.EntityState.dizziness);
            var aniName = ConfigUtils.GetParamString(configParam, "播放动作");
            if (string.IsNullOrEmpty(aniName))
            {
                aniName = "stand";
            }
            // Heroes play the animation only when CheckoutBreakSkill returned true, while monsters
            // always do; the name defaults to "stand" when "播放动作" is empty.
            if (bindEntity.IsHero() && breakSkill)
            {
                bindEntity.PlayAnim(aniName);
                bindEntity.SetAnimSpeed(1f);
            }
            else if (bindEntity.IsMonster())
            {
                bindEntity.PlayAnim(aniName);
                bindEntity.SetAnimSpeed(1f);
            }
            return true;
        }
        protected override void OnCancel()
        {
            if (bindEntity.entityData == null || !bindEntity.isValid)
            {
                return;
            }
            // Another stun of the same type keeps the state set.
            if (this.bindEntity.ExistSameTypeBuff(buffId, config.buff_type))
            {
                return;
            }
            bindEntity.ClearState(BattleDefine.EntityState.dizziness);
            bindEntity.PlayAnim("stand");
        }
        protected override void OnDestroy()
        {
            OnCancel();
        }
    }
}
