/*
 * Carries the killed target's id, relId, groupIndex and position for a kill event.
 */
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// 击杀目标事件调用参数
    /// </summary>
    public class BattleEventKillUnitCallParam : BattleEventCallParam
    {
        #region Define

        private int _targetId;

        private int _relId;

        private int _groupIndex;

        private VInt3 _targetPos;

        #endregion

        #region Property

        /// <summary>
        /// The getter never returns null; a null assignment throws InvalidOperationException.
        /// </summary>
        public override int? targetId
        {
            get => _targetId;
            set => _targetId = value.Value;
        }
        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }
        /// <summary>
        /// groupIndex is a plain int with no null case and resets to 0.
        /// </summary>
        public override int groupIndex
        {
            get => _groupIndex;
            set => _groupIndex = value;
        }

        /// <summary>
        /// The position is kept as given; Clear sets it to null, so readers must handle a missing
        /// position.
        /// </summary>
        public override VInt3 targetPos
        {
            get => _targetPos;
            set => _targetPos = value;
        }

        #endregion

        public override void Clear()
        {
            targetId = 0;
            relId = 0;
            groupIndex = 0;
            targetPos = null;
        }
    }
}
