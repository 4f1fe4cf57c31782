/*
 * Gives a group's rampart chances and periods of invincibility, answered through an
 * invincible_shield_check handler registered in OnAwake. While invinicibleTime is positive every
 * check succeeds. Otherwise each check rolls against the rampart_prob_invincible attribute plus a
 * warrior bonus, multiplied when the group's life is low. The timer is started or extended by a
 * broken base shield and by the first random-merge upgrades of the configured career to steps 3
 * and 4. Starting it attaches a lasting effect buff to the rampart center and a looping sound,
 * which OnUpdate removes and stops when the timer runs out. Optional handlers track the group's
 * warriors, who are buffed on each invincible hit, and recompute the warrior bonus whenever heroes
 * change.
 */
using Game.BussinessData;
using static Game.BussinessData.DT;
using System.Collections.Generic;
using Unity.Mathematics;
using Vector3 = UnityEngine.Vector3;

namespace Game.Bussiness
{
    public class InvincibleShieldEvent : EventBase
    {
        private int triggerWarriorAddBuff;
        private int lowerLifeRatio;
        private int invinicibleProbRate;
        private int addRampartHpBuff;
        /// <summary>
        /// Remaining invincibility time, decreased in OnUpdate; while it is positive every shield
        /// check succeeds without a roll.
        /// </summary>
        private int invinicibleTime;
        /// <summary>
        /// Warrior bonus added to the invincibility roll, recomputed by OnBattleHeroChangeEvent.
        /// </summary>
        private int allAddRPI;
        /// <summary>
        /// Cooldown that throttles the floating skill item; each item shown sets it to 20000.
        /// </summary>
        private int curShowShoutSkillCd;

        /// <summary>
        /// Warriors of this group keyed by union id; created only when "首次34星" is configured
        /// together with a warrior buff.
        /// </summary>
        private Dictionary<int, int> dicWarriorUnionIds;
        private int checkCareer;
        private int addInvincibleTime;
        private bool addStar2;
        private bool addStar3;
        private bool addStar4;
        private int addRampartProbInvincible;
        private int maxAddRPI;
        private int breakShieldInvincibleTime;
        private int lastingEffectBuffId;
        /// <summary>
        /// Buff shown while invincibility runs; it is null when none is attached, which lets the
        /// next timer start create one.
        /// </summary>
        private BuffBase lastingEffectBuff;
        private int missType;
        private int soundId;
        /// <summary>
        /// Handle of the looping sound; 0 means none is playing.
        /// </summary>
        private long player;
        private bool isLoop;

