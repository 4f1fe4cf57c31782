
/*
 * Applies a signed attribute change from a skill to a target entity. Camp entities (role strategy,
 * hero platform, rampart) have their own hp left alone. Their change goes to the group's shared
 * life through BattlePvpCtrl.ChangeLife or to its max life through ChangeMaxLife, shaped by the
 * battle mode. Every other entity goes through ChangeHp, which skips guild and Christmas challenge
 * bosses, and a week challenge boss pays out score at hp-loss thresholds. The entity's top bar is
 * then refreshed and a flying-text event is raised, and the cached proxies must be set by
 * OnLuaReload first.
 */
namespace Game.Bussiness
{
    public class BattleReduceHpCtrl : Controller
    {
        private BattleEntityProxy battleEntityProxy;
        private BattlePvpProxy battlePvpProxy;
        private BattlePvpCtrl battlePvpCtrl;
        private BattleProxy battleProxy;
        private BattleConfigProxy battleConfigProxy;

        public BattleReduceHpCtrl(Facade facade) : base(facade)
        {

        }

        public override void OnLuaReload()
        {
            battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();
            if (battleProxy == null)
            {
                battleProxy = Facade.GetProxy<BattleProxy>();
            }
            if(battleConfigProxy == null)
            {
                battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();
            }
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }
        

