/*
 * Changes one side's wall life by a configured amount each time the buff executes. OnAwake
 * resolves the target group, whether it is the local side, the amount and the display options.
 * OnExecute passes positive amounts through the heal modifiers, then applies the change through
 * battlePvpCtrl and shows the effect and text. For repeating buffs, OnUpdate holds the interval
 * timer while the wall is at full life.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 改变城墙血量buff
    /// </summary>
    public class ChangeStationHpBuff : BuffBase
    {
        bool isSelf;
        int value;

        bool isCheckRecover;
        bool isShowText;

        public override void OnAwake()
        {
            // A "groupIndex" param of 0 means none was given, so the bound entity's own group is
            // used.
            groupIndex = ConfigUtils.GetParamInt(param, "groupIndex");
            if (groupIndex == 0)
            {
                groupIndex = bindEntity.entityData.groupIndex;
            }
            isSelf = battlePvpProxy.IsMe(groupIndex);

            effectId = GetInt("特效ID", 0);

            // The runtime param takes priority; the config "数值" is read only when the param gives
            // 0.
            value = ConfigUtils.GetParamInt(param, "value");
            if(value == 0)
            {
                value = GetInt("数值", 0);
            }
            isShowText = GetString("飘字") != null;
            isCheckRecover = maxExecuteNum != 1;    //只执行一次的无需检查配置
        }

        protected override void OnUpdate(int delta)
        {
            if (isCheckRecover)
            {
                if (!CanRecoverStationHp())
                {
                    // Keeps intervalTime at 0 while the wall is not below its maximum life.
                    intervalTime = 0;       //重置循环时间
                }
            }
        }

        protected override bool OnExecute()
        {
            long tempValue = this.value;
            // 回血 需要检查英雄是否有buff增加回血
            if (tempValue > 0)
            {
                BattleRoleStrategyEntity tempRoleStrategy = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                // A positive amount such as 100 may come back changed from OnIncreaseHp. Negative
                // amounts skip this step and are applied unchanged.
                tempValue = battleEventCtrl.OnIncreaseHp(0, tempRoleStrategy.entityData.id, tempValue);
            }

            // This check covers losses too: at maximum life no change is applied, but OnExecute
            // still returns true.
            if (CanRecoverStationHp())
            {
                battlePvpCtrl.ChangeLife(groupIndex, tempValue);
                CreateEffect();
                if (isShowText)
                {
                    battleFacade.NotifyEvent("ShowLevelLifeText", groupIndex, (int)tempValue);
                }
            }

            return true;
        }
        private bool CanRecoverStationHp()
        {
            if (isSelf)
                return battlePvpProxy.GetSelfLife() < battlePvpProxy.GetSelfMaxLife();
            else
                return battlePvpProxy.GetEnemyLife() < battlePvpProxy.GetEnemyMaxLife();
        }

        protected override void OnDestroy()
        {
           
        }

        private void CreateEffect()
        {
            // An effect ID of 0 means no visual effect is played.
            if (effectId != 0)
            {
                UnitEffect effect = new UnitEffect(groupIndex);
                effect.SetConfig(effectId);
                effect.BindEntity(bindEntity);
                effect.Play();
                bindEntity.AddEffect(effect);
            }
        }
    }
}
