/*
 * Carries the target position, relId, attacker reference and energy-attack flag for the event
 * raised once all of an attacker's tasks end, each kept as plain backing storage.
 */
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// 攻击者所有任务结束事件调用参数
    /// </summary>
    public class BattleEventAtkEntityEndCallParam : BattleEventCallParam
    {
        #region Define

        private VInt3 _targetPos;

        private int _relId;

        private IEntityAble _atkEntity;

        private bool _isEnergyAtk;

        #endregion

        #region Property

        public override VInt3 targetPos
        {
            get => _targetPos;
            set => _targetPos = value;
        }
        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }
        public override IEntityAble atkEntity
        {
            get => _atkEntity;
            set => _atkEntity = value;
        }
        public override bool isEnergyAtk
        {
            get => _isEnergyAtk;
            set => _isEnergyAtk = value;
        }

        #endregion

        public override void Clear()
        {
            // targetPos becomes null rather than a coordinate, and isEnergyAtk becomes false, so a
            // cleared instance describes no attack.
            targetPos = null;
            relId = 0;
            atkEntity = default;
            isEnergyAtk = false;
        }
    }
}
