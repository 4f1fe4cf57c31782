/*
 * Holds one hero's battle state and copies it through Clone. Value fields are assigned directly.
 * baseData and the skill objects are copied through their own Clone, the two int dictionaries
 * through CloneUtils.Copytab, and states into a new dictionary whose values are the same object
 * references as in the original. config is shared by reference between original and copy. A null
 * source collection or object stays null in the copy rather than becoming empty.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using static Game.Bussiness.HeroEnum;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    //英雄属性
    public class BattleHeroAttr : ICloneable
    {
        public int baseId;
        public HeroInfo config;
        public bool isBattle;
        public bool isBattleDie;
        public bool disablePlace;
        public bool isReadyBattle;
        public bool isDieCooling;
        public bool isDieCoolingMark;
        public int maxCoolingTime;
        public int coolingTime;
        public int lastTime;
        public ScArenaHeroInfo baseData;
        public int placeCount;
        public Dictionary<string, int> attrDict;
        public int cost;
        public int cd;
        public int lastHp;
        public Dictionary<int, int> skillLevs;
        public int equipNum;
        public Dictionary<ExitBattleState, object> states;
        public int maskStatus;
        public bool isAssist;
        public int battleNum;
        public int step;
        /// <summary>
        /// Starts false, while conditionPass starts true.
        /// </summary>
        public bool hasPlaySound = false;
        public Nature nature;
        public int groupIndex;
        public int unionId;
        public bool removed;
        public bool isSummon;
        public bool conditionPass = true;
        public bool prepareMerge;
        public List<ScSkillBase> canUpgradeSkills;
        public ScSkillBase skill;
        public ScSkillBase normalAtkSkill;
        public bool canReplace = false;

        /// <summary>
        /// Returns object, so callers cast the result back to BattleHeroAttr. Every field is
        /// carried over except equipNum, and a newly added field must be assigned here or the copy
        /// gets its default.
        /// </summary>
        public object Clone()
        {
            BattleHeroAttr copyDataAttr = new BattleHeroAttr();
            copyDataAttr.baseId = this.baseId;
            copyDataAttr.config = this.config;
            copyDataAttr.isBattle = this.isBattle;
            copyDataAttr.isBattleDie = this.isBattleDie;
            copyDataAttr.disablePlace = this.disablePlace;
            copyDataAttr.isReadyBattle = this.isReadyBattle;
            copyDataAttr.isDieCooling = this.isDieCooling;
            copyDataAttr.isDieCoolingMark = this.isDieCoolingMark;
            copyDataAttr.maxCoolingTime = this.maxCoolingTime;
            copyDataAttr.coolingTime = this.coolingTime;
            copyDataAttr.lastTime = this.lastTime;
            if (this.baseData != null)
            {
                copyDataAttr.baseData = (ScArenaHeroInfo)this.baseData.Clone();
            }
            copyDataAttr.placeCount = this.placeCount;
            if (this.attrDict != null)
            {
                copyDataAttr.attrDict = CloneUtils.Copytab(this.attrDict);
            }
            copyDataAttr.cost = this.cost;
            copyDataAttr.cd = this.cd;
            copyDataAttr.lastHp = this.lastHp;
            if (this.skillLevs != null)
            {
                copyDataAttr.skillLevs = CloneUtils.Copytab(this.skillLevs);
            }
            // The copy always starts with equipNum 0, whatever the source holds.
            copyDataAttr.equipNum = 0;
            if (this.states != null)
            {
                // states is copied into a new dictionary, so adding or removing states on one
                // instance does not reach the other.
                copyDataAttr.states = new Dictionary<ExitBattleState, object>(this.states);
            }
            copyDataAttr.maskStatus = this.maskStatus;
            copyDataAttr.isAssist = this.isAssist;
            copyDataAttr.conditionPass = this.conditionPass;
            copyDataAttr.battleNum = this.battleNum;
            copyDataAttr.step = this.step;
            copyDataAttr.hasPlaySound = this.hasPlaySound;
            copyDataAttr.nature = this.nature;
            copyDataAttr.groupIndex = this.groupIndex;
            copyDataAttr.unionId = this.unionId;
            copyDataAttr.removed = this.removed;
            copyDataAttr.isSummon = this.isSummon;
            copyDataAttr.prepareMerge = this.prepareMerge;
            // Each list entry is cloned one by one into a new list. A null entry in the source
            // list throws NullReferenceException at item.Clone().
            if (this.canUpgradeSkills != null)
            {
                copyDataAttr.canUpgradeSkills = new List<ScSkillBase>();
                foreach(var item in canUpgradeSkills)
                {
                    copyDataAttr.canUpgradeSkills.Add((ScSkillBase)item.Clone());
                }
            }
            // skill and normalAtkSkill are cloned separately. If both fields point to the same
            // object, the copy holds two distinct objects.
            if(this.skill != null)
            {
                copyDataAttr.skill = (ScSkillBase)this.skill.Clone();
            }
            if (this.normalAtkSkill != null)
            {
                copyDataAttr.normalAtkSkill = (ScSkillBase)this.normalAtkSkill.Clone();
            }
            copyDataAttr.canReplace = this.canReplace;
            return copyDataAttr;
        }
    }
}