        public override void OnAwake()
        {
            defenseId = ConfigUtils.GetParamInt(param, "defenseId");
            triggerWarriorAddBuff = GetInt("触发战士增伤buff");
            lowerLifeRatio = GetInt("血量低于x");
            invinicibleProbRate = GetInt("无敌盾概率增加倍率");
            addRampartHpBuff = GetInt("触发无敌盾加血BUFF");
            invinicibleTime = 0;
            allAddRPI = 0;
            curShowShoutSkillCd = 0;
            missType = BattleDefine.BattleWordValue["无敌"];

            // Only the "城墙概率无敌" attribute name maps to an attribute id; any other name changes
            // nothing.
            if (this.GetString("方式") == "修改城墙属性")
            {
                var attrType = 0;
                var str = GetString("属性");

                //城墙概率无敌
                if (str == "城墙概率无敌")
                {
                    attrType = 4154; // rampart_prob_invincible, the id SetSpecArgEvent gives "城墙概率无敌"
                }

                if (attrType != 0)
                {
                    var value = GetInt("数值");
                    battleHeroEchoAttributeCtrl.ChangeRampartAttr(attrType, value, groupIndex);
                }
            }

            BattleEventParam ev = new BattleEventParam();
            ev.groupIndex = groupIndex;
            if (battleProxy.IsCooperate()) //需求是直接给对方推 但是推出来createRelevanceShield为groupIndex不区分来源 groupIndex导致推给了自己
            {
                ev.groupIndex = 0;
            }

            ev.callParam = OnInvincibleShieldCheckEvent;
            AddEvent(BattleDefine.Event.invincible_shield_check, ev);

            // The career lookup indexes ConfigCareerName directly, so "首次34星" must name a career
            // present there.
            if (this.ExistsParams("首次34星"))
            {
                if (triggerWarriorAddBuff != 0)
                {
                    dicWarriorUnionIds = new Dictionary<int, int>();
                    AddEvent(BattleDefine.Event.remove_hero, new BattleEventParam()
                    {
                        callParam = OnRemoveHero
                    });
                }

                checkCareer = HeroEnum.ConfigCareerName[base.GetString("首次34星")];
                addInvincibleTime = GetInt("首次34星时长");
                addStar3 = false;
                addStar4 = false;

                // The step-change handler is registered without a group index and checks
                // param.groupIndex itself.
                AddEvent(BattleDefine.Event.change_hero_step, new BattleEventParam()
                {
                    callParam = OnChangeHeroStepEvent
                });
            }

            //战士概率无敌功能
            addRampartProbInvincible = GetInt("战士固定无敌概率");
            // A zero fixed warrior probability leaves allAddRPI at 0 for the whole event.
            if (addRampartProbInvincible != 0)
            {
                maxAddRPI = GetInt("战士最大加成概率");
                AddEvent(BattleDefine.Event.battle_hero_change, new BattleEventParam()
                {
                    callParam = OnBattleHeroChangeEvent
                });
            }

            //城墙护盾击破，增加无敌时间
            breakShieldInvincibleTime = GetInt("城墙护盾击破无敌时长");
            // Registered only when a break duration is configured; in cooperative battles it uses
            // group 0, like the check handler.
            if (breakShieldInvincibleTime != 0)
            {
                ev = new BattleEventParam();
                ev.callParam = OnShieldChangeEvent;
                ev.groupIndex = groupIndex;
                if (battleProxy.IsCooperate())
                {
                    ev.groupIndex = 0;
                }

                AddEvent(BattleDefine.Event.base_shield_change, ev);
            }

            //盾的持续特效
            if (battleProxy.IsCooperate())
            {
                // Cooperative battles use a separate lasting shield effect buff.
                lastingEffectBuffId = GetInt("合作持续盾特效");
            }
            else
            {
                lastingEffectBuffId = GetInt("持续盾特效");
            }
        }

        protected override void OnUpdate(int delta)
        {
            // When the timer reaches zero or below, the lasting buff is flagged for removal and
            // the loop sound stops; later checks roll again.
            if (invinicibleTime > 0)
            {
                invinicibleTime -= delta;
                if (invinicibleTime <= 0)
                {
                    if (lastingEffectBuff != null)
                    {
                        lastingEffectBuff.SetRemove(true);
                        lastingEffectBuff = null;
                    }

                    StopLoopSound();
                }
            }

            if (curShowShoutSkillCd > 0)
            {
                curShowShoutSkillCd -= delta;
            }
        }

        private long OnInvincibleShieldCheckEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventInvincibleShieldCheckCallParam param = (BattleEventInvincibleShieldCheckCallParam)_param;
            // The cast treats the target as a strategy entity; a null target is never invincible.
            BattleStrategyEntity entity = (BattleStrategyEntity)param.targetEntity;
            if (entity == null)
            {
                return 0;
            }

            var isInvincible = invinicibleTime > 0;
            var needNotice = false;
            if (!isInvincible)
            {
                // Example: an attribute of 50 plus a warrior bonus of 30 gives 80. At 2000 of
                // 10000 life the ratio is 20, so with a threshold of 30 and a rate of 2 the roll
                // uses 160.
                var probPermil = entity.GetAttr(BattleDefine.Attr.rampart_prob_invincible) + allAddRPI;
                if (invinicibleProbRate != 0 && global::IntMath.Divide(battlePvpProxy.GetLife(groupIndex) * 100L, battlePvpProxy.GetMaxLife(groupIndex)) < lowerLifeRatio)
                {
                    probPermil = probPermil * invinicibleProbRate;
                }

                isInvincible = BattleHelper.ProbPerMilValue((int)probPermil);

                // Only a successful roll triggers the heal buff, the hit effect and the strategy
                // release; hits absorbed during a running timer skip them.
                needNotice = true; //主动校验 触发概率触发后只增加一个持续时间
            }

