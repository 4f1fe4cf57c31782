/*
 * Holds the numbers behind a change to skill damage as plain backing fields behind the nullable
 * and non-nullable overrides of BattleEventCallParam. Values go in through the property setters.
 * BuildDict copies all fourteen fields into a new dictionary keyed by property name, and Clear
 * writes zero or the enum default back into each one.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// 改变技能伤害事件调用参数
    /// </summary>
    public class BattleEventAmplifySkillDmgCallParam : BattleEventCallParam
    {
        #region Data

        private int _relId;

        private int _targetId;

        private int _srcDmgValue;

        /// <summary>
        /// Damage is held as a long while the source and current damage are int, so the long?
        /// override can carry values beyond the int range.
        /// </summary>
        private long _dmgValue;

        private int _curDmgValue;

        private int _skillId;

        private int _fixValue;

        private int _hitNum;

        private int _addNum;

        private int _entityId;

        private BattleDefine.DmgType _dmgType;

        private BattleDefine.DmgShow _dmgShow;

        private int _dmgScaleLevel;

        private int _directRelId;
        #endregion

        #region Property
        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        /// <summary>
        /// Nullable override over a non-nullable field: the getter never returns null, and
        /// assigning null throws InvalidOperationException through value.Value; every int?, long?
        /// and enum? property in this class follows the same pattern.
        /// </summary>
        public override int? targetId
        {
            get => _targetId;
            set => _targetId = value.Value;
        }
        public override int? srcDmgValue
        {
            get => _srcDmgValue;
            set => _srcDmgValue = value.Value;
        }
        public override long? dmgValue
        {
            get => _dmgValue;
            set => _dmgValue = value.Value;
        }
        public override int? curDmgValue
        {
            get => _curDmgValue;
            set => _curDmgValue = value.Value;
        }
        public override int skillId
        {
            get => _skillId;
            set => _skillId = value;
        }
        public override int? fixValue
        {
            get => _fixValue;
            set => _fixValue = value.Value;
        }
        public override int? hitNum
        {
            get => _hitNum;
            set => _hitNum = value.Value;
        }
        public override int? addNum
        {
            set => _addNum = value.Value;
            get => _addNum;
        }
        public override int entityId
        {
            get => _entityId;
            set => _entityId = value;
        }
        public override BattleDefine.DmgType? dmgType
        {
            get => _dmgType;
            set => _dmgType = value.Value;
        }
        public override BattleDefine.DmgShow? dmgShow
        {
            get => _dmgShow;
            set => _dmgShow = value.Value;
        }
        public override int? dmgScaleLevel
        {
            get => _dmgScaleLevel;
            set => _dmgScaleLevel = value.Value;
        }
        public override int directRelId
        {
            get => _directRelId;
            set => _directRelId = value;
        }
        #endregion

        /// <summary>
        /// Builds a new dictionary on each call; the nullable getters always hold a value, so each
        /// entry boxes the underlying int, long or enum, e.g. targetId 7 is stored as a boxed int
        /// 7, never as null.
        /// </summary>
        public override Dictionary<string, object> BuildDict()
        {
            return new Dictionary<string, object>
            {
                ["relId"] = relId,
                ["targetId"] = targetId,
                ["srcDmgValue"] = srcDmgValue,
                ["dmgValue"] = dmgValue,
                ["curDmgValue"] = curDmgValue,
                ["skillId"] = skillId,
                ["fixValue"] = fixValue,
                ["hitNum"] = hitNum,
                ["addNum"] = addNum,
                ["entityId"] = entityId,
                ["dmgType"] = dmgType,
                ["dmgShow"] = dmgShow,
                ["dmgScaleLevel"] = dmgScaleLevel,
                ["directRelId"] = directRelId,
            };
        }

        /// <summary>
        /// Resets through the setters, so the nullable properties receive non-null literals;
        /// afterwards a reader cannot tell an unset id from an id of 0.
        /// </summary>
        public override void Clear()
        {
            relId = 0;
            targetId = 0;
            srcDmgValue = 0;
            dmgValue = 0;
            curDmgValue = 0;
            skillId = 0;
            fixValue = 0;
            hitNum = 0;
            addNum = 0;
            entityId = 0;
            dmgType = default(BattleDefine.DmgType);
            dmgShow = default(BattleDefine.DmgShow);
            dmgScaleLevel = 0;
            directRelId = 0;
        }
    }
}