        public void ChangeAttr(int atkEntityId, int targetEntityId, long changeValue, int skillId, int skillLev, 
                                BattleDefine.DmgShow dmgShow, int dmgScaleLevel = 0)
        {
            BattleBaseEntity battleBaseEntity = battleEntityProxy.GetEntity(targetEntityId);
            if (battleBaseEntity == null)
            {
                return;
            }
            
            // A zero change returns before any event is raised, so it shows no text at all.
            if (changeValue == 0)
            {
                return;
            }
            
            switch (battleBaseEntity.entityData.subType)
            {
                case BattleDefine.EntitySubType.role_strategy:
                case BattleDefine.EntitySubType.hero_platform:
                case BattleDefine.EntitySubType.rampart:
                    {
                        int groupIndex = battleBaseEntity.entityData.groupIndex;
                        //校园活动需要回复全局血量
                        //60748【新UI】【关卡】关卡界面元素调整 回复我方血量
                        if (battlePvpProxy.isNoobSingleMission)
                        {
                            // This is an integer percentage of self life over self max life, and
                            // it uses the self values whatever groupIndex is. For example, life
                            // 450 of 1000 gives 45.
                            long lifeRate = IntMath.Divide(battlePvpProxy.GetSelfLife() * 100, battlePvpProxy.GetSelfMaxLife());
                            int addValueRate = 100;
                            // Each entry is a [threshold, rate] pair, and the entries are scanned
                            // in order until the first threshold at or below lifeRate. The result
                            // is the rate of the last entry passed, or 100 if the first entry
                            // already matches. For example, [[80,150],[50,200],[20,300]] with
                            // lifeRate 45 gives 200, so the list must run from high thresholds to
                            // low.
                            foreach (var item in battlePvpProxy.noobSingleMissionRateData)
                            {
                                if (lifeRate >= item[0])
                                {
                                    break;
                                }
                                addValueRate = item[1];
                            }
                            // Scales the change by addValueRate percent. If scaling leaves 0,
                            // nothing is applied and no text is shown.
                            changeValue = BattleHelper.CalPctValue(changeValue, addValueRate);
                            if (changeValue == 0)
                            {
                                return;
                            }
                        }
                        //公会副本
                        //公会副本里面的所有融合后塔 对首领造成80%伤害时，直接扣减进度条
                        else if (battleProxy.IsSingleGuildChallenge())
                        {
                            //81011 为 战法攻击
                            if (FindEntityUtils.IsBoss(battleEntityProxy.GetEntity(atkEntityId)) && skillId == 811012)
                            {
                                // With a boss attacker and skill 811012, only the max life moves,
                                // and the shared life and text are skipped.
                                battlePvpCtrl.ChangeMaxLife(groupIndex, changeValue);
                                //根据java  不应去改变hp  因为 81011 只会恢复boss血量。
                                return;
                            }
                        }
                        else if (battleProxy.IsSingleTower())
                        {
                            if (skillId != 0)
                            {
                                //目前只有单人闯塔通过改param能影响不同类型血量
                                Game.BussinessData.SkillInfo basedata = battleConfigProxy.Get_SkillData_data_skill_base(skillId);
                                var lvdata = battleConfigProxy.Get_SkillData_data_skill_lev(Define.ConfigKey(skillId,skillLev));
                                if (basedata != null)
                                {
                                    // When the skill's extra_param sets 扣上限 to 是, there are two
                                    // paths. A nonzero per-mille value reduces max life by that
                                    // share and then still falls through to apply the full change
                                    // to life. A zero per-mille value sends the whole change to
                                    // max life and returns.
                                    if (ConfigUtils.GetParamString(basedata.extra_param, "扣上限")=="是")
                                    {
                                        int ppm = ConfigUtils.GetParamInt(basedata.extra_param,"扣上限千分比",0);
                                        if (ppm!=0)
                                        {
                                            //如果是扣血上限的话则用千分比计算上限
                                            //参数1为按千分比换算血量，这里如果小于1血则为最低1血
                                            long capValue =  BattleHelper.CalPerMilValue(changeValue,ppm);
                                            battlePvpCtrl.ChangeMaxLife(groupIndex, capValue);
                                        }
                                        else
                                        {
                                            //如果是扣血上限的话则用 结果 计算上限
                                            battlePvpCtrl.ChangeMaxLife(groupIndex, changeValue);
                                            return;
                                        }
                                    }
                                }
                            }
                            
                        }
                        // Every camp-entity path that did not return ends here, so these entities
                        // never reach ChangeHp below. The event receives the value cast to int.
                        battlePvpCtrl.ChangeLife(groupIndex, changeValue);
                        NotifyEvent("ShowLevelLifeText", groupIndex, (int)changeValue, atkEntityId, 0);
                        return;
                    }
                default:
                    break;
            }

            int level = 0;
           
            // In guild and Christmas challenges, bosses ignore the change entirely and all other
            // entities take it.
            if (battleProxy.IsSingleGuildChallenge() || battleProxy.IsSingleChristmasChallenge())
            {
                //公会副本直接30秒扣完血
                //战乱宾果不用判断 默认就是30秒扣完血 新需求宾果不用扣血了 直接秒杀，所以去掉血量逻辑
                if (FindEntityUtils.IsBoss(battleBaseEntity))
                {
                    //公会副本boss 不受currentImmune 影响     不走下面逻辑  直接不做扣除
                }
                else
                {
                    battleBaseEntity.ChangeHp(changeValue);
                }
            }
            //周挑战两位玩家均拥有自己的首领
            else if (battleProxy.IsSingleWeekChallenge() && battlePvpProxy.weekChallengeBossEntity != null && battlePvpProxy.weekChallengeBossEntity.isValid && 
                     battleBaseEntity.entityData.id == battlePvpProxy.weekChallengeBossEntity.GetEntityId())
            {
                battleBaseEntity.ChangeHp(changeValue);

                if (battlePvpProxy.weekChallengeBossReduceHpScore != null && battlePvpProxy.weekChallengeBossReduceHpScore.Count > 0)
                {
                    var totalHp = battleBaseEntity.GetAttr(BattleDefine.Attr.max_hp);
                    var currentHp = battleBaseEntity.GetAttr(BattleDefine.Attr.hp);
                    // This is the hp lost, in per-mille of max hp. For example, max 10000 with hp
                    // 7000 gives 300.
                    var decreased = IntMath.Divide((totalHp - currentHp) * 1000, totalHp);

                    // Entries are [per-mille threshold, score] pairs consumed from the front while
                    // decreased reaches them, and each one is removed once paid, so no threshold
                    // pays twice. With thresholds 100, 250 and 500 and decreased 300, the first
                    // two pay and 500 stays, so the list must be ascending.
                    while (battlePvpProxy.weekChallengeBossReduceHpScore.Count > 0)
                    {
                        var data = battlePvpProxy.weekChallengeBossReduceHpScore[0];

                        if (decreased < data[0])
                        {
                            break;
                        }
                        
                        var addValue = data[1];

                        battleProxy.ChangeWeekChallengeScore(addValue);

                        NotifyEvent("ShowFlyWeekChallengeFireItem", battleBaseEntity.GetRenderPos(), addValue);
                        battlePvpProxy.weekChallengeBossReduceHpScore.RemoveAt(0);
                    }
                }
            }
            else
            {
                //最好改成抛事件 统一逻辑
                battleBaseEntity.ChangeHp(changeValue);
            }
            
            // entityTop can be null. When it is present, its blood bar is switched on and
            // refreshed after every hp change.
            if (battleBaseEntity.entityTop != null)
            {
                battleBaseEntity.entityTop.SetBloodState(true);
                battleBaseEntity.entityTop.RefreshHp();
            }

            // Heroes get no flying text for negative changes, but positive ones still show.
            if (changeValue < 0 && battleBaseEntity.entityData.entityType == BattleDefine.EntityType.hero)
            {
                return;
            }
            NotifyEvent("ShowFlyingText", BattleDefine.FlyingText.blood, battleBaseEntity, BattleDefine.FlyingTextScale.normal, changeValue, skillId, dmgShow, dmgScaleLevel);
        }
    }
}