            if (isInvincible)
            {
                // Every invincible hit shows the invincible word text, whether it comes from the
                // timer or from a roll.
                battleFacade.NotifyEvent("ShowLevelLifeText", param.groupIndex, 0, 0, missType);
                if (needNotice)
                {
                    if (addRampartHpBuff != 0)
                    {
                        BuffBase.Create(addRampartHpBuff, entity);
                    }

                    //伤害传入飘字需要当前阵营 播放对应特效
                    var effectId = 301415;
                    // Cooperative battles play a different hit effect at a different offset.
                    float y = -0.5f;
                    float z = 5.5f;
                    if (battleProxy.IsCooperate())
                    {
                        effectId = 301441;
                        y = 0.0f;
                        z = 6.0f;
                    }
                    battleEffectCtrl.PlayHitEffectByID(param.groupIndex, effectId, 300, z, y);

                    //触发战略武器技能生效
                    if (isRampartStrategyRel)
                    {
                        battleEventCtrl.OnRampartStrategyRel(this.defenseId, groupIndex, triggerEnergy);
                    }
                }

                // dicWarriorUnionIds exists only when "首次34星" is configured.
                if (triggerWarriorAddBuff != 0 && dicWarriorUnionIds != null)
                {
                    // Each tracked warrior still present gets the warrior buff on every invincible
                    // hit.
                    foreach (var pair in dicWarriorUnionIds)
                    {
                        var unionId = pair.Key;
                        BattleBaseEntity heroEntity = battleEntityProxy.GetEntity(unionId);
                        if (heroEntity != null)
                        {
                            BuffBase.Create(triggerWarriorAddBuff, heroEntity);
                        }
                    }
                }

                //战略武器技能的飘字
                if (curShowShoutSkillCd <= 0)
                {
                    // Showing the item restarts the cooldown that OnUpdate counts down, so at most
                    // one item appears per 20000.
                    curShowShoutSkillCd = 20000;

                    var data = new FlyRampartSkillData();
                    data.groupIndex = param.groupIndex;
                    data.defenseId = defenseId;
                    battleFacade.NotifyEvent("ShowFlyRampartSkillItem", data);
                }


                // Returns 1 to report invincibility and 0 otherwise.
                return 1;
            }

            return 0;
        }

