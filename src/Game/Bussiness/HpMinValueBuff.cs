//最后一滴血
//任意承受致死伤害时保留1滴HP
namespace Game.Bussiness
{
    public class HpMinValueBuff : BuffBase
    {
        /// <summary>
        /// Subscribes OnEventBuff to pre_ready_die, keyed by the bound entity's id.
        /// </summary>
        public override void OnAwake()
        {
            BattleEventParam eventParam = new BattleEventParam();
            eventParam.entityId = bindEntity.entityData.id;
            eventParam.callParam = OnEventBuff;
            AddEvent(BattleDefine.Event.pre_ready_die, eventParam);
        }

        public long OnEventBuff(BattleEventCallParam _param, int eventType)
        {
            BattleEventPreReadyDieCallParam param = (BattleEventPreReadyDieCallParam)_param;

            long hp = 0;
            // The amount given to ChangeHp depends on "方式". "固定值" uses "数值" directly. "百分比" takes
            // "数值" as a percentage of base max_hp. Any other mode leaves hp at 0.
            if (ConfigUtils.GetParamString(configParam, "方式") == "固定值")
            {
                hp = ConfigUtils.GetParamInt(configParam, "数值", 0);
            }
            else if (ConfigUtils.GetParamString(configParam, "方式") == "百分比")
            {
                hp = BattleHelper.CalPctValue(bindEntity.GetBaseAttr(BattleDefine.Attr.max_hp), ConfigUtils.GetParamInt(configParam, "数值", 0));
            }

            bindEntity.ChangeHp(hp);
            // Returns 0 in every case; the cast event parameter is not read.
            return 0;
        }

        protected override void OnDestroy()
        {

        }
    }

}
