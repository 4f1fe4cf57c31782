/*
 * Reflects damage back to whatever hits the bound entity. OnAwake subscribes OnEntityBeAtk to this
 * entity's entity_be_atk event and fixes the cap, plus the attack value in attack mode. On each
 * hit the callback computes an amount from the "方式" mode, caps it and sends it to the attacker as
 * buff damage through battleHitResultCtrl. The callback returns 0 on every path.
 */
namespace Game.Bussiness
{
    public class ThornsDmgBuff : BuffBase
    {
        private int calValue;                //计算系数

        private string valueCalType;    //方式

        private long maxValue;       //伤血上限

        public override void OnAwake()
        {
            BattleEventParam eventParam = new BattleEventParam();
            eventParam.entityId = bindEntity.entityData.id;
            eventParam.callParam = OnEntityBeAtk;
            AddEvent(BattleDefine.Event.entity_be_atk, eventParam);

            valueCalType = GetString("方式");

            if (valueCalType == "触发者攻击力百分比")
            {
                // Captured once here, so later changes to the bound entity's physical attack do
                // not change the reflected amount.
                relAttr = bindEntity.GetTotalAttr(BattleDefine.Attr.phy_atk, config.defense_id);
            }

            // First the attribute value described by the "上限" config; 0 means no cap and skips the
            // block below.
            maxValue = BuffValueCal.GetAttrValueByConfig(this, ConfigUtils.GetParamDictionary(configParam, "上限"));

            if (maxValue != 0)
            {
                var ndict = ConfigUtils.GetParamDictionary(configParam, "上限");
                string type = ConfigUtils.GetParamString(ndict, "方式");
                if (type == "固定值")
                {
                    // "固定值" replaces the computed value with "数值" itself, while "百分比" applies the
                    // "数值" percentage to it.
                    maxValue = ConfigUtils.GetParamLong(ndict, "数值");
                }
                else if (type == "百分比")
                {
                    maxValue = BattleHelper.CalPctValue(maxValue,ConfigUtils.GetParamLong(ndict, "数值"));
                }
            }
        }

        protected long OnEntityBeAtk(BattleEventCallParam _param, int eventType)
        {
            var callParam = (BattleEventEntityBeHitCallParam)_param;
            int atkId = callParam.atkId ?? 0;
            // Hits from the bound entity itself are not reflected, so reflected damage cannot
            // trigger itself.
            if (atkId == bindEntity.entityData.id)
            {
                return 0;
            }

            long hpValue = 0;

            // Read from config on every hit.
            int calValue = GetInt("数值");

            BattleBaseEntity entity = battleEntityProxy.GetEntity(atkId);
            if (entity == null)
            {
                if(Game.Logic.DebugUtils.IS_DEBUG)
                    PrintUtils.LogErrorFormat("无法找到Entity[{0}]", atkId);
                return 0;
            }

            if (valueCalType == "触发者攻击力百分比")
            {
                // Uses a percentage of the bound entity's attack captured at awake, not the
                // attacker's attack.
                hpValue = BattleHelper.CalPctValue(relAttr, calValue);
            }
            else if (valueCalType == "剩余血量百分比")
            {
                // boss护盾值不应该直接计算进去
                if (FindEntityUtils.IsBossOrElite(entity))
                {
                    hpValue = 0;
                }
                else
                {
                    // Uses a percentage of the attacker's current hp. Any other mode leaves
                    // hpValue at 0, which returns without damage below.
                    hpValue = BattleHelper.CalPctValue(entity.GetAttr(BattleDefine.Attr.hp), calValue);
                }
                
            }

            string dmgType = GetString("属性类型");
            BattleDefine.HeroDmgType dmgAttrType = string.IsNullOrEmpty(dmgType) ? BattleDefine.HeroDmgType.none : BattleDefine.HeroDmgNameToType[dmgType];
            // Hero attackers get no reflected damage.
            if (entity != null && entity.IsHero())
            {
                return 0;
            }

            if (hpValue == 0)
            {
                return 0;
            }

            // For example, 800 against a cap of 500 deals 500.
            if (maxValue != 0 && hpValue > maxValue)
                hpValue = maxValue;

            BattleHitParam hitParam = new BattleHitParam();
            hitParam.buffId = buffId;
            hitParam.resultValue = hpValue;
            hitParam.dmgAttrType = dmgAttrType;

            string dmgShow = GetString("伤害飘字");
            hitParam.dmgShow = string.IsNullOrEmpty(dmgShow) ? BattleDefine.DmgShow.none : BuffDefine.DmgShowIndex[dmgShow];
            hitParam.groupIndex = bindEntity.entityData.groupIndex;

            // The bound entity is the source and the attacker is the target; AddExecNum then
            // counts the trigger.
            battleHitResultCtrl.HitResult(bindEntity.entityData.id, atkId, BattleDefine.HitType.buff, hitParam);
            AddExecNum();

            return 0;
        }

        protected override void OnDestroy()
        {
        }
    }
}
