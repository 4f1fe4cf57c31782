/*
 * Hands out int ids for heroes and creatures by packing a group index, a base id and a running
 * counter into one number. Each group-and-base-id pair has its own counter in dicGenerator.
 * InitByGroupIndex sets the counters to 0 for the roles entering the battle, and Generate
 * increments and returns them. Generate also works for pairs that were never initialised, starting
 * their counter at 0.
 */
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    // 战斗联合索引id生成器控制器
    // 1. ×1亿为组前缀
    // 2. ×1千为英雄或生物自己的id前缀
    public class BattleUnionIdGenerateCtrl : Controller
    {
        private int groupIndexPrefix = 100000000;
        private int baseIdPrefix = 1000;
        private Dictionary<int, int> dicGenerator = new Dictionary<int, int>();

        public BattleUnionIdGenerateCtrl(Facade facade) : base(facade)
        {
        }

        public override void OnLuaReload()
        {
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        public override void ResetData()
        {
            dicGenerator.Clear();
        }
        
        public void InitData()
        {
            // Initialises groups 1 and 2. Running this again resets their counters to 0.
            InitByGroupIndex(1);
            InitByGroupIndex(2);
        }

        public void InitByGroupIndex(int groupIndex)
        {
            PrintUtils.LogColorFormat("初始化英雄id生成器,groupIndex[{0}]", groupIndex);

            // Roles for the groupIndex side come from BattleProxy's main and sub role attributes.
            // Roles for the pkGroupIndex side come from BattlePvpProxy's pk role tables.
            if (groupIndex == Facade.GetProxy<BattlePvpProxy>().groupIndex)
            {
                foreach (var item in Facade.GetProxy<BattleProxy>().enterRoleAttr)
                {
                    var roleAttr = item.Value;
                    var keyId = GetBaseIdKey(roleAttr.baseData.base_id, groupIndex);
                    dicGenerator[keyId] = 0;
                }

                foreach (var item in Facade.GetProxy<BattleProxy>().enterRoleSubAttr)
                {
                    var roleAttr = item.Value;
                    var keyId = GetBaseIdKey(roleAttr.baseData.base_id, groupIndex);
                    dicGenerator[keyId] = 0;
                }
            }

            if (groupIndex == Facade.GetProxy<BattlePvpProxy>().pkGroupIndex)
            {
                foreach (var item in Facade.GetProxy<BattlePvpProxy>().pkRoleAttr)
                {
                    var roleAttr = item.Value;
                    var keyId = GetBaseIdKey(roleAttr.baseData.base_id, groupIndex);
                    dicGenerator[keyId] = 0;
                }

                foreach (var item in Facade.GetProxy<BattlePvpProxy>().pkRoleSubAttr)
                {
                    var roleAttr = item.Value;
                    var keyId = GetBaseIdKey(roleAttr.baseData.base_id, groupIndex);
                    dicGenerator[keyId] = 0;
                }
            }
            
            PrintUtils.LogTable("dicGenerator", dicGenerator);
        }

        /// <summary>
        /// The key is groupIndex * 100000000 + baseId * 1000, so group 2 with base id 37 gives
        /// 200037000. Keys stay distinct while base ids stay below 100000 and each counter stays
        /// below 1000.
        /// </summary>
        private int GetBaseIdKey(int heroBaseId, int groupIndex)
        {
            return groupIndex * groupIndexPrefix + heroBaseId * baseIdPrefix;
        }
        
        /// <summary>
        /// Increments the counter, then returns key plus count. The first id for group 2, base 37
        /// is 200037001 and the next is 200037002.
        /// </summary>
        public int Generate(int heroBaseId, int groupIndex)
        {
            int baseIdKey = GetBaseIdKey(heroBaseId, groupIndex);
            int count = dicGenerator.TryGetValue(baseIdKey, out count) ? count : 0;
            count += 1;
            dicGenerator[baseIdKey] = count;
            return baseIdKey + count;
        }
    }
}
