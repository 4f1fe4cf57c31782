/*
 * Changes an attribute tied to the bound entity's main skill, and to the extra skills that
 * BattleDefine.dicHeroMutiSkills lists for it, for a set number of casts. With 普通属性 configured, it
 * listens to rel_skill and changes an entity attribute once; otherwise it listens to
 * rel_skill_complete and changes a per-skill fixed attribute on every listened skill. All listened
 * skills share one remaining-cast count in listenSkillList: each qualifying cast lowers it, and at
 * zero the change is reverted and the buff removes itself. When BUFFID is set, the change is made
 * by creating, and later removing, those buffs instead.
 */
using Game.Logic;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class SpecChangeAttrBuff : BuffBase
    {
        string way;//方式
        string attrName;
        /// <summary>
        /// Maps a skill ID to its remaining casts; all entries hold the same count.
        /// </summary>
        PrimitiveFifoMap<int, int> listenSkillList;//技能列表
        int mainSkillId;
        /// <summary>
        /// Set from 方式 each time ChangeAttr or CancelChangeAttr runs; any other 方式 keeps the
        /// previous value.
        /// </summary>
        BattleDefine.AttrType attrChangeType;
        BattleEventParam eventParam;
        List<int> buffIds;
        /// <summary>
        /// Quality-to-rate pairs from 品质衰减, applied by FixChangeValue.
        /// </summary>
        Dictionary<int, int> dicQualityFix = new Dictionary<int, int>();
        List<int> aryListenSkill = new List<int>();
        /// <summary>
        /// True for the non-child instance of an overlay buff; that instance neither executes nor
        /// reacts to casts.
        /// </summary>
        bool isNotExecuteLogic;
        bool isBaseAttr;

        public override void OnAwake()
        {
            way = GetString("方式");
            buffIds = GetIntList("BUFFID");
            var attr = GetString("属性");

            attrName = BattleDefine.ConfigAttrName[attr];
            // 默认走特殊
            isBaseAttr = GetString("普通属性") != null;
            // 监听特殊属性
            eventParam = new BattleEventParam
            {
                entityId = bindEntity.entityData.id,
                callParam = OnEvent,
            };
            // Base mode reacts when a cast starts, and skill mode when a cast completes.
            if (isBaseAttr) {
                battleEventCtrl.AddListener(BattleDefine.Event.rel_skill, eventParam);
            }
            else {
                battleEventCtrl.AddListener(BattleDefine.Event.rel_skill_complete, eventParam);
            }

            listenSkillList = new PrimitiveFifoMap<int, int>();
            if (bindEntity.IsHero()) {
                mainSkillId = ((BattleHeroEntity)bindEntity).GetConfigData().main_skillId;
            }
            else if (bindEntity.IsRoleStrategy()) {
                // OnEvent被触发的时候已经是下一个技能了，所以一定是mainSkillId
                mainSkillId = 50001;
                var skill = bindEntity.GetSkillById(mainSkillId);
                if (skill != null && GetString("无视皮肤技") == "是") {
                    skill.SetIgnoreWeaponSkill(true);
                }
            }
            // mainSkillId stays 0 for an entity that is neither a hero nor a role strategy, and
            // this assertion reports that case.
            AssertExUtils.IsTrue(mainSkillId != 0, "雅典娜加速对象没配置技能[{0}]", bindEntity.entityData.baseId);
            var value = GetInt("次数", 0);
            // The main skill and its extra skills all start with 次数 casts; with 次数 0, the first
            // event handled removes the buff.
            listenSkillList.PushBack(mainSkillId, value);

            List<int> heroSkillIds;
            if (BattleDefine.dicHeroMutiSkills.TryGetValue(mainSkillId, out heroSkillIds)) {
                foreach (var skillId in heroSkillIds) {
                    listenSkillList.PushBack(skillId, value);
                }
            }

            if (ExistsParam("品质衰减")) {
                var fixAry = GetInt2DList("品质衰减");
                // Each row is [quality, rate]; a repeated quality keeps the later rate.
                foreach (var ary in fixAry) {
                    dicQualityFix[ary[0]] = ary[1];
                }
            }

            if (ExistsParam("立即重置CD")) {
                // With 立即重置CD present, every listened skill has its cooldown reset at once.
                foreach (var pair in listenSkillList.Items()) {
                    var skillId = pair.Key;
                    this.ResetSkillCoolingTime(skillId);
                }
            }

            if (!isOverlayChild && overlayType == BuffDefine.Overlay.overlay) {
                isNotExecuteLogic = true;
            }
        }

        private void ResetSkillCoolingTime(int skillId)
        {
            var skill = bindEntity.GetSkillById(skillId);
            if (skill != null) {
                // 施放状态需要被打断，否则会一直cd
                if (bindEntity.GetStateInt(BattleDefine.EntityState.rel_skill) == skillId) {
                    skill.RelBreak();
                }
                skill.ResetCoolingTime();
            }
        }

        protected override bool OnExecute()
        {
            if (isNotExecuteLogic) {
                return true;
            }

            // Base mode changes the entity attribute once, keyed to mainSkillId; skill mode
            // changes it on each listened skill.
            if (isBaseAttr) {
                ChangeAttr(mainSkillId);
                return true;
            }

            foreach (var pair in listenSkillList.Items()) {
                var skillId = pair.Key;
                ChangeAttr(skillId);
            }
            return true;
        }

        protected override long OnEvent(BattleEventCallParam _param, int eventType)
        {
            if (isNotExecuteLogic) {
                return 0;
            }

            var skillId = 0;
            if (eventType == BattleDefine.Event.rel_skill)
            {
                skillId = ((BattleEventRelSkillCallParam)_param).skillId;
            }
            else {
                skillId = ((BattleEventRelSkillCompleteCallParam)_param).skillId;
            }
            // Only a cast of a listened skill with casts left counts, and it lowers the shared
            // count on every entry at once.
            var cnt = listenSkillList.Get(skillId);
            if (cnt > 0)
            {
                // The keys are copied first so that Set is not called while Items() is being
                // enumerated.
                aryListenSkill.Clear();
                foreach (var pair in listenSkillList.Items())
                {
                    aryListenSkill.Add(pair.Key);
                }

                foreach (var fixSkillId in aryListenSkill)
                {
                    listenSkillList.Set(fixSkillId, cnt - 1);
                }

                // Example: 次数 2 gives 1 after the first cast and 0 after the second, when the
                // change is reverted.
                if((cnt - 1) <= 0)
                {
                    // Base mode made one change and reverts one; skill mode reverts the change on
                    // every listened skill.
                    if (isBaseAttr) {
                        CancelChangeAttr(skillId);
                    }
                    else {
                        foreach (var pair in listenSkillList.Items()) {
                            CancelChangeAttr(pair.Key);
                        }
                    }
                }
                else if (bindEntity.IsRoleStrategy()) {
                    // OnEvent被触发的时候已经是下一个技能了，所以一定是mainSkillId
                    var mainSkill = bindEntity.GetSkillById(mainSkillId);
                    if (mainSkill != null && GetString("无视皮肤技") == "是") {
                        mainSkill.SetIgnoreWeaponSkill(true);
                    }
                }
            }

            // 全部进入次数后移除
            isRemove = true;
            // This check runs for every handled event, so a buff whose counts are all zero is
            // removed even when the cast was not a listened one.
            foreach (var pair in listenSkillList.Items()) {
                // 还有次数
                if (pair.Value > 0) {
                    isRemove = false;
                    break;
                }
            }
            if (isRemove) {
                SetRemove(true);
            }
            return 0;
        }

        protected void ChangeAttr(int skillId)
        {
            if (buffIds != null) {
                foreach (var id in buffIds) {
                    // Created with no params; CancelChangeAttr later removes them by ID from the
                    // entity.
                    Create(id, bindEntity, null, false);
                }
            }
            else {
                var value = GetInt("数值", 0);
                var curValue = 0;
                if (way == "固定值")
                {
                    curValue = value;
                    attrChangeType = BattleDefine.AttrType.Add;
                }
                else if (way == "百分比")
                {
                    curValue = value;
                    attrChangeType = BattleDefine.AttrType.Mult;
                }
                else
                {
                    curValue = value;
                }

                // Quality scaling runs before the change, and CancelChangeAttr repeats the same
                // calculation so that the revert subtracts the same amount.
                curValue = FixChangeValue(curValue);
                if (isBaseAttr) {
                    bindEntity.ChangeAttr(attrName, curValue, attrChangeType);
                }
                else {
                    bindEntity.ChangeSkillFixAttr(skillId, attrName, curValue, attrChangeType);
                }
            }
        }

        private void CancelChangeAttr(int skillId)
        {
            if (buffIds != null) {
                foreach (var id in buffIds) {
                    // A BUFFID no longer present on the entity is skipped.
                    var cancelBuff = bindEntity.GetBuffById(id);
                    if (cancelBuff != null) {
                        cancelBuff.SetRemove(true);
                    }
                }
            }
            else {
                var value = GetInt("数值", 0);
                var curValue = 0;
                if (way == "固定值")
                {
                    curValue = value;
                    attrChangeType = BattleDefine.AttrType.Add;
                }
                else if (way == "百分比")
                {
                    curValue = value;
                    attrChangeType = BattleDefine.AttrType.Mult;
                }
                else
                {
                    curValue = value;
                }

                curValue = FixChangeValue(curValue);
                if (isBaseAttr) {
                    bindEntity.ChangeAttr(attrName, -curValue, attrChangeType);
                }
                else {
                    bindEntity.ChangeSkillFixAttr(skillId, attrName, -curValue, attrChangeType);
                }
            }
        }

        protected override void OnReset()
        {
            // Base mode applied the change once and reverts only once here.
            if (isBaseAttr) {
                this.CancelChangeAttr(mainSkillId);
            }
            else {
                foreach (var pair in listenSkillList.Items()) {
                    var skillId = pair.Key;
                    CancelChangeAttr(skillId);
                }
            }
        }

        protected override void OnDestroy()
        {
            // The listener removed must be the one added in OnAwake, chosen by the same isBaseAttr
            // check.
            if (eventParam != null)
            {
                if (isBaseAttr) {
                    battleEventCtrl.RemoveListener(BattleDefine.Event.rel_skill, eventParam);
                }
                else {
                    battleEventCtrl.RemoveListener(BattleDefine.Event.rel_skill_complete, eventParam);
                }
                eventParam = null;
            }

            if(listenSkillList != null)
            {
                listenSkillList.Clear();
                listenSkillList = null;
            }

            // An overlay child with 移除标识 lowers that buff's overlayNum by one and removes the buff
            // once the count reaches zero; for example, two children take it from 2 to 0.
            if (isOverlayChild && ExistsParam("移除标识")) {
                var buffId = GetInt("移除标识", 0);
                var buffInfo = bindEntity.GetBuffById(buffId);
                if (buffInfo != null) {
                    buffInfo.overlayNum -= 1;
                    if (buffInfo.overlayNum <= 0) {
                        buffInfo.SetRemove(true);
                    }
                }
            }
        }

        private int FixChangeValue(int changeValue)
        {
            var quality = 0;
            // Only heroes have a quality; other entities use 0, which matches only a 品质衰减 row for
            // quality 0.
            if (bindEntity.IsHero()) {
                quality = ((BattleHeroEntity)bindEntity).GetConfigData().quality;
            }

            int quality2FixRate;
            if (dicQualityFix.TryGetValue(quality, out quality2FixRate)) {
                // Example: rows [[3,50]] scale the value for a hero of quality 3 through
                // CalPctValue(value, 50); other qualities keep the value.
                changeValue = BattleHelper.CalPctValue(changeValue, quality2FixRate);
            }

            return changeValue;
        }
    }
}
