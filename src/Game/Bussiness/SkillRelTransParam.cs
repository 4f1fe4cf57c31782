/*
 * Bundles per-release skill parameters in a value type and fills them from a string-keyed
 * dictionary through ConfigUtils; since it is a struct, each assignment or pass by value produces
 * its own copy.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public struct SkillRelTransParam
    {
        public bool isEnergyAtk;
        public int splitId;
        public int triggerSkillId;
        public int finalDmgRatio;
        public bool isUpHeroStep;
        public int targetStep;
        public int baseId;
        public int targetId;
        public int heroId;
        public int relFrame;
        public int lifePercent;
        public int defenseId;
        public int venomCrit;
        public int fixRangeSize;
        public int delayShowTime;
        public int fireBoomCount;

        /// <summary>
        /// Each int field is read under its own key with an explicit fallback of 0, while the two
        /// bool fields go through GetParamBool with no fallback argument; keys other than these
        /// sixteen are not read.
        /// </summary>
        public static SkillRelTransParam CreateFromDictionary(Dictionary<string, object> dict)
        {
            return new SkillRelTransParam
            {
                isEnergyAtk = ConfigUtils.GetParamBool(dict, "isEnergyAtk"),
                splitId = ConfigUtils.GetParamInt(dict, "splitId", 0),
                triggerSkillId = ConfigUtils.GetParamInt(dict, "triggerSkillId", 0),
                finalDmgRatio = ConfigUtils.GetParamInt(dict, "finalDmgRatio", 0),
                isUpHeroStep = ConfigUtils.GetParamBool(dict, "isUpHeroStep"),
                targetStep = ConfigUtils.GetParamInt(dict, "targetStep", 0),
                baseId = ConfigUtils.GetParamInt(dict, "baseId", 0),
                targetId = ConfigUtils.GetParamInt(dict, "targetId", 0),
                heroId = ConfigUtils.GetParamInt(dict, "heroId", 0),
                relFrame = ConfigUtils.GetParamInt(dict, "relFrame", 0),
                lifePercent = ConfigUtils.GetParamInt(dict, "lifePercent", 0),
                defenseId = ConfigUtils.GetParamInt(dict, "defenseId", 0),
                venomCrit = ConfigUtils.GetParamInt(dict, "venomCrit", 0),
                fixRangeSize = ConfigUtils.GetParamInt(dict, "fixRangeSize", 0),
                delayShowTime = ConfigUtils.GetParamInt(dict, "delayShowTime", 0),
                fireBoomCount = ConfigUtils.GetParamInt(dict, "fireBoomCount", 0)
            };
        }
    }
}
