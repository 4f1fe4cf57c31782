/*
 * Changes a side's base life by a configured amount, triggered either from OnExecute or from
 * battle event callbacks that OnAwake picks according to "条件". The amount starts from "数值", plus
 * fixValue in most paths. HandleChange turns it into a life delta as a fixed value, a percent or a
 * permil of max life; a positive delta first passes through battleEventCtrl.OnIncreaseHp.
 * Conditions that set isNotExecute make OnExecute ignore the event, so they act only through their
 * callbacks. "英雄个数" and "不被攻击" gate OnExecute through OnCheckExecute. In cooperative battles the
 * delta goes to the shared rampart, and the effect plays for groups 1 and 2.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// add/reduce hp
    /// </summary>
    public class ChangeHpEvent : EventBase
    {
        /// <summary>
        /// When set, OnCheckExecute requires isActive or notBeAtk; only the "英雄个数" and "不被攻击"
        /// conditions set it.
        /// </summary>
        private bool needCheck = false;
        /// <summary>
        /// True while the watched baseId has at least one live copy in this group; it also turns on
        /// per-hero scaling in OnExecute.
        /// </summary>
        private bool isActive = false;
        private int baseId;
        /// <summary>
        /// Latches true once countTime has run down in OnUpdate without a life loss in between; a
        /// loss clears it and restarts countTime.
        /// </summary>
        private bool notBeAtk = false;
        private int countTime;
        /// <summary>
        /// Set by each callback-driven condition so that OnExecute returns Ignore and life changes
        /// only through those handlers.
        /// </summary>
        private bool isNotExecute = false;

        private int killCount;
        private int killCountLimit;

        private int mergeCount;
        private int curMergeCount;

        private bool isRealHeroSummon;
        /// <summary>
        /// Scaling values picked in OnAwake for "击杀怪物"; when no table row matches, fixHpPermil
        /// stays 1000, baseHp 0 and minHp 0.
        /// </summary>
        private int fixHpPermil;
        private int baseHp;
        private int minHp;

        public override void OnAwake()
        {
            string cond = GetString("条件");
            if (cond == "英雄个数")
            {
                needCheck = true;
                isActive = false;
                baseId = GetInt("英雄ID");
                BattleEventParam param = new BattleEventParam();
                param.callParam = OnHeroChangeEvent;
                AddEvent(BattleDefine.Event.battle_hero_change, param);

                // The current state is read once at awake because the callback reports only later
                // changes.
                BattleLiveHeroElement data = battleLiveHeroDataCtrl.GetHeroData(groupIndex, baseId);
                if (data != null && data.heroCount > 0)
                {
                    isActive = true;
                }
            }
            else if (cond == "不被攻击")
            {
                BattleEventParam param = new BattleEventParam();
                param.callParam = OnLifeChange;
                param.groupIndex = groupIndex;
                AddEvent(BattleDefine.Event.base_life_change, param);

                needCheck = true;
                notBeAtk = false;
                isActive = false;
                // The quiet countdown starts from "时间" and is restarted by any life loss.
                countTime = GetInt("时间");
            }
            else if (cond == "合成")
            {
                mergeCount = GetInt("次数");
                curMergeCount = 0;
                BattleEventParam param = new BattleEventParam();
                param.callParam = OnHeroMergeEvent;
                param.groupIndex = groupIndex;
                AddEvent(BattleDefine.Event.hero_merge, param);

                isNotExecute = true;
            }
            else if (cond == "英雄召唤单位")
            {
                BattleEventParam param = new BattleEventParam();
                param.callParam = OnCreateUnit;
                param.entityType = BattleDefine.EntityType.hero_summon;
                isRealHeroSummon = true;
                AddEvent(BattleDefine.Event.create_unit, param);

                isNotExecute = true;
            }
            else if (cond == "击杀怪物")
            {
                BattleEventParam param = new BattleEventParam();
                param.callParam = OnKillUnit;
                param.groupIndex = groupIndex;
                AddEvent(BattleDefine.Event.kill_unit, param);

                isNotExecute = true;

                killCount = 0;
                killCountLimit = GetInt("击杀数");

                // Each row is read as [low life, high life, permil, base hp], and the first row
                // whose inclusive range holds this side's max life is used.
                var computer = Game.BussinessData.DT.BattleData.data_chess_const[135].GetArrayArrayArrayInt()[0];
                long life = 0;
                if (battlePvpProxy.IsMe(groupIndex))
                {
                    life = battlePvpProxy.GetSelfMaxLife();
                }
                else
                {
                    life = battlePvpProxy.GetEnemyMaxLife();
                }
                fixHpPermil = 1000;
                baseHp = 0;
                foreach (var item in computer)
                {
                    if (life >= item[0] && life <= item[1])
                    {
                        fixHpPermil = item[2];
                        baseHp = item[3];
                        // minHp takes the row's lower bound; it is subtracted from max life in
                        // HandleChange.
                        minHp = item[0];
                        break;
                    }
                }
            }
            else if (cond == "每波回血")
            {
                BattleEventParam param = new BattleEventParam();
                param.groupIndex = groupIndex;
                param.callParam = OnGateStartEvent;
                if (battleProxy.IsPvp())
                {
                    AddEvent(BattleDefine.Event.gate_start, param);
                }
                else
                {
                    AddEvent(BattleDefine.Event.gate_start, param);
                }
                isNotExecute = true;
            }
            else if (cond == "主动技能攻击")
            {
                // The role strategy entity is read during OnAwake, so it must already exist for
                // this group.
                BattleRoleStrategyEntity entity = battleChessProxy.GetRoleStrategyEntity(groupIndex);

                BattleEventParam param = new BattleEventParam();
                param.entityId = entity.entityData.id;
                param.skillId = GetInt("技能ID");
                param.isActive = true;
                param.callParam = OnRelSkillCompleteEvent;
                AddEvent(BattleDefine.Event.rel_skill_complete, param);
                isNotExecute = true;
            }
        }

        protected override bool OnCheckExecute()
        {
            // With no check needed this always passes; otherwise either the watched hero is
            // present or the quiet period has elapsed.
            return !needCheck || (isActive || notBeAtk);
        }

        protected override OptResult OnExecute()
        {
            if (isNotExecute)
            {
                return OptResult.Ignore;
            }
            int value = GetInt("数值");
            // Per-hero scaling: 数值 = 50 with 3 live copies gives 150, and fixValue is then added
            // once.
            if (isActive)
            {
                var heroData = battleLiveHeroDataCtrl.GetHeroData(groupIndex, baseId);
                value *= heroData.heroCount;
            }

            if (fixValue != 0)
            {
                value += fixValue;
            }

            HandleChange(value);
            return OptResult.True;
        }

        protected override void OnUpdate(int delta)
        {
            if (GetString("条件") != "不被攻击")
            {
                return;
            }
            // While countTime is positive, each update subtracts delta; at 0 or below, notBeAtk
            // latches. With 时间 = 3000 and deltas of 1000, the value goes 2000, 1000, 0, and
            // notBeAtk is set on the next update.
            if (countTime <= 0)
            {
                notBeAtk = true;
                return;
            }
            if (countTime != 0)
            {
                countTime -= delta;
            }
        }

        private long OnHeroMergeEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventHeroMergeCallParam param = (BattleEventHeroMergeCallParam)_param;
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }

            // Every mergeCount-th merge of this group changes life, and the counter keeps the
            // remainder. With 次数 = 3, merges 1 and 2 return 0, and merge 3 resets the counter to 0
            // and applies the change. 次数 = 0 applies it on every merge.
            if (mergeCount != 0)
            {
                curMergeCount++;
                if (curMergeCount >= mergeCount)
                {
                    curMergeCount -= mergeCount;
                }
                else
                {
                    return 0;
                }
            }

            int value = GetInt("数值");
            if (fixValue != 0)
            {
                value += fixValue;
            }

            HandleChange(value);
            return 1;
        }

        private long OnRelSkillCompleteEvent(BattleEventCallParam _param, int eventType)
        {
            // This path uses 数值 as is, without adding fixValue.
            int value = GetInt("数值");
            HandleChange(value);
            return 1;
        }

        private long OnGateStartEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventGateStartCallParam)_param;
            // Gate 1 and lower return without change, so this applies from gate 2 on.
            if (param.gateId <= 1)
            {
                return 1;
            }

            int value = GetInt("数值");
            if (fixValue != 0)
            {
                value += fixValue;
            }

            HandleChange(value);
            return 1;
        }

        protected void HandleChange(int value)
        {
            string type = GetString("方式");
            long lifeChange = 0;

            if (type == "固定值")
            {
                lifeChange = value;
            }
            else if (type == "百分比")
            {
                long max = 0;
                if (battlePvpProxy.IsMe(groupIndex))
                {
                    max = battlePvpProxy.GetSelfMaxLife();
                }
                else
                { 
                    max = battlePvpProxy.GetEnemyMaxLife();
                }
                lifeChange = BattleHelper.CalPctValue(max, value);
            }
            else if (type == "千分比")
            {
                long max = 0;
                if (battlePvpProxy.IsMe(groupIndex))
                {
                    max = battlePvpProxy.GetSelfMaxLife();
                }
                else
                { 
                    max = battlePvpProxy.GetEnemyMaxLife();
                }

                // Scaled permil is used only when a table row set all three values: baseHp + (max
                // - minHp) * value * fixHpPermil / 1,000,000. For example, max 20000, minHp 10000,
                // value 50, permil 1200 and baseHp 100 give 100 + 600 = 700. A row with lower
                // bound 0 falls back to plain permil.
                if (fixHpPermil != 0 && baseHp != 0 && minHp != 0)
                {
                    lifeChange = baseHp + IntMath.Divide((max - minHp) * value * fixHpPermil, 1000000L);
                }
                else
                {
                    lifeChange = BattleHelper.CalPerMilValue(max, value);
                }
            }

            // Any other 方式 leaves lifeChange at 0. Only gains go through OnIncreaseHp, whose
            // return value replaces the amount; losses are applied as computed.
            if (lifeChange > 0)
            {
                BattleRoleStrategyEntity roleEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);

                lifeChange = battleEventCtrl.OnIncreaseHp(0, roleEntity.entityData.id, lifeChange);
            }

            // In cooperative mode the shared rampart takes the change once, the effect is shown on
            // both groups' role entities, and groupIndex plays no part.
            if (battleProxy.IsCooperate())
            {
                battlePvpProxy.CopChangeRampartLife(lifeChange);
                for (int i = 1; i <= 2; ++i)
                {
                    ShowEffect(i);
                }
                return;
            }

            if (battlePvpProxy.IsMe(groupIndex))
            {
                battlePvpProxy.ChangeSelfLife(lifeChange);
            }
            else
            {
                battlePvpProxy.ChangeEnemyLife(lifeChange);
            }

            ShowEffect(groupIndex);
        }

        /// <summary>
        /// The parameter hides the field, so the effect goes to the passed group's role entity;
        /// 特效ID = 0 shows nothing.
        /// </summary>
        private void ShowEffect(int groupIndex)
        {
            int effectId = GetInt("特效ID");
            if (effectId == 0)
            {
                return;
            }

            BattleRoleStrategyEntity roleEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
            UnitEffect entity = new UnitEffect(groupIndex);
            entity.SetConfig(effectId);
            entity.BindEntity(roleEntity);
            entity.Play();
            roleEntity.AddEffect(entity);
        }

        private long OnHeroChangeEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventHeroChangeCallParam param = (BattleEventHeroChangeCallParam)_param;
            // Only changes to the watched hero in this group update isActive; anything else
            // returns 0.
            if (baseId != param.baseId)
            {
                return 0;
            }

            if (groupIndex != param.groupIndex)
            {
                return 0;
            }

            BattleLiveHeroElement data = battleLiveHeroDataCtrl.GetHeroData(param.groupIndex, baseId);
            if (data != null && data.heroCount > 0)
            {
                isActive = true;
                return 1;
            }

            isActive = false;

            return 1;
        }

        private long OnLifeChange(BattleEventCallParam _param, int eventType)
        {
            BattleEventBaseLifeChangeCallParam param = (BattleEventBaseLifeChangeCallParam)_param;
            // Only losses restart the countdown; heals and zero changes leave it running.
            if (param.diff < 0)
            {
                notBeAtk = false;
                countTime = GetInt("时间");
            }

            return 1;
        }

        private long OnCreateUnit(BattleEventCallParam _param, int eventType)
        {
            BattleEventCreateUnitCallParam param = (BattleEventCreateUnitCallParam)_param;
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }

            // isRealHeroSummon is set for this condition, so summons whose baseId is in
            // IsKingSummon return 0 without a change.
            if (isRealHeroSummon && BattleDefine.IsKingSummon.ContainsKey(param.baseId))
            {
                return 0;
            }

            int value = GetInt("数值");
            if (fixValue != 0)
            {
                value += fixValue;
            }

            HandleChange(value);
            return 1;
        }

        private long OnKillUnit(BattleEventCallParam _param, int eventType)
        {
            // Kills use the same remainder counting as merges: with 击杀数 = 5, every fifth kill
            // applies the change, and 击杀数 = 0 applies it on every kill.
            killCount++;
            if (killCount >= killCountLimit)
            {
                killCount -= killCountLimit;
            }
            else
            {
                return 0;
            }

            int value = GetInt("数值");
            if (fixValue != 0)
            {
                value += fixValue;
            }

            HandleChange(value);
            return 1;
        }
    }
}
