/*
 * Creates virtual heroes from a linked hero's role attribute. OnAwake caches the Godzilla flag,
 * the buff ids and the skill factor pairs; OnExecute uses them. In Godzilla mode it creates one
 * hidden-bone, shadowless entity per value of a fixed pair. Each is marked red Godzilla, given
 * factor replacements and buffs, and registered with the data proxy. Otherwise one virtual hero is
 * created at the group's strategy grid and registered as the combo hero for the main and linked
 * hero ids.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// 创建可战斗英雄
    /// </summary>
    public class CreateVirtualComboHeroEvent : EventBase
    {
        /// <summary>
        /// Fixed value pairs passed to CreateVirtualHero in Godzilla mode; int2 and int3 hold the
        /// same two values in opposite order for cooperate groups 1 and 2.
        /// </summary>
        private static int[] int1 = new int[] { 48, 42 };
        private static int[] int2 = new int[] { 98, 108 };
        private static int[] int3 = new int[] { 108, 98 };

        private bool isGodzilla;
        private List<int> buffIds;
        private List<List<int>> skillReplaceDmgFactor;

        public override void OnAwake()
        {
            // Godzilla mode turns on only when "哥斯拉大招" equals "是" exactly.
            isGodzilla = (GetString("哥斯拉大招") == "是");
            buffIds = GetIntList("BuffID");
            skillReplaceDmgFactor = GetInt2DList("替换技能系数");
        }

        protected override OptResult OnExecute()
        {
            int skillHeroId = GetInt("主英雄ID", 0);
            int heroId = GetInt("联动英雄ID", 0);
            var attr = battleProxy.GetGroupIndexRoleAttrByBaseId(groupIndex, heroId);
            if (isGodzilla)
            {
                int[] baseIds = int1;
                // Outside cooperate mode, or for a group other than 1 or 2, the int1 pair is used.
                if (battleProxy.IsCooperate())
                {
                    //合作特殊处理先这样，后面可扩展一个条件
                    if (groupIndex == 1)
                    {
                        baseIds = int2;
                    }
                    else if (groupIndex == 2)
                    {
                        baseIds = int3;
                    }
                }
                foreach (var _baseId in baseIds)
                {
                    BattleHeroEntity entity = battleFrameActionCtrl.CreateVirtualHero(attr, groupIndex, _baseId, true);
                    entity.SetActive(true);
                    entity.HideBone();
                    entity.HideShadow();
                    entity.GetEntityData().isRedGodzilla = true;
                    if (skillReplaceDmgFactor != null)
                    {
                        // Each inner list is read as a pair, skill then factor, so it needs at
                        // least two entries.
                        foreach (var skill in skillReplaceDmgFactor)
                        {
                            entity.ChangeSkillReplaceDmgFactor(skill[0], skill[1]);
                        }
                    }
                    if (buffIds != null)
                    {
                        foreach (var buffId in buffIds)
                        {
                            BuffBase.Create(buffId, entity);
                        }
                    }
                    battleDataProxy.AddGodzillaEntity(groupIndex, entity);
                }
            }
            else
            {
                //格子后续可以传个int, pvp这边也有虚拟英雄所以统一判断
                int grid = battleEnterCtrl.GetRoleStrategyGrid(groupIndex);
                // The last argument, false, is the flag that is true in the Godzilla branch.
                BattleHeroEntity entity = battleFrameActionCtrl.CreateVirtualHero(attr, groupIndex, grid, false);
                battlePvpProxy.SetComboHero(groupIndex, skillHeroId, heroId, entity);
            }
            return OptResult.True;
        }
    }
}