        private long OnShieldChangeEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventBaseShieldChangeCallParam param = (BattleEventBaseShieldChangeCallParam)_param;
            {
                // A break is a drop that leaves the shield at zero or below. A running timer is
                // extended, for example 1500 left plus 3000 gives 4500; otherwise the timer starts
                // and the lasting buff and loop sound begin.
                if (breakShieldInvincibleTime != 0 && param.diff < 0 && param.value <= 0) //护盾被击破
                {
                    if (invinicibleTime > 0)
                    {
                        invinicibleTime += breakShieldInvincibleTime;
                    }
                    else
                    {
                        invinicibleTime = breakShieldInvincibleTime;
                        if (lastingEffectBuff == null)
                        {
                            var entity = battlePvpProxy.GetRampartCenterEntity(groupIndex);
                            lastingEffectBuff = BuffBase.Create(lastingEffectBuffId, entity);
                        }

                        ShowLoopSound();

                    }
                }
            }
            // Returns 1 whether or not a break happened.
            return 1;
        }

        private long OnAddHero(BattleEventCallParam _param, int eventType)
        {
            // Called from the step-change handler with its parameter. Returns 0 when warriors are
            // not tracked or the entity is missing or virtual.
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_param;
            if (dicWarriorUnionIds == null)
            {
                return 0;
            }

            var unionId = param.heroUnionId;
            var entity = battleEntityProxy.GetEntity(unionId);
            if (entity == null)
            {
                return 0;
            }

            if (entity.entityData.isVirtualHero)
            {
                return 0;
            }

            if (entity.IsWarrior())
            {
                // Keyed by union id, so a warrior reported more than once is stored once.
                dicWarriorUnionIds[unionId] = unionId;
            }

            return 1;
        }

        private long OnRemoveHero(BattleEventCallParam _param, int eventType)
        {
            BattleEventRemoveHeroCallParam param = (BattleEventRemoveHeroCallParam)_param;
            var entity = battleEntityProxy.GetEntity(param.id);
            if (entity == null)
            {
                return 0;
            }

            if (entity.entityData.isVirtualHero)
            {
                return 0;
            }

            if (entity.IsWarrior())
            {
                // This handler is registered only together with the dictionary, so the dictionary
                // exists here.
                dicWarriorUnionIds.Remove(param.id);
            }

            return 1;
        }

        private long OnChangeHeroStepEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_param;
            if (param.groupIndex == groupIndex)
            {
                OnAddHero(param, eventType);
            }

            // The step-change handler calls OnAddHero for its own group before this early exit.
            // addStar2 is never set in this file, so this exit is never taken.
            if (addStar2 && addStar3 && addStar4)
            {
                return 0; //  直接返回
            }

            if (param.groupIndex != groupIndex)
            {
                return 0;
            }

            // Only heroes obtained by random merge and of the configured career count.
            if (param.drawSource != BattleDefine.HeroSource.RandomMerge)
            {
                return 0;
            }

            var entity = battleEntityProxy.GetEntity(param.heroUnionId);
            if (entity == null)
            {
                return 0;
            }

            var heroEntity = (BattleHeroEntity)entity;
            if (heroEntity.GetConfigData().career != checkCareer)
            {
                return 0;
            }

            // Steps 3 and 4 each grant the bonus only the first time they are reached; other steps
            // or repeats return 0.
            if (param.newStep == 3 && addStar3 == false)
            {
                addStar3 = true;
            }
            else if (param.newStep == 4 && addStar4 == false)
            {
                addStar4 = true;
            }
            else
            {
                return 0;
            }

            // Follows the same start-or-extend rule as a shield break, with addInvincibleTime as
            // the amount.
            if (invinicibleTime > 0)
            {
                invinicibleTime += addInvincibleTime;
            }
            else
            {
                invinicibleTime = addInvincibleTime;
                if (lastingEffectBuff == null)
                {
                    var strategyEntity = battlePvpProxy.GetRampartCenterEntity(groupIndex);
                    lastingEffectBuff = BuffBase.Create(lastingEffectBuffId, strategyEntity);
                }

                ShowLoopSound();
            }

            return 1;
        }

        private void ShowLoopSound()
        {
            // The sound id is reread on each call; while a loop is playing (player not 0), no
            // second loop starts.
            soundId = GetInt("持续盾音效");
            if (soundId != 0 && battlePvpProxy.IsPlaySound(groupIndex, soundId) && player == 0) //出现播放音效
            {
                isLoop = true;
                player = CSSoundManager.Instance.PlaySkill(soundId, isLoop: isLoop);
            }
        }

        private void StopLoopSound()
        {
            // Resetting player lets the next ShowLoopSound start a new loop.
            if (isLoop && player != 0)
            {
                CSSoundManager.Instance.StopSkill(player, soundId);
                player = 0;
            }
        }

        private long OnBattleHeroChangeEvent(BattleEventCallParam _param, int eventType)
        {
            List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heroList);
            // Counts warriors afresh on each hero change: 20 per warrior with 4 warriors and a cap
            // of 60 gives min(80, 60) = 60.
            var warriorCount = 0;
            foreach (var heroEntity in heroList)
            {
                if (heroEntity.IsWarrior())
                {
                    warriorCount++;
                }
            }

            FindHeroEntityPool.Release(heroList);
            allAddRPI = math.min(addRampartProbInvincible * warriorCount, maxAddRPI);
            return 1;
        }

        protected override void OnDestroy()
        {
            // Stops the loop sound and drops warrior tracking.
            StopLoopSound();
            dicWarriorUnionIds = null;
        }
    }
}
