/*
 * Records a monster special attribute on the bound MonsterEntityData when executed. On destroy it
 * removes that same record, but only when "移除还原" is set and a battle is running. OnAwake builds
 * the ScSpecAttr once: "参数" fills args when it is an int array, or dicArgs when it is a dictionary
 * (an empty one if the read gives null). Any other shape fills neither and logs an error. No
 * skills or passives are touched.
 */
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class AddMonsterSpecialAttributeBuff : BuffBase
    {
        bool isExcute = false;
        ScSpecAttr specialAttr;
        public override void OnAwake()
        {
            var way = GetString("方式");
            var targets = GetIntList("目标");

            int type = BattleHeroSpecialAttributeCtrl.NameToId[way];
            specialAttr = new ScSpecAttr();
            specialAttr.way = type;
            specialAttr.target = targets?.ToArray();
            specialAttr.value = GetInt("数值");

            // When "参数" is absent, both args and dicArgs keep their defaults.
            if (configParam.TryGetValue("参数", out var result))
            {
                if (result.IsArrayInt())
                    specialAttr.args = ConfigUtils.GetParamIntArray(configParam, "参数");
                else if (result.IsDictionary())
                    specialAttr.dicArgs = ConfigUtils.GetParamDictionary(configParam, "参数") ?? new Dictionary<string, object>();
                else
                    PrintUtils.LogErrorFormat("[参数]的类型是[{0}]，具体查看DynamicValueType");
            }
            specialAttr.lev_up_val_ratio = new int[0];
        }

        protected override bool OnExecute()
        {
            // The list is created on first use so that the first buff on a monster can add to it.
            // Later buffs append to the same list.
            MonsterEntityData entity = bindEntity.entityData as MonsterEntityData;
            if (entity.specialAttr == null)
            {
                entity.specialAttr = new List<ScSpecAttr>();
            }
            entity.specialAttr.Add(specialAttr);
            isExcute = true;
            return true;
        }

        protected override void OnDestroy()
        {
            if (!isExcute)
            {
                return;
            }
            //固定秒数的，检查buff立刻移除没有意义，无需做还原操作
            if (!battleProxy.IsBattle())
            {
                return;
            }
            if (ExistsParam("移除还原"))
            {
                // Removes only the first entry that is reference-equal to this buff's record,
                // matching the single add in OnExecute.
                for (int i = 0; i < bindEntity.entityData.specialAttr.Count; i++)
                {
                    if (bindEntity.entityData.specialAttr[i] == specialAttr)
                    {
                        bindEntity.entityData.specialAttr.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        protected override void OnReset()
        {
        }
    }
}
