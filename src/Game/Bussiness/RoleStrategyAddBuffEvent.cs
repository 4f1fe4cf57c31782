/*
 * Grants the group's role strategy entity a configured set of buffs from three paths: OnExecute, a
 * shield break, or a support hero's skill release, with the last two each capped at a configured
 * count. HandleOne does the work for all three paths. It may reset the cooldown of role skill
 * 50001, scales the buff amount by four-star support heroes and, for support triggers, by a
 * percentage. It then creates the buffs, buffs the rampart center entity, reports the rampart
 * strategy release, plays a sound and notifies the UI. lastIsSupportTrigger carries state between
 * calls, so a normal trigger that follows a support trigger first removes the buffs of the same
 * ids.
 */
using System.Collections.Generic;
using static Game.Bussiness.BattleDefine;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class RoleStrategyAddBuffEvent : EventBase
    {
        private int buffId; // 中间机关BUFFID
        private int roleRelNormalProb; // 国王普攻百分比概率
        private int hitShieldMax; // 击破护盾触发次数
        private int supportBigMax; // 辅助大招触发次数
        private int maxStarIncrease; // 每个4星辅助恢复加成百分比
        private int value; // 数值
        private int supportAddPercent; // 辅助大招回血百分比
        private int soundId; // 触发时音效
        
        /// <summary>
        /// Shield breaks seen so far. It keeps counting past hitShieldMax, so only the first
        /// hitShieldMax breaks trigger.
        /// </summary>
        private int hitCount; 
        /// <summary>
        /// Null means the support trigger is not configured; OnRelSkillEvent ignores skill releases
        /// while it is null.
        /// </summary>
        private int? supportBigCount;
        private bool isSingleTower; // 是否单机爬塔
        private bool lastIsSupportTrigger; // 上一次是否辅助大招触发
        
        public override void OnAwake()
        {
            // Storing the id in param lets this method and HandleOne read it from one place.
            // triggerEnergy comes from the defense table entry of that id.
            if (ExistsParams("城防ID"))
            {
                param["defenseId"] = GetInt("城防ID");
                isRampartStrategyRel = true;
                triggerEnergy = DT.DefenseData.data_get_defense_base[ConfigUtils.GetParamInt(param, "defenseId")].weapon_skin_trigger_energy;
            }

            int defenseId = ConfigUtils.GetParamInt(param, "defenseId");
            
            buffId = GetInt("中间机关BUFFID", 0);
            roleRelNormalProb = GetInt("国王普攻百分比概率", 0);
            hitShieldMax = GetInt("击破护盾触发次数", 0);
            supportBigMax = GetInt("辅助大招触发次数", 0);
            maxStarIncrease = GetInt("每个4星辅助恢复加成百分比", 0);
            value = GetInt("数值", 0);
            supportAddPercent = GetInt("辅助大招回血百分比", 0);
            soundId = GetInt("触发音效", 0);

            
            
            // 击破护盾触发
            if (hitShieldMax != 0)
            {
                // The shield break listener is registered only when a break cap is configured.
                hitCount = 0;
                BattleEventParam param = new BattleEventParam();
                param.groupIndex = groupIndex;
                param.callParam = OnShieldChangeEvent;
                AddEvent(BattleDefine.Event.base_shield_change, param);
            }
            // 辅助大招触发
            if (supportBigMax != 0)
            {
                // Setting a non-null count is what arms OnRelSkillEvent.
                supportBigCount = 0;
                BattleEventParam param = new BattleEventParam();
                param.entityId = 0;
                param.skillId = -2;
                param.callParam = OnRelSkillEvent;
                AddEvent(BattleDefine.Event.rel_skill, param);
            }

            // Single tower mode only counts when a defense id is set.
            isSingleTower = battleProxy.IsSingleTower() && defenseId != 0;
            // For defense 1003 with inherited tower data, intervalTime is taken from key 1 of that
            // data, defaulting to 0.
            if (isSingleTower && defenseId == 1003 &&
                battleTowerCtrl.towerInheritData.TryGetValue(defenseId, out var data))
            {
                var dict = data.GetIntLongDictionary();
                intervalTime = (int)ConfigUtils.GetParamLong(dict, 1, 0);
            }
        }

        private long OnShieldChangeEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventBaseShieldChangeCallParam eventData = (BattleEventBaseShieldChangeCallParam)_param;
            // Only a drop that leaves the shield at or below zero counts as a break. With
            // hitShieldMax 2, the first two breaks call HandleOne and the third is ignored.
            if (hitShieldMax != 0 && eventData.diff < 0 && eventData.value <= 0)
            {
                hitCount++;
                if (hitCount <= hitShieldMax)
                {
                    HandleOne();
                }
            }

            return 1;
        }

        private long OnRelSkillEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventRelSkillCallParam eventData = (BattleEventRelSkillCallParam)_param;
            if (supportBigCount != null)
            {
                // Every released skill arrives here; only entities that exist and report IsSupport
                // advance the count.
                var entity = battleEntityProxy.GetEntity(eventData.relId);
                if (entity != null && entity.IsSupport())
                {
                    supportBigCount++;
                    if (supportBigCount <= supportBigMax)
                    {
                        HandleOne(true);
                    }
                }
            }

            return 1;
        }
        
        protected override OptResult OnExecute()
        {
            // Group index 0 does nothing and reports False.
            if (groupIndex == 0)
                return OptResult.False;

            HandleOne();
            return OptResult.True;
        }


        private bool HandleOne(bool isSupportTrigger = false)
        {
            int defenseId = ConfigUtils.GetParamInt(param, "defenseId");
            BattleRoleStrategyEntity roleEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);

            // On a successful ProbPctValue roll against roleRelNormalProb, role skill 50001, if
            // present, is set to ignore the weapon skill and has its cooldown reset.
            if (roleRelNormalProb != 0 && BattleHelper.ProbPctValue(roleRelNormalProb))
            {
                GeometryEntitySkill geometrySkill = roleEntity.GetSkillById(50001);
                if (geometrySkill != null)
                {
                    geometrySkill.SetIgnoreWeaponSkill(true);
                    geometrySkill.ResetCoolingTime();
                }
            }
            
            int theValue = value;
            if (maxStarIncrease != 0)
            {
                int starCount = 0;
                List<BattleHeroEntity> list = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, list, 0, false);
                foreach (var heroEntity in list)
                {
                    if (heroEntity.entityData.step == 4 && heroEntity.IsSupport())
                    {
                        starCount++;
                    }
                }
                FindHeroEntityPool.Release(list);

                if (starCount > 0)
                {
                    // Each four-star support hero of the group adds maxStarIncrease to the
                    // percentage. With value 100, maxStarIncrease 10 and two such heroes,
                    // CalPctValue(100, 20) is added to the base.
                    theValue += BattleHelper.CalPctValue(theValue, maxStarIncrease * starCount);
                }
            }
            if (isSupportTrigger && ExistsParams("辅助大招回血百分比"))
            {
                // Support triggers scale the amount by supportAddPercent, e.g. 120 * 50 / 100 =
                // 60. The check is on the parameter being present, so a configured 0 gives 0.
                theValue = IntMath.Divide(theValue * supportAddPercent, 100);
            }
            
            // 删除上一个同类效果的buff
            bool boo = false;
            // Old buffs are removed only when the previous call was a support trigger and this one
            // is not; every other sequence creates the new buffs without removing any.
            if (lastIsSupportTrigger && !isSupportTrigger)
            {
                boo = true;
            }
            // Each BUFFID entry is created with addNum set to the computed amount and addLastTime
            // from param, defaulting to 0.
            foreach (var buefId1 in GetIntList("BUFFID"))
            {
                if (boo)
                {
                    // 删除上一个同名BUFF
                    BuffBase oldBuff = roleEntity.GetBuffById(buefId1);
                    if (oldBuff != null)
                    {
                        oldBuff.SetRemove(true);
                    }
                }
                // 新增BUFF
                BuffBase.Create(buefId1, roleEntity, new Dictionary<string, object>()
                {
                    ["addNum"] = theValue,
                    ["addLastTime"] =
                        ConfigUtils.GetParamInt(param, "addLastTime", 0),
                });
            }

            // 加特效
            BattleBaseEntity middleEntity = battlePvpProxy.GetRampartCenterEntity(groupIndex);
            // The center entity buff is added only when a center buff id is configured and this
            // group has a center entity.
            if (buffId != 0 && middleEntity != null)
            {
                BuffBase.Create(buffId, middleEntity, null);
            }
            
            // Set only when 城防ID was configured in OnAwake.
            if (isRampartStrategyRel)
            {
                battleEventCtrl.OnRampartStrategyRel(defenseId, groupIndex, triggerEnergy);
            }

            if (soundId != 0)
            {
                // The sound plays only when battlePvpProxy allows it for this group and sound id.
                bool pveCanPlaySound = battlePvpProxy.IsPlaySound(groupIndex, soundId);
                if(pveCanPlaySound)
                    CSSoundManager.Instance.PlaySkill(soundId, false, true, false);
            }
            FlyRampartSkillData flyData = new FlyRampartSkillData()
            {
                groupIndex = groupIndex,
                defenseId = defenseId
            };

            // The UI notice goes out on every call, carrying the group and the defense id read
            // above.
            battleFacade.NotifyEvent("ShowFlyRampartSkillItem", flyData);
            
            // Recorded last, so the next call can tell whether it follows a support trigger.
            lastIsSupportTrigger = isSupportTrigger;
            // Always returns true, so callers get no failure signal from this method.
            return true;
        }
    }
}
