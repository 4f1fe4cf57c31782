/*
 * Waits for the bound entity to be hit and, once its HP falls to a threshold, removes itself and
 * applies the BUFFID buffs to the entity. 方式 百分比 compares HP against 数值 percent of max HP, and 固定值
 * compares it against 数值 itself.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class RemainHpAddBuffBuff : BuffBase
    {
        string way;
        int value;
        int calValue;//相对数值，添加一个给让的buff时用的数值

        public override void OnAwake()
        {
            way = ConfigUtils.GetParamString(configParam, "方式");
            value = ConfigUtils.GetParamInt(configParam, "数值", 0);
            var param = new BattleEventParam()
            {
                entityId = bindEntity.entityData.id,
                callParam = OnEntityBeAtk
            };
            AddEvent(BattleDefine.Event.entity_be_atk, param );
        }

        protected long OnEntityBeAtk(BattleEventCallParam _param,int eventType)
        {
            long max_hp = bindEntity.GetAttr(BattleDefine.Attr.max_hp);
            long cur_hp = bindEntity.GetAttr(BattleDefine.Attr.hp);
            if (way == "百分比") {
                if (cur_hp > BattleHelper.CalPctValue(max_hp, value)) {
                    return 0;
                }
            } else if (way == "固定值") {
                // Example: 固定值 400 with 500 HP does nothing, and at 400 HP or less the buffs fire.
                // Any other 方式 fires on the first hit.
                if (cur_hp > value) {
                    return 0;
                }
            }

            SetRemove(true);

            var buffs = GetIntList("BUFFID");
            if (buffs == null) {
                buffs = new List<int>();
            }

            var paramDict = new Dictionary<string, object>();
            // entityId and heroId are forwarded from this buff's own param.
            paramDict.Add("entityId", ConfigUtils.GetParamInt(param, "entityId", 0));//光环buff的id发出者
            paramDict.Add("heroId", ConfigUtils.GetParamInt(param, "heroId", 0));//光环buff的id发出者
            paramDict.Add("relCalValue", calValue);

            foreach (var id in buffs) {
                Create(id, bindEntity,paramDict, false);
            }

            return 1;
        }
    }
}
