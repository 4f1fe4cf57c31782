/*
 * Places a hero onto battlefield grids in mid-battle, for either side. OnExecute resolves the
 * target group, then the hero's base id (directly or through the rogue config), maps it to a hero
 * id through battleProxy for the own side or battlePvpProxy for the opposing side, and submits one
 * PlaceRoleIntegrateFrameAction per grid to battleFrameActionCtrl.
 */
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;


namespace Game.Bussiness
{
    // 放置英雄到战场
    // 放置的英雄是已上场双方英雄
    public class PlaceHeroEvent : EventBase
    {
        protected override void OnLuaReload() {
            base.OnLuaReload();
        }
        
        protected override OptResult OnExecute()
        {
            // When 分组 is neither value, groupIntdex and heroId stay 0 and the assert below fires.
            int heroBaseId = 0, groupIntdex = 0, heroId = 0;
            List<int> gridList = GetIntList("格子"); // 格子列表
            int star = GetInt("星级", 0);
            string group = GetString("分组"); // 己方、对方
            // 根据不同条件确定groupIndex
            if (group == "己方")
            {
                groupIntdex = battlePvpProxy.groupIndex; // 己方可上阵的单位 是己方已上阵且buff存在的单位
            }
            else if (group == "对方")
            {
                // The opposing group is the other of player_1 and player_2; any own index other
                // than player_1 maps to player_1.
                groupIntdex = battlePvpProxy.groupIndex == BattleDefine.GroupIndex.player_1
                    ? BattleDefine.GroupIndex.player_2
                    : BattleDefine.GroupIndex.player_1;
            }

            // The literal 肉鸽英雄ID selects the hero from the current rogue config instead of a
            // numeric id.
            if (TryGetString("英雄ID") == "肉鸽英雄ID")
            {
                RogueInfo rogueInfo = battleRogueCtrl.GetRogueConfig(rogueId);
                if (null != rogueInfo)
                {
                    heroBaseId = rogueInfo.hero_id;
                    if (heroBaseId == 0)
                    {
                        if (ConfigUtils.ExistsParam(rogueInfo.battle_info_param,
                                "英雄序号"))
                        {
                            // 英雄序号从1开始计数
                            int heroIndex = ConfigUtils.GetParamInt(rogueInfo.battle_info_param,
                                "英雄序号", 0);
                            List<ScArenaHeroInfo> roleHeroList;
                            if (battlePvpProxy.roleHeroList.TryGetValue(groupIntdex, out roleHeroList))
                            {
                                // 英雄序号 counts from 1, so 2 reads roleHeroList[1]; without a list
                                // for the group, heroBaseId stays 0.
                                heroBaseId = roleHeroList[heroIndex - 1].base_id;
                            }
                        }
                    }
                }
            }
            else
            {
                heroBaseId = GetInt("英雄ID", 0);
            }
            if (group == "己方")
            {
                heroId = battleProxy.GetHeroIdByBaseId(heroBaseId);
            }
            else if (group == "对方")
            {
                heroId = battlePvpProxy.GetHeroIdByBaseId(heroBaseId);
            }
            AssertExUtils.IsTrue(heroId > 0, "PlaceHeroEvent上阵了不存在的英雄 关卡ID.{0} 英雄ID.{1} groupIndex.{2}", battleProxy.levelId, heroBaseId, groupIntdex);
            // Only a missing 格子 list triggers random placement; an empty list places nothing.
            if (gridList == null)
            {
                int grid = battleFrameActionCtrl.GetRandomAvailablePlaceGrid(groupIntdex);
                // Grid 0 means no free grid: the hero is only added to prepare data with count 1,
                // and no action is created.
                if (grid != 0)
                    gridList = new List<int>() { grid };
                else
                {
                    // 方便其他事件直接检测到与该英雄配置相对应的英雄数量变更
                    battleProxy.ChangePrepareHeroData(groupIntdex, heroBaseId, star, 1);
                    return OptResult.True;
                }
            }
            // Each grid gets its own action with the same hero id, star and buffs.
            foreach (int grid in gridList)
            {
                PlaceRoleIntegrateFrameAction action = new PlaceRoleIntegrateFrameAction();
                action.groupIndex = groupIntdex;
                action.heroId = heroId;
                action.grid = grid;
                action.isPlaceBattleing = true; // 放置标记为战斗中放置
                action.step = star;
                action.drawSource = (int)BattleDefine.HeroSource.Unknow; // 战斗中放置，视为非抽上来的，同BattlePlaceHeroAction
                if (TryGetString("类型") == "抽取")
                {
                    action.drawSource = (int)BattleDefine.HeroSource.Draw;
                }
                action.buffId = GetInt("BUFFID", 0);
                action.buffId2 = GetInt("BUFFID2", 0);
                battleFrameActionCtrl.PlaceRoleIntegrate(action);
           }
            return OptResult.True;
        }
    }
}
