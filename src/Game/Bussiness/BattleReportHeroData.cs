/*
 * Plain data record of one hero's results in a battle report: level, damage and its share, rogue
 * count, per-star hero counts and per-skill use counts.
 */
using System.Collections.Generic;
using LitJson;

namespace Game.Bussiness
{
    public class BattleReportHeroData
    {
        // 英雄id
        public int baseId;
        // 昵称
        public string name;
        // 英雄等级
        public int level;
        // 伤害值
        public long damageValue;
        // 伤害占比
        public float damageRatio;
        // 流浪武将数量
        public int rogueNum;
        // 不同星级英雄的数量
        public OneBasedList<int> dicStarHeroNum;
        // 技能id+使用次数
        public Dictionary<int, int> dicSkillIdUseNum;
    }
}
