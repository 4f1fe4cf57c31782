/*
 * Carries battle events from the simulation to registered listener params: each dispatch method
 * builds an event-specific call param and hands it to every matching listener's callBase along
 * with the event id. Listeners sit in two tiers filled by AddListener. A global set per event id
 * holds params whose entityId is 0, and a per-event dictionary holds sets keyed by the param's
 * entityId. Each On* or Check* method reads one tier or both and filters on fields such as
 * skillId, dicSkillID, groupIndex, listenGrids or trigger counters. It then either fires listeners
 * for their side effects or folds their long return values into a result for the caller. The
 * constructor must build both tiers before any add or dispatch, and OnInitialize must run before
 * the methods that read battleEntityProxy.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Logic;

namespace Game.Bussiness
{
    /// <summary>
    /// A Controller built from a Facade that overrides the OnInitialize, OnLuaReload, OnClear and
    /// ResetData hooks; the rest of its surface is AddListener/RemoveListener plus one public
    /// dispatch method per event.
    /// </summary>
    public class BattleEventCtrl : Controller
    {
        /// <summary>
        /// Global tier: event id to the listeners registered with entityId 0. Keys are pushed once
        /// in the constructor and are never removed, so eventListener.Get(id) returns a set for
        /// every id the constructor created, and dispatchers call it without a null check.
        /// </summary>
        private FifoMap<int, FifoSet<BattleEventParam>> eventListener = new FifoMap<int, FifoSet<BattleEventParam>>();//容器是有序列表
        /// <summary>
        /// Entity tier: event id to (key to listeners). Outer keys exist for every
        /// constructor-created id, so dispatchers index it directly with [], and only the inner
        /// lookup uses TryGetValue. The inner key is the param's entityId at registration, but each
        /// dispatcher looks it up with a different argument (relId, targetId, baseId, passiveId or
        /// entityId), and registration has to use that same kind of id.
        /// </summary>
        Dictionary<int, Dictionary<int, FifoSet<BattleEventParam>>> dicEventListener = new Dictionary<int, Dictionary<int, FifoSet<BattleEventParam>>>();//字典强索引
        /// <summary>
        /// Resolved in OnLuaReload and null until OnInitialize has run.
        /// </summary>
        private BattleConfigProxy battleConfigProxy;
        /// <summary>
        /// Resolved in OnLuaReload; OnAtkEntityAtk, OnAtkEntityKillUnit, OnKillUnit, OnEntityBeHit
        /// and OnShareDmg dereference it, so those dispatchers need OnInitialize to have run first.
        /// </summary>
        private BattleEntityProxy battleEntityProxy;
        public BattleEventCtrl(Facade facade) : base(facade)
        {
            // Ids 1 through MAX_COUNT inclusive get an empty global set and an empty inner
            // dictionary, in ascending order; id 0 gets neither, so a dispatch or registration
            // with id 0 fails its lookup.
            for (int i = 1; i <= BattleDefine.Event.MAX_COUNT; ++i)
            {
                int eventId = i;
                eventListener.PushBack(eventId, new FifoSet<BattleEventParam>());
                //字典
                dicEventListener[eventId] = new Dictionary<int, FifoSet<BattleEventParam>>();
            }
        }

        public override void OnInitialize()
        {
            // Proxy lookup lives in OnLuaReload so the same code refreshes the references at
            // startup and again on every reload.
            OnLuaReload();
        }

        public override void OnLuaReload()
        {
            battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();
            battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
        }

        /// <summary>
        /// Listener storage is emptied before the base class runs its own clear step.
        /// </summary>
        public override void OnClear()
        {
            ResetData();
            base.OnClear();
        }

        /// <summary>
        /// Empties listeners without tearing down the structure that dispatchers index blindly.
        /// Global sets are cleared in place, so every event id keeps a set. Each inner dictionary
        /// loses all its entity keys, so a later AddListener for an entity creates a fresh set. The
        /// outer keys of dicEventListener stay.
        /// </summary>
        public override void ResetData()
        {
            foreach (var pair in eventListener.Items())
            {
                pair.Value.Clear();
            }
            foreach (KeyValuePair<int, Dictionary<int, FifoSet<BattleEventParam>>> pair in dicEventListener)
            {
                Dictionary<int, FifoSet<BattleEventParam>> dic = pair.Value;
                foreach (KeyValuePair<int, FifoSet<BattleEventParam>> subPair in dic)
                {
                    // Each per-entity set is emptied before the dictionary drops it, so any other
                    // holder of a reference to that set object sees it empty.
                    subPair.Value.Clear();
                }
                dic.Clear();
            }
        }

        /// <summary>
        /// Registers a listener param under an event. A nonzero entityId sends it only to the
        /// entity tier under that key; entityId 0 sends it only to the global set. A dispatcher
        /// that reads only one tier therefore never sees listeners registered in the other, so the
        /// entityId chosen at registration decides which dispatch methods can reach the param.
        /// </summary>
        public void AddListener(int eventId, BattleEventParam param)
        {
            // Ids above Count + 1 are reported through AssertExUtils; the map lookups below still
            // run if that helper returns.
            if (eventId > eventListener.Count + 1)
            {
                AssertExUtils.IsTrue(false, "尝试添加未知的战斗事件[event:{0}]", eventId);
            }

            //作用于单个实体的事件
            if (param.entityId != 0)
            {
                Dictionary<int, FifoSet<BattleEventParam>> dic;
                // Lookup fails only for ids the constructor did not create, because every created
                // id has an inner dictionary.
                AssertExUtils.IsTrue(dicEventListener.TryGetValue(eventId, out dic), "尝试添加未知的战斗事件[event:{0}]", eventId);
                FifoSet<BattleEventParam> ls;
                // The first listener for an entity on this event creates its set, and later ones
                // append. For example, two params with entityId 42 on the same event end up in one
                // set under key 42 and fire in the order the set yields them.
                if (!dic.TryGetValue(param.entityId, out ls))
                {
                    ls = new FifoSet<BattleEventParam>();
                    dic[param.entityId] = ls;
                }
                ls.PushBack(param);
                // Return keeps entity-bound params out of the global set, so a dispatcher running
                // both passes does not fire them twice.
                return;
            }
            // entityId 0 params land here and are seen only by dispatchers that walk the global
            // set.
            eventListener.Get(eventId).PushBack(param);
        }
        /// <summary>
        /// Undoes AddListener. There is no return after the entity-tier branch, so an entity-bound
        /// param also gets a Remove call on the global set. A per-entity set that becomes empty
        /// stays in its dictionary until ResetData.
        /// </summary>
        public void RemoveListener(int eventId, BattleEventParam param)
        {
            if (eventId > eventListener.Count + 1)
            {
                AssertExUtils.IsTrue(false, "尝试移除未知的战斗事件[event:{0}]", eventId);
            }

            //作用于单个实体的事件
            if(param.entityId != 0)
            {
                Dictionary<int, FifoSet<BattleEventParam>> dic;
                AssertExUtils.IsTrue(dicEventListener.TryGetValue(eventId, out dic), "尝试添加未知的战斗事件[event:{0}]", eventId);
                FifoSet<BattleEventParam> ls;
                // A missing set means nothing was ever registered for this entity on this event,
                // so there is nothing to remove from this tier.
                if (dic.TryGetValue(param.entityId, out ls))
                {
                    ls.Remove(param);
                }
            }
            eventListener.Get(eventId).Remove(param);
        }

        /// <summary>
        /// Entity tier only, keyed by relId; listeners registered with entityId 0 never fire here.
        /// Each listener is checked with SkillUtils.IsMatchSkill against the incoming skillId, and
        /// a matching listener receives only targetId.
        /// </summary>
        public void OnSkillPreReadyAtk(int relId, int targetId, int skillId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.skill_pre_ready_atk].TryGetValue(relId,out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    // A fresh param per listener means a callback that writes into it cannot
                    // change what the next listener receives.
                    BattleEventSkillPreReadyAtkCallParam param = new BattleEventSkillPreReadyAtkCallParam();
                    param.targetId = targetId;
                    ev.callBase(param, BattleDefine.Event.skill_pre_ready_atk);
                }
            }
        }

        /// <summary>
        /// Same lookup and skill filter as the pre-ready step, keyed by relId; isEnergyAtk defaults
        /// to false for callers that omit it, and it is passed through unchanged.
        /// </summary>
        public void OnSkillReadyAtk(int relId, int targetId, int skillId, bool isEnergyAtk = false)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.skill_ready_atk].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventSkillReadyAtkCallParam param = new BattleEventSkillReadyAtkCallParam();
                    param.targetId = targetId;
                    param.isEnergyAtk = isEnergyAtk;
                    ev.callBase(param, BattleDefine.Event.skill_ready_atk);
                }
            }
        }

        /// <summary>
        /// Runs two passes with identical filters: first the global set, then the entity set for
        /// relId. A listener fires when IsMatchSkill passes, when its isMainTarget flag is either
        /// off or the hit target is the main target, and when its dicSkillID is absent or contains
        /// skillId. Example: with mainTargetId 7 and targetId 9, an isMainTarget listener is
        /// skipped; with targetId 7 it goes on to the skill checks.
        /// </summary>
        public void OnSkillAtk(int relId, int targetId, int skillId, BattleHitParam hitParam, bool isCrit, int mainTargetId, long resultValue, bool isEnergyAtk = false)
        {
            FifoSet<BattleEventParam> records;
            //注册事件时没有指定实体ID匹配所有
            foreach (var ev in eventListener.Get(BattleDefine.Event.skill_atk).Items())
            {
                bool mainTargetCheck = true;
                // For listeners without isMainTarget the check stays true, so splash hits on
                // non-main targets reach them too.
                if (ev.isMainTarget)
                {
                    mainTargetCheck = (mainTargetId == targetId); 
                }

                //技能ID匹配
                if (ev.dicSkillID != null && skillId != 0)
                {
                    // A skillId of 0 skips the dicSkillID test entirely, so a hit without a skill
                    // id reaches listeners whatever their dicSkillID holds; only IsMatchSkill
                    // still applies.
                    mainTargetCheck = mainTargetCheck && ev.dicSkillID.ContainsKey(skillId);
                }

                if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !mainTargetCheck)
                {
                    continue;
                }
                // hitParam is dereferenced unconditionally for every matching listener, so a
                // caller must pass a non-null hitParam whenever any skill_atk listener can match.
                BattleEventSkillAtkCallParam param = new BattleEventSkillAtkCallParam();
                param.relId = relId;
                param.targetId = targetId;
                param.mainTransInfo = hitParam.mainTransInfo;
                param.mainTargetId = mainTargetId;
                param.isCrit = isCrit;
                param.atkDmg = resultValue;
                param.isEnergyAtk = isEnergyAtk;
                param.venomCrit = hitParam.venomCrit;
                ev.callBase(param, BattleDefine.Event.skill_atk);
            }
            //注册了实体ID(目前没用)
            if (dicEventListener[BattleDefine.Event.skill_atk].TryGetValue(relId, out records))
            {
                // The entity pass repeats the global pass field for field; a change to the filters
                // or the copied fields in one pass needs the same change in the other to keep both
                // kinds of listener consistent.
                foreach (var ev in records.Items())
                {
                    bool mainTargetCheck = true;
                    if (ev.isMainTarget)
                    {
                        mainTargetCheck = (mainTargetId == targetId);
                    }

                    //技能ID匹配
                    if (ev.dicSkillID != null && skillId != 0)
                    {
                        mainTargetCheck = mainTargetCheck && ev.dicSkillID.ContainsKey(skillId);
                    }

                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !mainTargetCheck)
                    {
                        continue;
                    }
                    BattleEventSkillAtkCallParam param = new BattleEventSkillAtkCallParam();
                    param.relId = relId;
                    param.targetId = targetId;
                    param.mainTransInfo = hitParam.mainTransInfo;
                    param.mainTargetId = mainTargetId;
                    param.isCrit = isCrit;
                    param.atkDmg = resultValue;
                    param.isEnergyAtk = isEnergyAtk;
                    param.venomCrit = hitParam.venomCrit;
                    ev.callBase(param, BattleDefine.Event.skill_atk);
                }
            }

        }
        //批量攻击
        public void OnSkillBatchAtk(int relId, List<int> targetEntitys, int skillId, BattleHitParam hitParam)
        {
            // Batch variant of the attack event: entity tier for relId only, with the same skill
            // and dicSkillID tests. The param holds the caller's List instance rather than a copy,
            // so listeners see the exact list the caller passed and any later change the caller
            // makes to it.
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.skill_batch_atk].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    //技能ID匹配
                    bool skillCheck = true;
                    if (ev.dicSkillID != null && skillId != 0)
                    {
                        skillCheck = skillCheck && ev.dicSkillID.ContainsKey(skillId);
                    }
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !skillCheck)
                    {
                        continue;
                    }

                    BattleEventSkillBatchAtkCallParam param = new BattleEventSkillBatchAtkCallParam();
                    param.skillBatchAtk = true;
                    param.relId = relId;
                    param.targetEntitys = targetEntitys;
                    ev.callBase(param, BattleDefine.Event.skill_batch_atk);
                }
            }
        }

        /// <summary>
        /// Both passes apply an exclusion list and an inclusion list against addBuffSkillId, and
        /// both tests are skipped when it is 0. IsMatchSkill is not used in either pass, so
        /// ev.skillId plays no part for this event. The global pass also rejects entity-bound
        /// entries; the relId pass does not need to.
        /// </summary>
        public void OnBuffAtk(int relId, int targetEntityId, int buffId, int addBuffSkillId)
        {
            FifoSet<BattleEventParam> records;
            foreach (var ev in eventListener.Get(BattleDefine.Event.buff_atk).Items())
            {
                bool skillCheck = true;
                // Exclusion wins over inclusion. Example: dicNotSkillID {5} and dicSkillID {5, 6}:
                // addBuffSkillId 5 is rejected, 6 fires, and 0 fires because both tests are
                // skipped.
                if (ev.dicNotSkillID != null && addBuffSkillId != 0 && ev.dicNotSkillID.Contains(addBuffSkillId))
                {
                    skillCheck = false;
                }

                //技能ID匹配
                if (ev.dicSkillID != null && addBuffSkillId != 0)
                {
                    skillCheck = skillCheck && ev.dicSkillID.ContainsKey(addBuffSkillId);
                }

                // Entity-bound entries are skipped here, so they are reached only through the
                // relId lookup below.
                if (ev.entityId != 0 || !skillCheck)
                {
                    continue;
                }

                BattleEventBuffAtkCallParam param = new BattleEventBuffAtkCallParam();
                param.relId = relId;
                param.targetId = targetEntityId;
                param.buffId = buffId;
                ev.callBase(param, BattleDefine.Event.buff_atk);
            }

            if (dicEventListener[BattleDefine.Event.buff_atk].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    bool skillCheck = true;
                    if (ev.dicNotSkillID != null && addBuffSkillId != 0 && ev.dicNotSkillID.Contains(addBuffSkillId))
                    {
                        skillCheck = false;
                    }

                    //技能ID匹配
                    if (ev.dicSkillID != null && addBuffSkillId != 0)
                    {
                        skillCheck = skillCheck && ev.dicSkillID.ContainsKey(addBuffSkillId);
                    }

                    // Only the two skill lists filter this pass; the targetEntityId and buffId go
                    // to every listener that passes them.
                    if (!skillCheck)
                    {
                        continue;
                    }
                    BattleEventBuffAtkCallParam param = new BattleEventBuffAtkCallParam();
                    param.relId = relId;
                    param.targetId = targetEntityId;
                    param.buffId = buffId;
                    ev.callBase(param, BattleDefine.Event.buff_atk);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId with only the IsMatchSkill filter; the param carries relId and
        /// nothing else.
        /// </summary>
        public void OnSkillAtkStep(int relId, int skillId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.skill_atk_step].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventSkillAtkStepCallParam param = new BattleEventSkillAtkStepCallParam();
                    param.relId = relId;
                    ev.callBase(param, BattleDefine.Event.skill_atk_step);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId. After the skill filters, each listener chooses whether it wants
        /// the target entity or the target position, and jump-only listeners are held back on
        /// non-jump moves.
        /// </summary>
        public void OnAtkMoveComplete(BattleBaseAtkEntity atkEntity, int relId, int skillId, VInt3 targetPos, int targetId = 0, bool isJump = false, bool isEnergyAtk = false)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_move_complete].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    bool skillCheck = true;
                    if (ev.dicSkillID != null && skillId != 0)
                    {
                        skillCheck = skillCheck && ev.dicSkillID.ContainsKey(skillId);
                    }
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !skillCheck)
                    {
                        continue;
                    }

                    BattleEventAtkMoveCompleteCallParam param = new BattleEventAtkMoveCompleteCallParam();
                    param.skillId = skillId;
                    param.atkEntity = atkEntity;
                    param.isEnergyAtk = isEnergyAtk;
                    // An isTargetId listener receives targetId and leaves targetPos at its
                    // default; any other listener receives targetPos and leaves targetId at its
                    // default, so each listener reads only the field its flag selects.
                    if (ev.isTargetId)
                    {
                        param.targetId = targetId;
                    }
                    else
                    {
                        param.targetPos = targetPos;
                    }
                    // The jump test runs after the param has been built. A listener flagged isJump
                    // fires only when isJump is true; unflagged listeners fire on jump and
                    // non-jump moves alike.
                    if (ev.isJump && !isJump)
                    {
                        continue;
                    }
                    ev.callBase(param, BattleDefine.Event.atk_move_complete);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId with the IsMatchSkill filter only; listeners receive the skill and
        /// target ids.
        /// </summary>
        public void OnAtkMoveInit(int relId, int skillId, int targetId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_move_init].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventAtkMoveInitCallParam param = new BattleEventAtkMoveInitCallParam();
                    param.skillId = skillId;
                    param.targetId = targetId;
                    ev.callBase(param, BattleDefine.Event.atk_move_init);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId. Static checks run first (IsMatchSkill, the minimum attack count,
        /// dicSkillID), and only a listener that passes them and has a nonzero updateTriggerProb
        /// then rolls Condition.Prob to decide whether it fires.
        /// </summary>
        public void OnAtkAllBefore(int relId, int skillId, int allCount = 0, SkillRelTransInfo transInfo = null, int addProb = 0, int fireBoomCount = 0)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_all_before].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    bool attackCheck = true;
                    // attackCount 0 disables the check. Example with attackCount 3: allCount 2 is
                    // skipped, while 3 or 5 passes.
                    if (ev.attackCount != 0)
                    {
                        attackCheck = (allCount >= ev.attackCount);
                    }

                    bool skillCheck = true;
                    if (ev.dicSkillID != null && skillId != 0)
                    {
                        skillCheck = skillCheck && ev.dicSkillID.ContainsKey(skillId);
                    }

                    bool returnVal = SkillUtils.IsMatchSkill(ev.skillId, skillId) && attackCheck && skillCheck;

                    // No random draw happens for a listener rejected by the static checks or with
                    // updateTriggerProb 0, so those listeners neither consume a roll nor fail one;
                    // a 0 chance means the listener always fires once the static checks pass.
                    if (returnVal && ev.updateTriggerProb != 0)
                    {
                        int triggerProb = ev.updateTriggerProb;
                        // For skill 40703 the base chance is scaled by 5/2 through IntMath.Divide
                        // before addProb is added. Example: updateTriggerProb 20 and addProb 10
                        // give 20 * 5 / 2 = 50, then 60 goes to Condition.Prob; for any other
                        // skill the same listener rolls with 30.
                        if(skillId == 40703)
                        {
                            triggerProb = IntMath.Divide(triggerProb * 5, 2);
                        }
                        triggerProb = triggerProb + addProb;
                        returnVal = Condition.Prob(triggerProb);
                    }

                    if (!returnVal)
                    {
                        continue;
                    }

                    // transInfo and fireBoomCount come from the optional arguments, so callers
                    // that omit them pass null and 0 to listeners.
                    BattleEventAtkAllBeforeCallParam param = new BattleEventAtkAllBeforeCallParam();
                    param.relId = relId;
                    param.skillId = skillId;
                    param.allCount = allCount;
                    param.transInfo = transInfo;
                    param.fireBoomCount = fireBoomCount;
                    ev.callBase(param, BattleDefine.Event.atk_all_before);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId. Three gates run in order: the skill tests, an optional
        /// probability roll combined with a target check, and an optional per-directRelId trigger
        /// cap. Only a listener that passes all three fires, and it receives the number of times it
        /// has triggered for that directRelId.
        /// </summary>
        public void OnAtkEntityAtk(IEntityAble atkEntity, int relId, int targetId, int skillId, int directRelId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_atk].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    bool skillCheck = true;
                    if (ev.dicSkillID != null && skillId != 0)
                    {
                        skillCheck = skillCheck && ev.dicSkillID.ContainsKey(skillId);
                    }
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !skillCheck)
                    {
                        continue;
                    }

                    bool triggerEnough = true;
                    // triggerProb 0 skips both the roll and the target lookup, leaving
                    // triggerEnough true.
                    if (ev.triggerProb != 0)
                    {
                        triggerEnough = Condition.Prob(ev.triggerProb);
                        if (triggerEnough)
                        {
                            //只有当目标不存在毒液的时候才会生效
                            BattleNpcEntity entity = (BattleNpcEntity)battleEntityProxy.GetEntity(targetId);
                            // Besides the venom condition, a target id the proxy cannot resolve
                            // also blocks the listener.
                            triggerEnough = (entity != null && !entity.ExistVenom());
                        }
                    }

                    //连续触发	
                    int atkEntityTriggerNum = 0;
                    // The counter lives in the listener's own dicTriggerNum, keyed by directRelId,
                    // and only advances when the earlier gates passed, so a failed roll does not
                    // use up a trigger. Example with triggerNum 3: the first three passes store 1,
                    // 2, 3 and fire with atkEntityTriggerNum 1, 2, 3; the fourth finds 3 >= 3,
                    // stores 3 again and does not fire.
                    if (ev.triggerNum !=0  && triggerEnough)
                    {
                        int value;
                        Dictionary<int, int> dic = ev.dicTriggerNum;
                        if (dic.TryGetValue(directRelId, out value))
                        {
                            if (value >= ev.triggerNum)
                            {
                                triggerEnough = false;
                            }
                            else
                            {
                                value++;
                            }
                        }
                        else
                        {
                            value = 1;
                        }
                        dic[directRelId] = value;
                        // atkEntityTriggerNum stays 0 when triggerNum is 0 or an earlier gate
                        // failed; otherwise it is the stored count including this trigger.
                        atkEntityTriggerNum = value;
                    }

                    if (triggerEnough)
                    {
                        BattleEventAtkEntityAtkCallParam param = new BattleEventAtkEntityAtkCallParam();
                        param.atkEntity = atkEntity;
                        param.relId = relId;
                        param.targetId = targetId;
                        param.atkEntityTriggerNum = atkEntityTriggerNum;
                        ev.callBase(param, BattleDefine.Event.atk_entity_atk);
                    }
                }
            }
        }

        /// <summary>
        /// Entity tier for relId with the skill and dicSkillID tests; no counter or probability
        /// applies to this event.
        /// </summary>
        public void OnAtkEntityFirstAtk(IEntityAble atkEntity, int relId, int targetId, int skillId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_first_atk].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    bool skillCheck = true;
                    if (ev.dicSkillID != null && skillId != 0)
                    {
                        skillCheck = skillCheck && ev.dicSkillID.ContainsKey(skillId);
                    }
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !skillCheck)
                    {
                        continue;
                    }

                    BattleEventAtkEntityFirstAtkCallParam param = new BattleEventAtkEntityFirstAtkCallParam();
                    param.atkEntity = atkEntity;
                    param.relId = relId;
                    param.targetId = targetId;
                    ev.callBase(param, BattleDefine.Event.atk_entity_first_atk);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId with IsMatchSkill only. Listeners with a triggerNum are capped per
        /// directRelId by the same counting scheme as OnAtkEntityAtk, but the count is not passed
        /// on. Callers that omit directRelId all share counter key 0.
        /// </summary>
        public void OnAtkEntityAllTargetFirstAtk(IEntityAble atkEntity, int relId, int targetId, int skillId, bool isEnergyAtk, int directRelId =0)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_all_target_first_atk].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    bool triggerEnough = true;
                    // The counter advances for every call that passes the skill test, with no
                    // earlier gate; for example, with triggerNum 2 the third and later calls for
                    // the same directRelId are dropped.
                    if (ev.triggerNum != 0)
                    {
                        //连续触发
                        int value;
                        Dictionary<int, int> dic = ev.dicTriggerNum;
                        if (dic.TryGetValue(directRelId, out value))
                        {
                            if (value >= ev.triggerNum)
                            {
                                triggerEnough = false;
                            }
                            else
                            {
                                value++;
                            }
                        }
                        else
                        {
                            value = 1;
                        }
                        dic[directRelId] = value;
                    }
                    if (triggerEnough)
                    {
                        BattleEventAtkEntityAllTargetFirstAtkCallParam param = new BattleEventAtkEntityAllTargetFirstAtkCallParam();
                        param.atkEntity = atkEntity;
                        param.relId = relId;
                        param.targetId = targetId;
                        param.isEnergyAtk = isEnergyAtk;
                        ev.callBase(param, BattleDefine.Event.atk_entity_all_target_first_atk);
                    }

                }
            }
        }

        /// <summary>
        /// Entity tier for relId. A listener with isCheckCrit fires only on crits; there is no
        /// dicSkillID test for this event, only IsMatchSkill.
        /// </summary>
        public void OnMarkAtkEntityAtk(IEntityAble atkEntity, int relId, int targetId, int skillId, bool isCrit)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.mark_atk_entity_atk].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    bool skillCheck = true;
                    if (ev.isCheckCrit)
                    {
                        skillCheck &= isCrit;
                    }

                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !skillCheck)
                    {
                        continue;
                    }

                    BattleEventMarkAtkEntityAtk param = new BattleEventMarkAtkEntityAtk();
                    param.atkEntity = atkEntity;
                    param.relId = relId;
                    param.targetId = targetId;
                    ev.callBase(param, BattleDefine.Event.mark_atk_entity_atk);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId with IsMatchSkill only; listeners receive the facing target
        /// position and the energy flag.
        /// </summary>
        public void OnAtkEntityTurnToward(BattleBaseAtkEntity atkEntity, int relId, int skillId, VInt3 targetPos, bool isEnergyAtk)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_turn_toward].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventAtkEntityTurnTowardCallParam param = new BattleEventAtkEntityTurnTowardCallParam();
                    param.atkEntity = atkEntity;
                    param.relId = relId;
                    param.targetPos = targetPos;
                    param.isEnergyAtk = isEnergyAtk;
                    ev.callBase(param, BattleDefine.Event.atk_entity_turn_toward);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId with the IsMatchSkill and dicSkillID tests; carries the move's
        /// target position.
        /// </summary>
        public void OnAtkEntityMoveBegin(BattleBaseAtkEntity atkEntity, int relId, int skillId, VInt3 targetPos, bool isEnergyAtk)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_move_begin].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    bool skillCheck = true;
                    if (ev.dicSkillID != null && skillId != 0)
                    {
                        skillCheck = skillCheck && ev.dicSkillID.ContainsKey(skillId);
                    }
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !skillCheck)
                    {
                        continue;
                    }

                    BattleEventAtkEntityMoveBeginCallParam param = new BattleEventAtkEntityMoveBeginCallParam();
                    param.atkEntity = atkEntity;
                    param.relId = relId;
                    param.targetPos = targetPos;
                    param.isEnergyAtk = isEnergyAtk;
                    ev.callBase(param, BattleDefine.Event.atk_entity_move_begin);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId with IsMatchSkill only; unlike the move-begin event, no energy
        /// flag is passed.
        /// </summary>
        public void OnAtkEntityMoveBeginIntervalTime(BattleBaseAtkEntity atkEntity, int relId, int skillId, VInt3 targetPos)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_move_begin_interval_time].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventAtkEntityMoveBeginIntervalTimeCallParam param = new BattleEventAtkEntityMoveBeginIntervalTimeCallParam();
                    param.atkEntity = atkEntity;
                    param.relId = relId;
                    param.targetPos = targetPos;
                    ev.callBase(param, BattleDefine.Event.atk_entity_move_begin_interval_time);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId with the skill and dicSkillID tests. splitId and isEnergyAtk
        /// default to 0 and false when omitted.
        /// </summary>
        public void OnAtkEntityMoveComplete(BattleBaseAtkEntity atkEntity, int relId, int skillId, VInt3 targetPos, VInt3 startPos, bool isEnergyAtk = false, int splitId = 0)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_move_complete].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    bool skillCheck = true;
                    if (ev.dicSkillID != null && skillId != 0)
                    {
                        skillCheck = skillCheck && ev.dicSkillID.ContainsKey(skillId);
                    }
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !skillCheck)
                    {
                        continue;
                    }

                    BattleEventAtkEntityMoveCompleteCallParam param = new BattleEventAtkEntityMoveCompleteCallParam();
                    param.atkEntity = atkEntity;
                    param.relId = relId;
                    param.targetPos = targetPos;
                    param.isEnergyAtk = isEnergyAtk;
                    param.splitId = splitId;
                    // An isStartPos listener receives the start position in targetPos instead of
                    // the end position, but only when the caller passed a start position; with a
                    // null startPos it still gets targetPos.
                    if (ev.isStartPos && startPos!=null)
                    {
                        param.targetPos = startPos;
                    }
                    ev.callBase(param, BattleDefine.Event.atk_entity_move_complete);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId. A listener can require the first-found-entity flag and a
        /// dicSkillID hit; atkEntityTriggerNum and fixRangeSize are passed through from the caller
        /// rather than counted here.
        /// </summary>
        public void OnAtkEntityIntervalTime(BattleBaseAtkEntity atkEntity, int relId, int skillId, VInt3 targetPos, bool isEnergyAtk, bool isFirstFindEntity, 
            int atkEntityTriggerNum= 0, int fixRangeSize = 0)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_interval_time].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    bool skillCheck = true;
                    // The &= only narrows, so an isFirstFindEntity listener fires only when the
                    // caller reports a first find, and other listeners ignore the flag.
                    if (ev.isFirstFindEntity)
                    {
                        skillCheck &= isFirstFindEntity;
                    }
                    if (ev.dicSkillID != null && skillId != 0)
                    {
                        skillCheck = skillCheck && ev.dicSkillID.ContainsKey(skillId);
                    }
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !skillCheck)
                    {
                        continue;
                    }

                    BattleEventAtkEntityIntervalTimeCallParam param = new BattleEventAtkEntityIntervalTimeCallParam();
                    param.atkEntity = atkEntity;
                    param.relId = relId;
                    param.targetPos = targetPos;
                    param.isEnergyAtk = isEnergyAtk;
                    param.atkEntityTriggerNum = atkEntityTriggerNum;
                    param.fixRangeSize = fixRangeSize;
                    ev.callBase(param, BattleDefine.Event.atk_entity_interval_time);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId. An isLoopEnd listener fires only on calls with isLoopEnd true;
        /// others fire on every end that passes the skill tests.
        /// </summary>
        public void OnAtkEntityEnd(BattleBaseAtkEntity atkEntity, int relId, int skillId, VInt3 targetPos, bool isLoopEnd = false, bool isEnergyAtk = false)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_end].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    bool skillCheck = true;
                    // skillCheck is still true at this point, so plain assignment has the same
                    // effect as &=; an &= or ordering change would matter only if a check is
                    // inserted above this one.
                    if (ev.isLoopEnd)
                    {
                        skillCheck = isLoopEnd;
                    }
                    if (ev.dicSkillID != null && skillId != 0)
                    {
                        skillCheck = skillCheck && ev.dicSkillID.ContainsKey(skillId);
                    }
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !skillCheck)
                    {
                        continue;
                    }

                    BattleEventAtkEntityEndCallParam param = new BattleEventAtkEntityEndCallParam();
                    param.atkEntity = atkEntity;
                    param.relId = relId;
                    param.targetPos = targetPos;
                    param.isEnergyAtk = isEnergyAtk;
                    ev.callBase(param, BattleDefine.Event.atk_entity_end);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId with IsMatchSkill only; fires before the end event for the same
        /// attack entity.
        /// </summary>
        public void OnAtkEntityEndBefore(BattleBaseAtkEntity atkEntity, int relId, int skillId, VInt3 targetPos, bool isEnergyAtk)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_end_before].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventAtkEntityEndBeforeCallParam param = new BattleEventAtkEntityEndBeforeCallParam();
                    param.atkEntity = atkEntity;
                    param.relId = relId;
                    param.targetPos = targetPos;
                    param.isEnergyAtk = isEnergyAtk;
                    ev.callBase(param, BattleDefine.Event.atk_entity_end_before);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId with IsMatchSkill only; listeners receive the new attack entity
        /// and the releaser id.
        /// </summary>
        public void OnAtkEntityCreate(BattleBaseAtkEntity atkEntity, int relId, int skillId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_create].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventAtkEntityCreateCallParam param = new BattleEventAtkEntityCreateCallParam();
                    param.atkEntity = atkEntity;
                    param.relId = relId;
                    ev.callBase(param, BattleDefine.Event.atk_entity_create);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId. After the skill test, an optional per-directRelId trigger cap
        /// runs, and then the attack entity for directRelId is fetched and one skill/move
        /// combination is excluded.
        /// </summary>
        public void OnAtkEntityKillUnit(int directRelId,int relId, int targetId, int skillId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_kill_unit].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    bool triggerEnough = true;
                    // The counter is updated before the exclusion below is checked, so a kill that
                    // the exclusion suppresses still uses up one of the listener's triggers for
                    // that directRelId.
                    if (ev.triggerNum != 0)
                    {
                        //连续触发
                        int value;
                        Dictionary<int, int> dic = ev.dicTriggerNum;
                        if (dic.TryGetValue(directRelId, out value))
                        {
                            if (value >= ev.triggerNum)
                            {
                                triggerEnough = false;
                            }
                            else
                            {
                                value++;
                            }
                        }
                        else
                        {
                            value = 1;
                        }
                        dic[directRelId] = value;
                    }

                    if (triggerEnough)
                    {
                        // GetAtkEntity may return null; a null entity does not block the call, and
                        // listeners then receive a null atkEntity. The exclusion applies only when
                        // the entity exists, has skillId 40102 and is at moveIndex 2.
                        BattleBaseAtkEntity atkEntity = battleEntityProxy.GetAtkEntity(directRelId);
                        //优化圣剑新版修改不杀人计数问题
                        if(null == atkEntity || !(atkEntity.entityData.skillId == 40102 && atkEntity.moveIndex == 2))
                        {
                            BattleEventAtkEntityKillUnitCallParam param = new BattleEventAtkEntityKillUnitCallParam();
                            param.atkEntity = atkEntity;
                            param.relId = relId;
                            param.targetId = targetId;
                            ev.callBase(param, BattleDefine.Event.atk_entity_kill_unit);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entity tier for relId with IsMatchSkill only; the entity parameter is a BattleBaseEntity
        /// rather than an attack entity, and listeners receive it along with the skill id.
        /// </summary>
        public void OnAfterSkillSameCrit(BattleBaseEntity atkEntity,int relId,int skillId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_after_same_crit].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventAtkEntityAfterSameCritCallParam param = new BattleEventAtkEntityAfterSameCritCallParam();
                    param.atkEntity = atkEntity;
                    param.relId = relId;
                    param.skillId = skillId;
                    ev.callBase(param, BattleDefine.Event.atk_entity_after_same_crit);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId with IsMatchSkill only; carries the attack entity, its target
        /// position and the skill id.
        /// </summary>
        public void OnSkillSameCrit(BattleBaseAtkEntity atkEntity, int relId, int skillId, VInt3 targetPos)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_same_crit].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventAtkEntitySameCritCallParam param = new BattleEventAtkEntitySameCritCallParam();
                    param.atkEntity = atkEntity;
                    param.relId = relId;
                    param.targetPos = targetPos;
                    param.skillId = skillId;
                    ev.callBase(param, BattleDefine.Event.atk_entity_same_crit);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId with IsMatchSkill only; splitId tells listeners which split
        /// produced the event.
        /// </summary>
        public void OnAtkEntitySplit(BattleBaseAtkEntity atkEntity, int relId, int skillId, VInt3 targetPos, int splitId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_split].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventAtkEntitySplitCallParam param = new BattleEventAtkEntitySplitCallParam();
                    param.atkEntity = atkEntity;
                    param.relId = relId;
                    param.targetPos = targetPos;
                    param.splitId = splitId;
                    ev.callBase(param, BattleDefine.Event.atk_entity_split);
                }
            }
        }
        /// <summary>
        /// Entity tier for relId with IsMatchSkill only; carries the position at which the rebound
        /// happens.
        /// </summary>
        public void OnAtkEntityRebound(BattleBaseAtkEntity atkEntity, int relId, int skillId, VInt3 targetPos)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.atk_entity_rebound].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventAtkEntityReboundCallParam param = new BattleEventAtkEntityReboundCallParam();
                    param.atkEntity = atkEntity;
                    param.relId = relId;
                    param.targetPos = targetPos;
                    ev.callBase(param, BattleDefine.Event.atk_entity_rebound);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId with IsMatchSkill only; listeners get the current loopCount,
        /// loopMaxNum and the caller's transInfo instance.
        /// </summary>
        public void OnSkillTreeLoopBegin(int relId, int skillId, int loopCount, int loopMaxNum, SkillRelTransInfo transInfo)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.skill_tree_loop_begin].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventSkillTreeBeginLoopCallParam param = new BattleEventSkillTreeBeginLoopCallParam();
                    param.relId = relId;
                    param.skillId = skillId;
                    param.loopCount = loopCount;
                    param.loopMaxNum = loopMaxNum;
                    param.transInfo = transInfo;
                    ev.callBase(param, BattleDefine.Event.skill_tree_loop_begin);
                }
            }
        }

        /// <summary>
        /// Same shape as the loop-begin dispatch but raised under the loop-end event id and param
        /// type.
        /// </summary>
        public void OnSkillTreeLoopEnd(int relId, int skillId, int loopCount, int loopMaxNum, SkillRelTransInfo transInfo)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.skill_tree_loop_end].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventSkillTreeEndLoopCallParam param = new BattleEventSkillTreeEndLoopCallParam();
                    param.relId = relId;
                    param.skillId = skillId;
                    param.loopCount = loopCount;
                    param.loopMaxNum = loopMaxNum;
                    param.transInfo = transInfo;
                    ev.callBase(param, BattleDefine.Event.skill_tree_loop_end);
                }
            }
        }

        /// <summary>
        /// Same shape as the loop-begin dispatch, raised for each loop step under its own event id.
        /// </summary>
        public void OnSkillTreeLoop(int relId, int skillId, int loopCount, int loopMaxNum, SkillRelTransInfo transInfo)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.skill_tree_loop].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventSkillTreeLoopCallParam param = new BattleEventSkillTreeLoopCallParam();
                    param.relId = relId;
                    param.skillId = skillId;
                    param.loopCount = loopCount;
                    param.loopMaxNum = loopMaxNum;
                    param.transInfo = transInfo;
                    ev.callBase(param, BattleDefine.Event.skill_tree_loop);
                }
            }
        }

        /// <summary>
        /// Entity tier keyed by targetId, the entity losing hp, with no skill or hit-type filter.
        /// It returns only the sum of listener deltas, not the adjusted amount, so the caller
        /// applies it. Each listener sees the original reduceHp, not a running value. Example:
        /// reduceHp 100 and listener returns -30 and +10 give -20.
        /// </summary>
        public long OnReduceHp(int relId, int targetId, long reduceHp, int skillId, BattleDefine.HitType hitType)
        {
            long deltaChange = 0;
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.reduce_hp].TryGetValue(targetId, out records))
            {
                foreach (var ev in records.Items())
                {
                    BattleEventReduceHpCallParam param = new BattleEventReduceHpCallParam();
                    param.relId = relId;
                    param.reduceHp = reduceHp;
                    param.skillId = skillId;
                    param.hitType = hitType;

                    long change = ev.callBase(param, BattleDefine.Event.reduce_hp);
                    // Skipping zero returns leaves the sum unchanged; a zero return means the
                    // listener has no adjustment.
                    if (change != 0)
                    {
                        deltaChange += change;
                    }
                }
            }
            return deltaChange;
        }

        /// <summary>
        /// Entity tier keyed by targetId. Unlike OnReduceHp, it returns the adjusted heal amount
        /// itself, clamped at 0 once after all listeners. Example: increaseHp 100 with deltas -30
        /// and -90 gives -20, which is returned as 0.
        /// </summary>
        public long OnIncreaseHp(int relId, int targetId, long increaseHp)
        {
            long deltaChange = 0;
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.increase_hp].TryGetValue(targetId, out records))
            {
                foreach (var ev in records.Items())
                {
                    BattleEventIncreaseHpCallParam param = new BattleEventIncreaseHpCallParam();
                    param.relId = relId;
                    param.increaseHp = increaseHp;
                    long change = ev.callBase(param, BattleDefine.Event.increase_hp);
                    if (change != 0)
                    {
                        deltaChange += change;
                    }
                }

            }
            // The clamp runs once at the end, so a large negative from one listener can be offset
            // by a later positive one before flooring.
            increaseHp += deltaChange;
            if (increaseHp < 0)
            {
                increaseHp = 0;
            }
            return increaseHp;
        }

        /// <summary>
        /// Entity tier keyed by relId, the dealer rather than the target; returns the summed
        /// listener deltas and leaves applying them to the caller.
        /// </summary>
        public long OnRealDmg(int relId, int targetId)
        {
            long deltaChange = 0;
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.real_dmg].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    BattleEventRealDmgCallParam param = new BattleEventRealDmgCallParam();
                    param.relId = relId;
                    param.targetId = targetId;
                    long change = ev.callBase(param, BattleDefine.Event.real_dmg);
                    if (change != 0)
                    {
                        deltaChange += change;
                    }
                }

            }
            return deltaChange;
        }

        /// <summary>
        /// Global pass skipping entity-bound entries, then an entity pass for relId, each applying
        /// dicSkillID and IsMatchSkill. Both passes walk the set's nodes through First and Next
        /// instead of foreach.
        /// </summary>
        public void OnRelSkill(int relId, int skillId, int centerGrid, GeometryEntitySkill skill, SkillRelTransInfo transInfo, int firstEntityId)
        {
            //注册事件时没有指定实体ID匹配所有
            var node = eventListener.Get(BattleDefine.Event.rel_skill).Items().First;
            while (node != null)
            {
                var ev = node.Value;
                // Every path through the loop must advance node before continuing; a branch that
                // does not would loop on the same node forever.
                if (ev.entityId != 0)
                {
                    node = node.Next;
                    continue;
                }

                //技能ID匹配
                bool skillCheck = true;
                if (ev.dicSkillID != null && skillId != 0)
                {
                    skillCheck = skillCheck && ev.dicSkillID.ContainsKey(skillId);
                }

                if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !skillCheck)
                {
                    node = node.Next;
                    continue;
                }
                BattleEventRelSkillCallParam param = new BattleEventRelSkillCallParam();
                param.relId = relId;
                param.isRel = true;
                param.centerGrid = centerGrid;
                param.skillId = skillId;
                param.transInfo = transInfo;
                param.firstEntityId = firstEntityId;
                ev.callBase(param, BattleDefine.Event.rel_skill);
                // node.Next is read after callBase returns, so the next node is taken from the
                // list as it stands after the callback.
                node = node.Next;
            }
            //注册了实体ID(目前没用)
            FifoSet<BattleEventParam> records;
            // Second pass over listeners registered for relId; the existing filters here mirror
            // the global pass minus the entityId skip.
            if (dicEventListener[BattleDefine.Event.rel_skill].TryGetValue(relId,out records))
            {
                node = records.Items().First;
                while (node != null)
                {
                    var ev = node.Value;
                    //技能匹配
                    bool skillCheck = true;
                    if (ev.dicSkillID != null && skillId != 0)
                    {
                        skillCheck = skillCheck && ev.dicSkillID.ContainsKey(skillId);
                    }
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !skillCheck)
                    {
                        node = node.Next;
                        continue;
                    }
                    BattleEventRelSkillCallParam param = new BattleEventRelSkillCallParam();
                    param.relId = relId;
                    param.isRel = true;
                    param.centerGrid = centerGrid;
                    param.skillId = skillId;
                    param.transInfo = transInfo;
                    param.firstEntityId = firstEntityId;
                    ev.callBase(param, BattleDefine.Event.rel_skill);
                    node = node.Next;
                }
            }
        }

        /// <summary>
        /// Entity tier for relId with IsMatchSkill only; listeners receive the triggered skill's
        /// id.
        /// </summary>
        public void OnTriggerSkill(int relId, int skillId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.trigger_skill].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventTriggerSkillCallParam param = new BattleEventTriggerSkillCallParam();
                    param.relId = relId;
                    param.skillId = skillId;
                    ev.callBase(param, BattleDefine.Event.trigger_skill);
                }
            }
        }

        /// <summary>
        /// Entity tier keyed by relId with IsMatchSkill only; dmgValue is passed through as given.
        /// </summary>
        public void OnBeSkillDmg(int skillId, int relId, int targetId, long dmgValue)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.be_skill_dmg].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventBeSkillDmgCallParam param = new BattleEventBeSkillDmgCallParam();
                    param.relId = relId;
                    param.skillId = skillId;
                    param.dmgValue = dmgValue;
                    ev.callBase(param, BattleDefine.Event.be_skill_dmg);
                }
            }
        }

        /// <summary>
        /// Global set only. Each listener's long return is cast to int and added, and the running
        /// total is floored at 0 after every listener, so order matters. Example: returns -5 then
        /// +8 give 0 then 8, while +8 then -5 give 3.
        /// </summary>
        public long OnKillUnitGetSp(EntityData targetEntityData)
        {
            int deltaChange = 0;
            foreach (var ev in eventListener.Get(BattleDefine.Event.kill_unit_get_sp).Items())
            {
                BattleEventKillUnitGetSpCallParam param = new BattleEventKillUnitGetSpCallParam();
                param.entityData = targetEntityData;
                long change = ev.callBase(param, BattleDefine.Event.kill_unit_get_sp);
                if (change != 0)
                {
                    deltaChange = deltaChange + (int)change;
                }

                // The floor runs inside the loop, so a negative total from an early listener is
                // zeroed before later listeners add to it.
                if (deltaChange < 0)
                {
                    deltaChange = 0;
                }
            }
            return deltaChange;
        }

        /// <summary>
        /// Entity tier for relId with IsMatchSkill only; passes the killed target's id.
        /// </summary>
        public void OnSkillKillUnit(int relId, int targetId, int skillId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.skill_kill_unit].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventSkillKillUnitCallParam param = new BattleEventSkillKillUnitCallParam();
                    param.relId = relId;
                    param.targetId = targetId;
                    ev.callBase(param, BattleDefine.Event.skill_kill_unit);
                }
            }
        }

        /// <summary>
        /// Entity tier keyed by baseId rather than an instance id, so every listener registered
        /// under that base id fires with the new kill count.
        /// </summary>
        public void OnChangeKillNum(int baseId, int killNum)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.change_kill_num].TryGetValue(baseId, out records))
            {
                foreach (var ev in records.Items())
                {
                    BattleEventChangeKillNumCallParam param = new BattleEventChangeKillNumCallParam();
                    param.baseId = baseId;
                    param.killNum = killNum;
                    ev.callBase(param, BattleDefine.Event.change_kill_num);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId. A listener's buffId of 0 matches every buff; a nonzero one must
        /// equal the killing buff.
        /// </summary>
        public void OnBuffKillUnit(int relId, int targetId, int buffId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.buff_kill_unit].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    int spellBuffBaseID = ev.buffId;
                    if (spellBuffBaseID != 0 && spellBuffBaseID != buffId)
                    {
                        continue;
                    }

                    BattleEventBuffKillUnitCallParam param = new BattleEventBuffKillUnitCallParam();
                    param.relId = relId;
                    param.targetId = targetId;
                    ev.callBase(param, BattleDefine.Event.buff_kill_unit);
                }
            }
        }

        /// <summary>
        /// Global pass, then an entity pass for relId. Both apply the dicNotSkillID exclusion and a
        /// targetId filter where 0 matches any target. The entity pass also filters on groupIndex
        /// and can replace the target id with a randomised position near the target.
        /// </summary>
        public void OnKillUnit(int relId, int targetId, int groupIndex, int skillId)
        {
            //注册事件时没有指定实体ID匹配所有
            foreach (var ev in eventListener.Get(BattleDefine.Event.kill_unit).Items())
            {
                bool skillCheck = true;
                if (ev.dicNotSkillID != null && skillId != 0 && ev.dicNotSkillID.Contains(skillId))
                {
                    skillCheck = false;
                }

                // Entity-bound entries are skipped here because they are reached through the relId
                // pass below.
                if (ev.entityId != 0 || (ev.targetId != 0 && ev.targetId != targetId) || !skillCheck)
                {
                    continue;
                }
                BattleEventKillUnitCallParam param = new BattleEventKillUnitCallParam();
                param.relId = relId;
                param.targetId = targetId;
                param.groupIndex = groupIndex;
                ev.callBase(param, BattleDefine.Event.kill_unit);
            }
            //注册了实体ID(目前没用)
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.kill_unit].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    bool skillCheck = true;
                    if (ev.dicNotSkillID != null && skillId != 0 && ev.dicNotSkillID.Contains(skillId))
                    {
                        skillCheck = false;
                    }

                    // pos stays null and realTargetID stays targetId unless the listener asks for
                    // scatter and the target can still be found.
                    VInt3 pos = null;
                    int realTargetID = targetId;
                    int randDelta = ev.randDelta;
                    // Scatter example with randDelta 3: x changes by BattleHelper.Random(1, 6) - 3
                    // and z by BattleHelper.Random(1, 3), applied to the value CloneUtils.Copytab
                    // returns. realTargetID is then set to 0 so that listeners use targetPos
                    // instead of the id.
                    if (randDelta != 0)
                    {
                        BattleBaseEntity entity = battleEntityProxy.GetEntity(targetId);
                        if (entity != null)
                        {
                            pos = CloneUtils.Copytab(entity.GetPos());
                            pos.x += BattleHelper.Random(1, 2 * randDelta) - randDelta;
                            pos.z += BattleHelper.Random(1, randDelta);
                            realTargetID = 0;
                        }
                    }

                    // The filter runs after the scatter step, so a listener that is then skipped
                    // has still drawn its random numbers and fetched the entity.
                    if ((ev.targetId != 0 && ev.targetId != targetId) || (ev.groupIndex != 0 && ev.groupIndex != groupIndex) || !skillCheck)
                    {
                        continue;
                    }

                    BattleEventKillUnitCallParam param = new BattleEventKillUnitCallParam();
                    param.relId = relId;
                    // When scatter happened, targetId is 0 and targetPos holds the scattered
                    // point; otherwise targetPos is null and targetId is the real target.
                    param.targetId = realTargetID;
                    param.groupIndex = groupIndex;
                    param.targetPos = pos;
                    ev.callBase(param, BattleDefine.Event.kill_unit);
                }
            }
        }

        // 协助击杀
        public void OnAssistKillUnit(int relId, int targetId)
        {
            // Assist kills reuse the kill-unit param type under their own event id; entity tier
            // for relId with no filter.
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.assist_kill_unit].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    BattleEventKillUnitCallParam param = new BattleEventKillUnitCallParam();
                    param.relId = relId;
                    param.targetId = targetId;
                    ev.callBase(param, BattleDefine.Event.assist_kill_unit);
                }
            }
        }

        public void OnRoundStart(int round)
        {
            // Global set only, no filter; every listener receives the round number.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.round_start);
            foreach (var ev in records.Items())
            {
                BattleEventRoundStartCallParam param = new BattleEventRoundStartCallParam();
                param.round = round;
                ev.callBase(param, BattleDefine.Event.round_start);
            }
        }

        public void OnGateStart(int gateId)
        {
            // Global set only, no filter; listeners receive the gate id.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.gate_start);
            foreach (var ev in records.Items())
            {
                BattleEventGateStartCallParam param = new BattleEventGateStartCallParam();
                param.gateId = gateId;
                ev.callBase(param, BattleDefine.Event.gate_start);
            }
        }

        public void OnSettleGate(int settleGateId)
        {
            // Reuses the gate-start param type, putting the settled gate id in gateId, but raises
            // it under the settle_gate event id.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.settle_gate);
            foreach (var ev in records.Items())
            {
                BattleEventGateStartCallParam param = new BattleEventGateStartCallParam();
                param.gateId = settleGateId;
                ev.callBase(param, BattleDefine.Event.settle_gate);
            }
        }

        /// <summary>
        /// Entity tier for relId. It returns the summed deltas from listeners whose skill matches.
        /// The out values report the last non-none dmgShow and the largest dmgScaleLevel any
        /// listener left on the param, and both start at none/0 so that a caller with no listeners
        /// gets defaults.
        /// </summary>
        public long OnAmplifySkillDmg(int relId, int targetId, long dmgValue, int skillId, int directRelId, out BattleDefine.DmgShow finalDmgShow, out int finalDmgScaleLevel)
        {
            long deltaChange = 0;
            finalDmgShow = BattleDefine.DmgShow.none;
            finalDmgScaleLevel = 0;
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.amplify_skill_dmg].TryGetValue(relId, out records))
            {
                // A single param object is shared by all listeners. Its input fields are rewritten
                // only for matching listeners, and dmgShow and dmgScaleLevel are never reset, so a
                // value one listener writes is read again for the next matching listener unless
                // that one overwrites it.
                BattleEventAmplifySkillDmgCallParam param = new BattleEventAmplifySkillDmgCallParam();
                foreach (var ev in records.Items())
                {
                    long change = 0;
                    BattleDefine.DmgShow dmgShow = BattleDefine.DmgShow.none;
                    int dmgScaleLevel = 0;
                    if (SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        param.relId = relId;
                        param.targetId = targetId;
                        param.dmgValue = dmgValue;
                        param.skillId = skillId;
                        param.directRelId = directRelId;
                        change = ev.callBase(param, BattleDefine.Event.amplify_skill_dmg);
                        dmgShow = (param.dmgShow != null) ? (BattleDefine.DmgShow)param.dmgShow : BattleDefine.DmgShow.none;
                        dmgScaleLevel = (param.dmgScaleLevel != null) ? (int)param.dmgScaleLevel : 0;
                    }
                    
                    if (change != 0)
                    {
                        deltaChange += change;
                    }

                    // The last listener that reports a non-none display wins; earlier ones are
                    // overwritten.
                    if (dmgShow != BattleDefine.DmgShow.none && dmgShow != 0)
                    {
                        finalDmgShow = dmgShow;
                    }

                    // Picks the largest level, but the first nonzero one is taken whatever its
                    // sign. Example: levels 2, 0, 3 give 3; levels -1, 2 give 2.
                    if (dmgScaleLevel != 0)
                    {
                        if(finalDmgScaleLevel == 0 || dmgScaleLevel > finalDmgScaleLevel)
                        {
                            finalDmgScaleLevel = dmgScaleLevel;
                        }
                    }
                }
            }
            return deltaChange;
        }

        /// <summary>
        /// Entity tier for relId; sums the deltas of listeners that pass IsMatchSkill. One param is
        /// reused across listeners with its fields rewritten before each matching call.
        /// </summary>
        public long OnTotalAmplifyDmg(int relId, int targetId, long dmgValue, int skillId)
        {
            long deltaChange = 0;
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.total_amplify_dmg].TryGetValue(relId, out records))
            {
                BattleEventTotalAmplifyDmgCallParam param = new BattleEventTotalAmplifyDmgCallParam();
                foreach (var ev in records.Items())
                {
                    long change = 0;
                    if (SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        param.relId = relId;
                        param.targetId = targetId;
                        param.dmgValue = dmgValue;
                        param.skillId = skillId;
                        change = ev.callBase(param, BattleDefine.Event.total_amplify_dmg);
                    }
                    if (change != 0)
                    {
                        deltaChange += change;
                    }
                }
            }
            return deltaChange;
        }

        /// <summary>
        /// Global set only. A listener matches when its attr is null or equal to attr. Each
        /// listener returns the new value, not a delta, and the result is floored at 0 after each
        /// one. Example with attrValue 100: the first returns 120; the second sees srcValue 100 and
        /// curValue 120 and returns 90, so 90 is returned.
        /// </summary>
        public long OnSetEntityBaseAttr(string attr, int baseId, int attrValue)
        {
            long resultValue = attrValue;
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.set_entity_base_attr);
            // An empty set returns the input without allocating a param.
            if (records.Count <= 0)
            {
                return resultValue;
            }
            BattleEventSetEntityBaseAttrCallParam param = new BattleEventSetEntityBaseAttrCallParam();
            foreach (var ev in records.Items())
            {
                if (ev.attr != null && ev.attr != attr)
                {
                    continue;
                }

                param.srcValue = attrValue;
                param.curValue = resultValue;
                param.baseId = baseId;
                resultValue = ev.callBase(param, BattleDefine.Event.set_entity_base_attr);
                if (resultValue < 0)
                {
                    resultValue = 0;
                }
            }
            return resultValue;
        }

        /// <summary>
        /// Same chaining as OnSetEntityBaseAttr, where each listener's return replaces the value,
        /// but with no floor, so a negative return is passed on and can be returned. A new param
        /// per listener carries the attr name and the unit context.
        /// </summary>
        public long OnSetMonsterBaseAttr(string attr, int baseId, long attrValue, BattleDefine.UnitCategoryType unitCategoryType, int groupIndex, bool isHeroSummon)
        {
            long resultValue = attrValue;
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.set_monster_base_attr);

            foreach (var ev in records.Items())
            {
                if (ev.attr != null && ev.attr != attr)
                {
                    continue;
                }

                resultValue = ev.callBase(new BattleEventSetMonsterAttrCallParam()
                {
                    attr = attr, isHeroSummon = isHeroSummon, srcValue = attrValue, curValue = resultValue, baseId = baseId,
                    unitCategoryType = unitCategoryType, groupIndex = groupIndex
                }, BattleDefine.Event.set_monster_base_attr);
            }

            return resultValue;
        }

        /// <summary>
        /// Global set only with no filter. Each listener receives its own attr plus the caller's
        /// attrDict and attrHpData objects, and its return value is ignored, so any effect must
        /// come from changes to those objects. The method returns 1 in every case.
        /// </summary>
        public long OnSetMonsterExtraAttr(BattleDefine.UnitCategoryType unitCategoryType, int baseId, int groupIndex, bool isHeroSummon, EntityAttrDataInfo attrDict, AttrHpData attrHpData)
        {
            var records = eventListener.Get(BattleDefine.Event.set_monster_extra_attr).Items();

            foreach (var ev in records)
            {
                ev.callBase(new BattleEventSetMonsterExtraAttrCallParam()
                {
                    attr = ev.attr, isHeroSummon = isHeroSummon, baseId = baseId, unitCategoryType = unitCategoryType, groupIndex = groupIndex, 
                    attrDict = attrDict, attrHpData = attrHpData
                }, BattleDefine.Event.set_monster_extra_attr);
            }

            return 1;
        }

        /// <summary>
        /// Same chaining as the base-attr dispatch, floored at 0 after each listener. The attr name
        /// is used only for filtering and is not set on the param.
        /// </summary>
        public long OnSetMonsterTotalAttr(string attr, int baseId, long attrValue, BattleDefine.UnitCategoryType unitCategoryType, int groupIndex, bool isHeroSummon)
        {
            long resultValue = attrValue;
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.set_monster_total_attr);
            foreach (var ev in records.Items())
            {
                if (ev.attr != null && ev.attr != attr)
                {
                    continue;
                }

                //使用动态参数：这里的命名是反的，srcValue目标最终值，curValue目标基础值
                resultValue = ev.callBase(new BattleEventSetMonsterAttrCallParam()
                {
                    isHeroSummon = isHeroSummon, srcValue = attrValue, curValue = resultValue, baseId = baseId,
                    unitCategoryType = unitCategoryType, groupIndex = groupIndex
                }, BattleDefine.Event.set_monster_total_attr);

                if (resultValue < 0)
                {
                    resultValue = 0;
                }
            }
            return resultValue;
        }

        /// <summary>
        /// Global pass skipping entity-bound entries, then an entity pass for relId, both walking
        /// nodes manually. Filters: isActive listeners need a completion without a cooldown reset,
        /// then dicSkillID and IsMatchSkill.
        /// </summary>
        public void OnRelSkillComplete(int relId, int skillId, bool isResetCD)
        {
            //注册事件时没有指定实体ID匹配所有
            var node = eventListener.Get(BattleDefine.Event.rel_skill_complete).Items().First;
            while (node != null)
            {
                var ev = node.Value;
                if (ev.entityId != 0)
                {
                    node = node.Next;
                    continue;
                }

                //匹配主动技能是否需要重置CD
                bool skillCheck = true;
                // For isActive listeners a completion that resets the cooldown is ignored;
                // listeners without the flag fire either way.
                if (ev.isActive)
                {
                    skillCheck = (!isResetCD);
                }

                //技能ID匹配
                if (ev.dicSkillID != null && skillId != 0)
                {
                    bool returnVal;
                    bool hasVal;
                    // Here the dicSkillID value must also be true, unlike the other dispatchers
                    // that only test ContainsKey. Example: with dicSkillID {5: false}, skill 5 is
                    // rejected here but would pass the same test in OnRelSkill.
                    returnVal = ev.dicSkillID.TryGetValue(skillId, out hasVal);
                    skillCheck = skillCheck && returnVal && hasVal;
                }

                if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !skillCheck)
                {
                    node = node.Next;
                    continue;
                }
                BattleEventRelSkillCompleteCallParam param = new BattleEventRelSkillCompleteCallParam();
                param.relId = relId;
                param.skillId = skillId;
                ev.callBase(param, BattleDefine.Event.rel_skill_complete);
                node = node.Next;
            }
            //注册了实体ID(目前没用)
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.rel_skill_complete].TryGetValue(relId, out records))
            {
                node = records.Items().First;
                while (node != null)
                {
                    var ev = node.Value;
                    //匹配主动技能是否需要重置CD
                    bool skillCheck = true;
                    if (ev.isActive)
                    {
                        skillCheck = (!isResetCD);
                    }
                    //技能匹配
                    if (ev.dicSkillID != null && skillId != 0)
                    {
                        bool returnVal;
                        bool hasVal;
                        returnVal = ev.dicSkillID.TryGetValue(skillId, out hasVal);
                        skillCheck = skillCheck && returnVal && hasVal;
                    }
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !skillCheck)
                    {
                        node = node.Next;
                        continue;
                    }
                    BattleEventRelSkillCompleteCallParam param = new BattleEventRelSkillCompleteCallParam();
                    param.relId = relId;
                    param.skillId = skillId;
                    ev.callBase(param, BattleDefine.Event.rel_skill_complete);
                    node = node.Next;
                }
            }
        }

        public void OnUnitEnterGrid(int id, int baseId, int grid, int groupIndex)
        {
            // Global set only; listeners fire as a unit enters a grid.
            foreach (var ev in eventListener.Get(BattleDefine.Event.unit_enter_grid).Items())
            {
                bool groupCheck = true;
                if (ev.groupIndex != 0)
                {
                    groupCheck = (ev.groupIndex == groupIndex);
                }

                // With listenGrids null neither the grid nor the group is checked, so an unlimited
                // listener fires for every group. With listenGrids set the grid must be listened
                // and, if ev.groupIndex is nonzero, the group must match.
                if (ev.listenGrids != null && !(ev.HasListenGrid(grid) && groupCheck))
                {
                    continue;
                }
                BattleEventUnitEnterGridCallParam param = new BattleEventUnitEnterGridCallParam();
                param.id = id;
                param.baseId = baseId;
                param.grid = grid;
                ev.callBase(param, BattleDefine.Event.unit_enter_grid);
            }
        }

        public void OnUnitExitGrid(int id, int baseId, int grid, int nextGrid)
        {
            foreach (var ev in eventListener.Get(BattleDefine.Event.unit_exit_grid).Items())
            {
                // With listenGrids set, only a move from a listened grid to an unlisted one fires.
                // Example with listenGrids {3, 4}: 3 to 4 is skipped and 3 to 5 fires.
                if (ev.listenGrids != null && !(ev.HasListenGrid(grid) && !ev.HasListenGrid(nextGrid)))
                {
                    continue;
                }

                BattleEventUnitExitGridCallParam param = new BattleEventUnitExitGridCallParam();
                param.id = id;
                param.baseId = baseId;
                param.grid = grid;
                ev.callBase(param, BattleDefine.Event.unit_exit_grid);
            }
        }

        /// <summary>
        /// Entity tier keyed by targetId, the entity about to die, with no filter.
        /// </summary>
        public void OnPreReadyDie(int relId, int targetId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.pre_ready_die].TryGetValue(targetId, out records))
            {
                foreach (var ev in records.Items())
                {
                    BattleEventPreReadyDieCallParam param = new BattleEventPreReadyDieCallParam();
                    param.relId = relId;
                    param.targetId = targetId;
                    ev.callBase(param, BattleDefine.Event.pre_ready_die);
                }
            }
        }

        /// <summary>
        /// Entity tier keyed by targetId with no filter; raised under the pre_die id, separate from
        /// the pre-ready step.
        /// </summary>
        public void OnPreDie(int relId, int targetId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.pre_die].TryGetValue(targetId, out records))
            {
                foreach (var ev in records.Items())
                {
                    BattleEventPreDieCallParam param = new BattleEventPreDieCallParam();
                    param.relId = relId;
                    param.targetId = targetId;
                    ev.callBase(param, BattleDefine.Event.pre_die);
                }
            }
        }

        /// <summary>
        /// Runs the entity tier for targetId first, then the global set filtered by base id, so
        /// entity-bound listeners fire before global ones.
        /// </summary>
        public void OnSummonDisappear(int relId, int targetId, int baseId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.summon_disappear].TryGetValue(targetId, out records))
            {
                foreach (var ev in records.Items())
                {
                    BattleEventSummonNormalDisappearCallParam param = new BattleEventSummonNormalDisappearCallParam();
                    param.relId = relId;
                    param.targetId = targetId;
                    param.baseId = baseId;
                    ev.callBase(param, BattleDefine.Event.summon_disappear);
                }
            }

            var node = eventListener.Get(BattleDefine.Event.summon_disappear).Items().First;
            while (node != null)
            {
                var ev = node.Value;
                // Entries with a nonzero entityId were dispatched above, from their summon's own set.
                if (ev.entityId != 0)
                {
                    node = node.Next;
                    continue;
                }

                // A baseId of 0 matches any base id, but a present dicBaseId replaces that test
                // entirely. Example: baseId 0 with dicBaseId {11} rejects base 12.
                bool baseCheck = (ev.baseId == 0 || ev.baseId == baseId);
                if (ev.dicBaseId != null)
                {
                    baseCheck = ev.dicBaseId.Contains(baseId);
                }

                if (!baseCheck)
                {
                    node = node.Next;
                    continue;
                }
                BattleEventSummonNormalDisappearCallParam param = new BattleEventSummonNormalDisappearCallParam();
                param.relId = relId;
                param.targetId = targetId;
                param.baseId = baseId;
                ev.callBase(param, BattleDefine.Event.summon_disappear);
                node = node.Next;
            }
        }

        /// <summary>
        /// Global set only. Listeners are filtered by base id (0 matches any, and dicBaseId
        /// overrides it when present) and by entity type (0 matches any).
        /// </summary>
        public void OnCreateUnit(int id, int baseId, int groupIndex, BattleDefine.EntityType entityType, int grid)
        {
            var node = eventListener.Get(BattleDefine.Event.create_unit).Items().First;
            while (node != null)
            {
                var ev = node.Value;
                bool baseCheck = (ev.baseId == 0 || ev.baseId == baseId);
                if (ev.dicBaseId != null)
                {
                    baseCheck = ev.dicBaseId.Contains(baseId);
                }
                if (!baseCheck)
                {
                    node = node.Next;
                    continue;
                }
                if (ev.entityType != 0 && ev.entityType != entityType)
                {
                    node = node.Next;
                    continue;
                }

                BattleEventCreateUnitCallParam param = new BattleEventCreateUnitCallParam();
                param.id = id;
                param.baseId = baseId;
                param.groupIndex = groupIndex;
                param.entityType = entityType;
                param.grid = grid;
                ev.callBase(param, BattleDefine.Event.create_unit);
                node = node.Next;
            }
        }

        public void OnEntityBeHit(int atkId, int targetId, long dmgValue, BattleDefine.AtkType atkType, int ballistic, BattleDefine.HeroDmgType factionDmgType, int directRelId, HeroEnum.Career relCareer = HeroEnum.Career.none, bool isRealRampart = false,int targetGroupIndex=0)
        {
            // Both lookups may return null. The early return below only fires when the target
            // exists, has hp at or below 0 and is not reviving; a missing target does not stop
            // dispatch.
            BattleBaseEntity atkEntity = battleEntityProxy.GetEntity(atkId);
            BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(targetId);
            //造成伤害时找不到攻击者说明已经死亡，黑洞炸弹攻击者为曼德拉时复活怪会触发这个
            if (targetEntity != null && targetEntity.GetAttr(BattleDefine.Attr.hp) <= 0 && !targetEntity.IsState(BattleDefine.EntityState.moster_reviving))
            {
                return;
            }

            //注册事件时没有指定实体ID匹配所有
            foreach (var ev in eventListener.Get(BattleDefine.Event.entity_be_atk).Items())
            {
                bool realRamparCheck = true;
                if (ev.isRealRampart)
                {
                    realRamparCheck &= isRealRampart;
                }
                if (!realRamparCheck)
                {
                    continue;
                }

                // In the global pass a dmgType listener needs the caller to pass a matching
                // faction type; there is no fallback to the attacker's hero config here, unlike
                // the entity pass.
                if (ev.dmgType != BattleDefine.HeroDmgType.none)
                {
                    if (factionDmgType == BattleDefine.HeroDmgType.none || ev.dmgType != factionDmgType)
                    {
                        continue;
                    }
                }
                // groupIndex 0 on the listener matches every target group.
                if (ev.groupIndex != 0 && ev.groupIndex != targetGroupIndex)
                {
                    continue;
                }
                BattleEventEntityBeHitCallParam param = new BattleEventEntityBeHitCallParam();
                param.atkId = atkId;
                param.targetId = targetId;
                param.dmgValue = dmgValue;
                param.atkType = atkType;
                param.factionDmgType = factionDmgType;
                param.ballistic = ballistic;
                param.directRelId = directRelId;
                ev.callBase(param, BattleDefine.Event.entity_be_atk);
            }
            //注册了实体ID(目前没用)
            FifoSet<BattleEventParam> records;
            // Entity tier keyed by targetId, so only listeners registered on the hit entity are
            // checked here.
            if (dicEventListener[BattleDefine.Event.entity_be_atk].TryGetValue(targetId, out records))
            {
                foreach (var ev in records.Items())
                {
                    bool dmgCheck = true;
                    if (ev.dmgType != BattleDefine.HeroDmgType.none)
                    {
                        // When the caller passes no faction type, a hero attacker's main_attr_type
                        // stands in for it; a non-hero or missing attacker fails the dmgType
                        // check.
                        if (factionDmgType != BattleDefine.HeroDmgType.none)
                        {
                            dmgCheck = ev.dmgType == factionDmgType;
                        }
                        else if (atkEntity != null && atkEntity.IsHero())
                        {
                            Game.BussinessData.HeroInfo heroInfo =(Game.BussinessData.HeroInfo) atkEntity.GetConfig();
                            dmgCheck = ev.dmgType == (BattleDefine.HeroDmgType)heroInfo.main_attr_type;
                        }
                        else
                        {
                            dmgCheck = false;
                        }
                    }

                    // The attack-type filter applies only when both the listener and the caller
                    // give a nonzero type, so a caller passing 0 matches every listener.
                    if(ev.atkType != 0 && atkType != 0)
                    {
                        dmgCheck = dmgCheck && ev.atkType == atkType;
                    }

                    if (ev.ballistic != 0)
                    {
                        dmgCheck = dmgCheck && ev.ballistic == ballistic;
                    }

                    // A careerType listener needs a known career that matches, plus an attacker
                    // that exists and is not a rampart strategy unit.
                    if (ev.careerType != 0)
                    {
                        dmgCheck = dmgCheck && relCareer != 0 && ev.careerType == relCareer && atkEntity != null && !atkEntity.IsRampartStrategyUnit();
                    }

                    if (!dmgCheck)
                    {
                        continue;
                    }

                    // The group test runs after the damage tests; ordering only affects which
                    // check rejects a listener, not the result.
                    if (ev.groupIndex != 0 && ev.groupIndex != targetGroupIndex)
                    {
                        continue;
                    }
                    BattleEventEntityBeHitCallParam param = new BattleEventEntityBeHitCallParam();
                    param.atkId = atkId;
                    param.targetId = targetId;
                    param.dmgValue = dmgValue;
                    param.atkType = atkType;
                    param.factionDmgType = factionDmgType;
                    param.ballistic = ballistic;
                    param.directRelId = directRelId;
                    ev.callBase(param, BattleDefine.Event.entity_be_atk);
                }
            }
        }

        public void OnPlaceHero(int entityId, int baseId, int grid, int groupIndex, BattleDefine.HeroSource drawSource, int oldHeroId)
        {
            // Global set only. groupIndex 0 matches any group, and a nonzero ev.entityId is
            // compared against the hero's baseId, not its instance id.
            foreach (var ev in eventListener.Get(BattleDefine.Event.place_hero).Items())
            {
                if (ev.groupIndex != 0 && ev.groupIndex != groupIndex)
                {
                    continue;
                }
                if (ev.entityId != 0 && ev.entityId != baseId)
                {
                    continue;
                }
                BattleEventPlaceHeroCallParam param = new BattleEventPlaceHeroCallParam();
                param.id = entityId;
                param.baseId = baseId;
                param.grid = grid;
                param.groupIndex = groupIndex;
                param.drawSource = drawSource;
                param.oldBaseId = oldHeroId;
                ev.callBase(param, BattleDefine.Event.place_hero);
            }
        }

        /// <summary>
        /// Entity tier keyed by targetId. Listeners that carry listenGrids are skipped here, so
        /// only grid-free listeners react to a strategy unit being hit.
        /// </summary>
        public void OnStrategyBeHit(int atkId, int targetId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.strategy_be_hit].TryGetValue(targetId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (ev.listenGrids != null)
                    {
                        continue;
                    }

                    BattleEventStrategyBeHitCallParam param = new BattleEventStrategyBeHitCallParam();
                    param.atkId = atkId;
                    param.targetId = targetId;
                    ev.callBase(param, BattleDefine.Event.strategy_be_hit);
                }
            }
        }
        public void OnPlaceStrategyUnit(int id, int grid)
        {
            // Global set only, with an optional listenGrids pre-filter. Of ev.id and ev.grid, 0
            // means unset. Both unset fire for every unit, only id set needs the same unit id, and
            // only grid set needs the same grid. A listener with both set matches none of the
            // three branches and never fires.
            foreach (var ev in eventListener.Get(BattleDefine.Event.place_strategy_unit).Items())
            {
                if (ev.listenGrids != null && !ev.HasListenGrid(grid))
                {
                    continue;
                }

                bool idCheck = (ev.id == 0);
                bool gridCheck = (ev.grid == 0);

                if (idCheck && gridCheck)
                {
                    BattleEventPlaceStrategyUnitCallParam param = new BattleEventPlaceStrategyUnitCallParam();
                    param.id = id;
                    param.grid = grid;
                    ev.callBase(param, BattleDefine.Event.place_strategy_unit);
                }
                else if (gridCheck && !idCheck && ev.id == id)
                {
                    BattleEventPlaceStrategyUnitCallParam param = new BattleEventPlaceStrategyUnitCallParam();
                    param.id = id;
                    param.grid = grid;
                    ev.callBase(param, BattleDefine.Event.place_strategy_unit);
                }
                else if (idCheck && !gridCheck && ev.grid == grid)
                {
                    BattleEventPlaceStrategyUnitCallParam param = new BattleEventPlaceStrategyUnitCallParam();
                    param.id = id;
                    param.grid = grid;
                    ev.callBase(param, BattleDefine.Event.place_strategy_unit);
                }
            }
        }

        public void OnDeleteStrategyUnit(int id, int grid)
        {
            // Mirrors OnPlaceStrategyUnit for removal: listenGrids pre-filter, then the same three
            // id/grid branches, so a listener with both id and grid set never fires.
            foreach (var ev in eventListener.Get(BattleDefine.Event.delete_strategy_unit).Items())
            {
                if (ev.listenGrids != null && !ev.HasListenGrid(grid))
                {
                    continue;
                }

                bool idCheck = (ev.id == 0);
                bool gridCheck = (ev.grid == 0);

                if (idCheck && gridCheck)
                {
                    BattleEventDeleteStrategyUnitCallParam param = new BattleEventDeleteStrategyUnitCallParam();
                    param.id = id;
                    param.grid = grid;
                    ev.callBase(param, BattleDefine.Event.delete_strategy_unit);
                }
                else if (gridCheck && !idCheck && ev.id == id)
                {
                    BattleEventDeleteStrategyUnitCallParam param = new BattleEventDeleteStrategyUnitCallParam();
                    param.id = id;
                    param.grid = grid;
                    ev.callBase(param, BattleDefine.Event.delete_strategy_unit);
                }
                else if (idCheck && !gridCheck && ev.grid == grid)
                {
                    BattleEventDeleteStrategyUnitCallParam param = new BattleEventDeleteStrategyUnitCallParam();
                    param.id = id;
                    param.grid = grid;
                    ev.callBase(param, BattleDefine.Event.delete_strategy_unit);
                }
            }
        }

        public void OnRemoveHero(int entityId, int baseId, int step, int grid, int groupIndex)
        {
            // Global set only; the sole filter is listenGrids, so listeners without grids fire for
            // every removed hero.
            foreach (var ev in eventListener.Get(BattleDefine.Event.remove_hero).Items())
            {
                if (ev.listenGrids != null && !ev.HasListenGrid(grid))
                {
                    continue;
                }

                BattleEventRemoveHeroCallParam param = new BattleEventRemoveHeroCallParam();
                param.id = entityId;
                param.baseId = baseId;
                param.step = step;
                param.grid = grid;
                param.groupIndex = groupIndex;
                ev.callBase(param, BattleDefine.Event.remove_hero);
            }
        }

        public void OnRemoveEntity(int id, int baseId, BattleDefine.EntityType entityType)
        {
            // Global pass, then an entity pass keyed by baseId rather than the instance id. In
            // both, entityType none matches any removed entity and any other value needs an exact
            // match.
            foreach (var ev in eventListener.Get(BattleDefine.Event.remove_entity).Items())
            {
                bool entitTypeCheck = (ev.entityType == BattleDefine.EntityType.none);
                if (entitTypeCheck)
                {
                    BattleEventRemoveEntityCallParam param = new BattleEventRemoveEntityCallParam();
                    param.id = id;
                    param.baseId = baseId;
                    param.entityType = entityType;
                    ev.callBase(param, BattleDefine.Event.remove_entity);
                }
                else if (!entitTypeCheck)
                {
                    if (ev.entityType == entityType)
                    {
                        BattleEventRemoveEntityCallParam param = new BattleEventRemoveEntityCallParam();
                        param.id = id;
                        param.baseId = baseId;
                        param.entityType = entityType;
                        ev.callBase(param, BattleDefine.Event.remove_entity);
                    }
                }
            }
            FifoSet<BattleEventParam> records;
            // Keyed by baseId, so a listener registered with an instance id is not found here.
            if (dicEventListener[BattleDefine.Event.remove_entity].TryGetValue(baseId, out records))
            {
                foreach (var ev in records.Items())
                {
                    bool entitTypeCheck = (ev.entityType == BattleDefine.EntityType.none);
                    if (entitTypeCheck)
                    {
                        BattleEventRemoveEntityCallParam param = new BattleEventRemoveEntityCallParam();
                        param.id = id;
                        param.baseId = baseId;
                        param.entityType = entityType;
                        ev.callBase(param, BattleDefine.Event.remove_entity);
                    }
                    else if (!entitTypeCheck)
                    {
                        if (ev.entityType == entityType)
                        {
                            BattleEventRemoveEntityCallParam param = new BattleEventRemoveEntityCallParam();
                            param.id = id;
                            param.baseId = baseId;
                            param.entityType = entityType;
                            ev.callBase(param, BattleDefine.Event.remove_entity);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Global set only. Listener deltas are added one at a time and the running life is floored
        /// at 1 after each. Example with value 10: a -15 gives -5, which is raised to 1, and a
        /// following +3 gives 4.
        /// </summary>
        public long OnChangeLevelInitLife(int value)
        {
            long resultValue = value;
            foreach (var ev in eventListener.Get(BattleDefine.Event.change_level_init_life).Items())
            {
                BattleEventChangeLevelInitLifeCallParam param = new BattleEventChangeLevelInitLifeCallParam();
                param.srcValue = value;
                param.curValue = resultValue;

                long change = ev.callBase(param, BattleDefine.Event.change_level_init_life);
                if (change != 0)
                {
                    resultValue = resultValue + change;
                }

                if (resultValue < 1)
                {
                    resultValue = 1;
                }
            }
            return resultValue;
        }

        /// <summary>
        /// Entity tier for relId with IsMatchSkill only; reuses the crit param type under the
        /// crit-kill event id.
        /// </summary>
        public void OnSkillCritKill(int relId, int targetId, int skillId)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.skill_crit_kill].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                   
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }
                    BattleEventSkillCritCallParam param = new BattleEventSkillCritCallParam();
                    param.relId = relId;
                    param.targetId = targetId;
                    param.skillId = skillId;
                    ev.callBase(param, BattleDefine.Event.skill_crit_kill);
                }
            }
        }

        /// <summary>
        /// Entity tier for relId. Filters are dicSkillID, then the top-attack flag for listeners
        /// that require it, then IsMatchSkill; relFrame defaults to 0 when omitted.
        /// </summary>
        public void OnSkillCrit(int relId, int targetId, int skillId, int relFrame = 0, bool isTopAttack = false)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.skill_crit].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    //技能ID匹配
                    bool skillCheck = true;
                    if (ev.dicSkillID != null && skillId != 0)
                    {
                        skillCheck = skillCheck && ev.dicSkillID.ContainsKey(skillId);
                    }

                    //是否是顶级攻击
                    if (ev.isTopAttack)
                    {
                        skillCheck &= isTopAttack;
                    }


                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId) || !skillCheck)
                    {
                        continue;
                    }
                    BattleEventSkillCritCallParam param = new BattleEventSkillCritCallParam();
                    param.relId = relId;
                    param.targetId = targetId;
                    param.skillId = skillId;
                    param.relFrame = relFrame;
                    ev.callBase(param, BattleDefine.Event.skill_crit);
                }
            }
        }

        public void OnSkillAtkAfter(int relId, int targetId, int skillId)
        {
            // Entity tier for relId with IsMatchSkill only; passes relId, target and skill ids.
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.skill_atk_after].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }

                    BattleEventSkillAtkAfterCallParam param = new BattleEventSkillAtkAfterCallParam();
                    param.relId = relId;
                    param.targetId = targetId;
                    param.skillId = skillId;
                    ev.callBase(param, BattleDefine.Event.skill_atk_after);
                }
            }
        }

        public void OnSkillCritAfter(int relId, int targetId, int skillId)
        {
            // Entity tier for relId with IsMatchSkill only; same fields as the attack-after
            // dispatch under its own event id.
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.skill_crit_after].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }
                     BattleEventSkillCritAfterCallParam param = new BattleEventSkillCritAfterCallParam();
                    param.relId = relId;
                    param.targetId = targetId;
                    param.skillId = skillId;
                    ev.callBase(param, BattleDefine.Event.skill_crit_after);
                }
            }
        }

        public void OnDoSkillDmgCrit(int relId, int targetId, int skillId)
        {
            // Entity tier keyed by targetId, not relId, so listeners registered on the crit victim
            // fire; listeners receive only targetId.
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.do_skill_dmg_crit].TryGetValue(targetId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (!SkillUtils.IsMatchSkill(ev.skillId, skillId))
                    {
                        continue;
                    }
                    BattleEventDoSkillDmgCritCallParam param = new BattleEventDoSkillDmgCritCallParam();
                    param.targetId = targetId;
                    ev.callBase(param, BattleDefine.Event.do_skill_dmg_crit);
                }
            }
        }

        /// <summary>
        /// Entity tier keyed by targetId. It returns summed deltas plus the same out-value rules as
        /// OnAmplifySkillDmg, but a fresh param is built for each listener, so display values
        /// cannot leak from one listener to the next.
        /// </summary>
        public long OnChangeHitDmg(int relId, int targetId, long dmgValue, BattleDefine.HitType hitType, BattleHitParam hitParams, out BattleDefine.DmgShow finalDmgShow, out int finalDmgScaleLevel)
        {
            long deltaChange = 0;
            finalDmgShow = BattleDefine.DmgShow.none;
            finalDmgScaleLevel = 0;
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.change_hit_dmg].TryGetValue(targetId, out records))
            {
                foreach (var ev in records.Items())
                {
                    long change = 0;
                    BattleDefine.DmgShow dmgShow = BattleDefine.DmgShow.none;
                    int dmgScaleLevel = 0;
                    BattleEventChangeHitDmgCallParam param = new BattleEventChangeHitDmgCallParam();
                    param.relId = relId;
                    param.targetId = targetId;
                    param.dmgValue = dmgValue;
                    param.hitType = hitType;
                    param.hitParams = hitParams;
                    // A listener with hitType none fires for every hit with no skill test.
                    // Otherwise both the hit type and IsMatchSkill against hitParams.skillId must
                    // match, so hitParams must be non-null whenever such a listener is reached.
                    if (ev.hitType == BattleDefine.HitType.none)
                    {
                        change = ev.callBase(param, BattleDefine.Event.change_hit_dmg);
                    }
                    else if (ev.hitType == hitType && SkillUtils.IsMatchSkill(ev.skillId, hitParams.skillId))
                    {
                        change = ev.callBase(param, BattleDefine.Event.change_hit_dmg);
                    }
                    // These are read even when the listener did not fire; the param is fresh, so
                    // its null fields give none and 0.
                    dmgShow = (param.dmgShow != null) ? (BattleDefine.DmgShow)param.dmgShow : BattleDefine.DmgShow.none;
                    dmgScaleLevel = (param.dmgScaleLevel != null) ? (int)param.dmgScaleLevel : 0;
                    if (change != 0)
                    {
                        deltaChange += change;
                    }
                    
                    if (dmgShow != BattleDefine.DmgShow.none && dmgShow != 0)
                    {
                        finalDmgShow = dmgShow;
                    }

                    if (dmgScaleLevel != 0)
                    {
                        if (finalDmgScaleLevel == 0 || dmgScaleLevel > finalDmgScaleLevel)
                        {
                            finalDmgScaleLevel = dmgScaleLevel;
                        }
                    }
                }
            }
            return deltaChange;
        }

        /// <summary>
        /// Entity tier keyed by targetId. Listeners cannot change the damage amount here; they can
        /// only cancel it. The first listener returning exactly 1 turns the hit into 0 damage and
        /// stops the loop, and otherwise the input is returned unchanged.
        /// </summary>
        public long OnChangeTotalHitDmg(int relId, int targetId, long resultValue, BattleDefine.HeroDmgType factionDmgType)
        {
            bool isMiss = false;
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.change_total_hit_dmg].TryGetValue(targetId, out records))
            {
                foreach (var ev in records.Items())
                {
                    BattleEventChangeTotalHitDmgCallParam param = new BattleEventChangeTotalHitDmgCallParam();
                    param.relId = relId;
                    param.targetId = targetId;
                    param.dmgValue = resultValue;
                    param.heroDmgType = factionDmgType;
                    // Any other return, including values other than 1, is treated as no miss.
                    isMiss = ev.callBase(param, BattleDefine.Event.change_total_hit_dmg) == 1;
                    if (isMiss)
                    {
                        break;
                    }
                }
            }

            if (isMiss)
            {
                return 0;
            }

            return resultValue;
        }

        public long OnShareDmg(int relId, int targetId, int dmgValue)
        {
            long deltaChange = 0;
            // The target must exist, because the entity lookup is dereferenced directly. A share
            // id of 0 means the target is in no sharing group, and 0 is returned.
            int shareId = battleEntityProxy.GetEntity(targetId).GetStateInt(BattleDefine.EntityState.share_dmg);
            if (shareId == 0)
            {
                return deltaChange;
            }

            // Global set. A listener takes part when its id equals the target's share id and it is
            // not bound to the target itself. The first pass counts them so that each call in the
            // second pass can be told its 1-based position and the total.
            var records = eventListener.Get(BattleDefine.Event.share_dmg);
            int num = 0;
            foreach (var ev in records.Items())
            {
                if (ev.id != shareId || ev.entityId == targetId)
                {
                    continue;
                }
                num++;
            }

            // Example: three matching listeners are called with index 1, 2, 3 and num 3; the
            // returned value is the sum of their deltas.
            int index = 0;
            foreach (var ev in records.Items())
            {
                if (ev.id != shareId || ev.entityId == targetId)
                {
                    continue;
                }
                index++;
                BattleEventShareDmgCallParam param = new BattleEventShareDmgCallParam();
                param.relId = relId;
                param.dmgValue = dmgValue;
                param.index = index;
                param.num = num;
                long change = ev.callBase(param, BattleDefine.Event.share_dmg);
                if (change != 0)
                {
                    deltaChange += change;
                }
            }
            return deltaChange;
        }

        public void OnMoveDis(int targetId, int dis)
        {
            // Entity tier keyed by targetId with no filter; listeners receive the distance moved.
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.move_dis].TryGetValue(targetId, out records))
            {
                foreach (var ev in records.Items())
                {
                    BattleEventMoveDisCallParam param = new BattleEventMoveDisCallParam();
                    param.targetId = targetId;
                    param.dis = dis;
                    ev.callBase(param, BattleDefine.Event.move_dis);
                }
            }
        }

        public void OnBuffOverlayChange(int relId, int buffId, int overlayNum)
        {
            // Entity tier for relId. The buff id must match exactly, and there is no 0 wildcard,
            // so a listener with buffId 0 only sees buff 0.
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.buff_overlay_change].TryGetValue(relId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (ev.buffId != buffId)
                    {
                        continue;
                    }
                    BattleEventBuffOverlayChangeCallParam param = new BattleEventBuffOverlayChangeCallParam();
                    param.relId = relId;
                    param.buffId = buffId;
                    param.overlayNum = overlayNum;
                    ev.callBase(param, BattleDefine.Event.buff_overlay_change);
                }
            }
        }

        public void OnChangeHeroStep(int heroUnionId, int groupIndex, int oldStep, int newStep, bool isPlace, BattleDefine.HeroSource drawSource = BattleDefine.HeroSource.Unknow)
        {
            // Global set only, no filter; drawSource defaults to HeroSource.Unknow for callers
            // that omit it.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.change_hero_step);
            foreach (var ev in records.Items())
            {
                BattleEventChangeHeroStepCallParam param = new BattleEventChangeHeroStepCallParam();
                param.heroUnionId = heroUnionId;
                param.groupIndex = groupIndex;
                param.oldStep = oldStep;
                param.newStep = newStep;
                param.isPlace = isPlace;
                param.drawSource = drawSource;
                ev.callBase(param, BattleDefine.Event.change_hero_step);
            }
        }

        /// <summary>
        /// Global set. A listener fires when its entityId is 0 or equals the entering entity.
        /// Listener returns are ignored and deltaChange is never modified, so the method returns 0.
        /// </summary>
        public long OnUnitEnterRange(int entityId, int groupIndex)
        {
            int deltaChange = 0;
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.unit_enter_range);
            foreach (var ev in records.Items())
            {
                if (ev.entityId == 0 || ev.entityId == entityId)
                {
                    BattleEventUnitEnterRangeCallParam param = new BattleEventUnitEnterRangeCallParam();
                    param.id = entityId;
                    param.groupIndex = groupIndex;
                    ev.callBase(param, BattleDefine.Event.unit_enter_range);
                }
            }
            return deltaChange;
        }

        /// <summary>
        /// Global set with no filter at all; as with entering, the returned value is always 0.
        /// </summary>
        public long OnUnitExitRange(int entityId, int groupIndex)
        {
            int deltaChange = 0;
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.unit_exit_range);
            foreach (var ev in records.Items())
            {
                BattleEventUnitExitRangeCallParam param = new BattleEventUnitExitRangeCallParam();
                param.id = entityId;
                param.groupIndex = groupIndex;
                ev.callBase(param, BattleDefine.Event.unit_exit_range);
            }
            return deltaChange;
        }

        public void OnMergingGenUnit(int groupIndex, List<GenUnitElement> entitys)
        {
            // Global set. The group must match exactly; unlike most group filters in this class, 0
            // on the listener is not a wildcard.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.merging_gen_unit);
            foreach (var ev in records.Items())
            {
                if (ev.groupIndex != groupIndex)
                {
                    continue;
                }

                ev.callBase(new BattleEventMergingGenUnitCallParam() {entitys = entitys}, BattleDefine.Event.merging_gen_unit);
            }
        }

        public void OnQueueCreateUnit(int groupIndex, BattleBaseEntity entity)
        {
            // Global set with an exact group match and no 0 wildcard; listeners receive the queued
            // entity.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.queue_create_unit);
            foreach (var ev in records.Items())
            {
                if (ev.groupIndex != groupIndex)
                {
                    continue;
                }

                ev.callBase(new BattleEventQueueCreateUnitCallParam() {entity = entity}, BattleDefine.Event.queue_create_unit);
            }
        }

        public void OnBattleHeroChange(int entityId, int grid, int baseId, int groupIndex, BattleDefine.HeroChange heroChange, int oldStep, int newStep)
        {
            // Global set only, no filter; carries grid, step change and the kind of change for the
            // hero.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.battle_hero_change);
            foreach (var ev in records.Items())
            {
                BattleEventHeroChangeCallParam param = new BattleEventHeroChangeCallParam();
                param.baseId = baseId;
                param.groupIndex = groupIndex;
                param.entityId = entityId;
                param.grid = grid;
                param.heroChange = heroChange;
                param.oldStep = oldStep;
                param.newStep = newStep;
                ev.callBase(param, BattleDefine.Event.battle_hero_change);
            }
        }
        //两个卡牌交换位置
        public void OnExchangeGrid(int lastEntityId, int lastBaseId, int selectEntityId, int selectBaseId, int lastGrid, int selectGrid, int groupIndex)
        {
            // Global set only, no filter; listeners receive both sides of the swap (entity, base
            // id and grid for each) plus the group.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.exchange_grid);
            foreach (var ev in records.Items())
            {
                BattleEventExchangeGridCallParam param = new BattleEventExchangeGridCallParam();
                param.lastEntityId = lastEntityId;
                param.selectEntityId = selectEntityId;
                param.lastGrid = lastGrid;
                param.selectGrid = selectGrid;
                param.lastBaseId = lastBaseId;
                param.selectBaseId = selectBaseId;
                param.groupIndex = groupIndex;
                ev.callBase(param, BattleDefine.Event.exchange_grid);
            }
        }

        //回合中卡牌进行融合的监听
        public void OnHeroMerge(int lastBaseId, int selectBaseId, int lastCareer, int selectCareer, int groupIndex, int selectEntityId =0)
        {
            // Global set only, no filter; selectEntityId defaults to 0 when the caller omits it.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.hero_merge);
            foreach(var ev in records.Items())
            {
                BattleEventHeroMergeCallParam param = new BattleEventHeroMergeCallParam();
                param.lastBaseId = lastBaseId;
                param.selectBaseId = selectBaseId;
                param.lastCareer = lastCareer;
                param.selectCareer = selectCareer;
                param.groupIndex = groupIndex;
                param.selectEntityId = selectEntityId;
                ev.callBase(param, BattleDefine.Event.hero_merge);
            }
        }

        //卡牌克隆监听
        public void OnHeroClone(int selectHeroId, int groupIndex)
        {
            // Global set only, no filter; passes the selected hero id and group.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.hero_clone);
            foreach(var ev in records.Items())
            {
                BattleEventHeroCloneCallParam param = new BattleEventHeroCloneCallParam();
                param.selectHeroId = selectHeroId;
                param.groupIndex = groupIndex;
                ev.callBase(param, BattleDefine.Event.hero_clone);
            }
        }

        public void OnBaseLifeChange(int groupIndex, long value, long maxValue, long diff, bool isDie = false)
        {
            // Global set with an exact group match and no wildcard, so each listener follows
            // exactly one group's base life.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.base_life_change);
            foreach (var ev in records.Items())
            {
                if (ev.groupIndex != groupIndex)
                {
                    continue;
                }

                BattleEventBaseLifeChangeCallParam param = new BattleEventBaseLifeChangeCallParam();
                param.groupIndex = groupIndex;
                param.value = value;
                param.maxValue = maxValue;
                param.diff = diff;
                param.isDie = isDie;
                ev.callBase(param, BattleDefine.Event.base_life_change);
            }
        }

        public void OnBaseShieldChange(int groupIndex, long diff, long value=0)
        {
            // Global set with an exact group match; value defaults to 0 when callers report only
            // the diff.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.base_shield_change);
            foreach (var ev in records.Items())
            {
                if (ev.groupIndex != groupIndex)
                {
                    continue;
                }

                BattleEventBaseShieldChangeCallParam param = new BattleEventBaseShieldChangeCallParam();
                param.groupIndex = groupIndex;
                param.diff = diff;
                param.value = value;
                ev.callBase(param, BattleDefine.Event.base_shield_change);
            }
        }

        /// <summary>
        /// Global set with an exact group match. Deltas are added one by one and the running value
        /// is floored at 0 after each listener, so order matters when negatives are involved.
        /// </summary>
        public long OnChangeReduceLevelHp(int groupIndex, int value)
        {
            long resultValue = value;
            foreach (var ev in eventListener.Get(BattleDefine.Event.change_reduce_level_hp).Items())
            {
                if (ev.groupIndex != groupIndex)
                {
                    continue;
                }

                BattleEventChangeReduceLevelHpCallParam param = new BattleEventChangeReduceLevelHpCallParam();
                param.srcValue = value;
                param.curValue = resultValue;

                long change = ev.callBase(param, BattleDefine.Event.change_reduce_level_hp);
                if (change != 0)
                {
                    resultValue = resultValue + change;
                }

                if (resultValue < 0)
                {
                    resultValue = 0;
                }
            }
            return resultValue;
        }

        /// <summary>
        /// Global set with an exact group match. Arithmetic is in int, with each delta cast from
        /// long, and the running value is floored at 0 after each listener. Example: value 5,
        /// deltas -8 and +2 give 0 and then 2.
        /// </summary>
        public long OnChangeHeroPlaceSp(int groupIndex, int baseId, int value)
        {
            int resultValue = value;
            foreach (var ev in eventListener.Get(BattleDefine.Event.change_hero_place_sp).Items())
            {
                if (ev.groupIndex != groupIndex)
                {
                    continue;
                }

                BattleEventChangeHeroPlaceSpCallParam param = new BattleEventChangeHeroPlaceSpCallParam();
                param.srcValue = value;
                param.baseId = baseId;
                param.curValue = resultValue;

                long change = ev.callBase(param, BattleDefine.Event.change_hero_place_sp);
                if (change != 0)
                {
                    resultValue = resultValue + (int)change;
                }

                if (resultValue < 0)
                {
                    resultValue = 0;
                }
            }
            return resultValue;
        }

        public void OnMonsterSpecTypeChange(BuffDefine.SpecType specType)
        {
            // Global set only, no filter; listeners receive the new special type.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.monster_spec_type_change);
            foreach (var ev in records.Items())
            {
                BattleEventMonsterSpecTypeChangeCallParam param = new BattleEventMonsterSpecTypeChangeCallParam();
                param.specType = specType;
                ev.callBase(param, BattleDefine.Event.monster_spec_type_change);
            }
        }

        public void OnEnterDayShop()
        {
            // Global set only; the param carries no data, so listeners learn only that the event
            // happened.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.enter_day_shop);
            foreach (var ev in records.Items())
            {
                BattleEventEnterDayShopCallParam param = new BattleEventEnterDayShopCallParam();
                ev.callBase(param, BattleDefine.Event.enter_day_shop);
            }
        }

        /// <summary>
        /// Entity tier keyed by targetId. The first listener whose call returns exactly 1 makes the
        /// damage immune, and the loop stops there; any other return continues to the next
        /// listener.
        /// </summary>
        public bool CheckImmuneDmg(int atkId, int targetId, int skillId, int buffId, BattleDefine.HeroDmgType factionDmgType)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.immune_dmg].TryGetValue(targetId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (ev.entityId != 0 && ev.entityId != targetId)
                    {
                        continue;
                    }

                    BattleEventCheckImmuneDmgCallParam param = new BattleEventCheckImmuneDmgCallParam();
                    param.atkId = atkId;
                    param.targetId = targetId;
                    param.skillId = skillId;
                    param.buffId = buffId;
                    param.heroDmgType = factionDmgType;
                    long change = ev.callBase(param, BattleDefine.Event.immune_dmg);
                    if (change == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same shape as CheckImmuneDmg under the check_miss_dmg id: the first return of exactly 1
        /// means the hit misses, and the attacker's career is passed for listeners to test.
        /// </summary>
        public bool CheckMissDmg(int atkId, int targetId, int skillId, int buffId, HeroEnum.Career relCareer)
        {
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.check_miss_dmg].TryGetValue(targetId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (ev.entityId != 0 && ev.entityId != targetId)
                    {
                        continue;
                    }

                    BattleEventCheckMissDmgCallParam param = new BattleEventCheckMissDmgCallParam();
                    param.relCareer = relCareer;
                    param.atkId = atkId;
                    param.targetId = targetId;
                    param.skillId = skillId;
                    param.buffId = buffId;
                    long change = ev.callBase(param, BattleDefine.Event.check_miss_dmg);
                    if (change == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void OnRemoveBuff(int buffId, int entityId)
        {
            // Entity tier keyed by entityId, the entity losing the buff, with no buff filter;
            // every listener on that entity sees every removal.
            FifoSet<BattleEventParam> records;
            if (dicEventListener[BattleDefine.Event.remove_buff].TryGetValue(entityId, out records))
            {
                foreach (var ev in records.Items())
                {
                    BattleEventRemoveBuffCallParam param = new BattleEventRemoveBuffCallParam();
                    param.buffId = buffId;
                    param.entityId = entityId;
                    ev.callBase(param, BattleDefine.Event.remove_buff);
                }
            }
        }

        public void OnCreateBuff(int buffId,int entityId,int groupIndex)
        {
            // Global set. The buff id must match exactly, with no 0 wildcard, while groupIndex 0
            // matches any group.
            foreach(var ev in eventListener.Get(BattleDefine.Event.add_buff).Items())
            {
                if(ev.buffId != buffId)
                {
                    continue;
                }
                if(ev.groupIndex != 0 && ev.groupIndex != groupIndex)
                {
                    continue;
                }
                BattleEventCreateBuffCallParam param = new BattleEventCreateBuffCallParam();
                param.buffId = buffId;
                param.entityId = entityId;
                ev.callBase(param,BattleDefine.Event.add_buff);
            }
        }


        public void OnTriggerAquamenBigSkill(int groupIndex)
        {
            // Global set; groupIndex 0 on the listener matches every group.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.trigger_aquaman_big_skill);
            foreach (var ev in records.Items())
            {
                if (ev.groupIndex != 0 && ev.groupIndex != groupIndex)
                {
                    continue;
                }

                BattleEventTriggerAquamanBigSkillCallParam param = new BattleEventTriggerAquamanBigSkillCallParam();
                param.groupIndex = groupIndex;
                ev.callBase(param, BattleDefine.Event.trigger_aquaman_big_skill);
            }
        }

        // 逻辑运行开始
        public void OnBeginRunLogic()
        {
            // Global set only; the param carries no data.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.begin_run_logic);
            foreach (var ev in records.Items())
            {
                BattleEventBeginRunLogicCallParam param = new BattleEventBeginRunLogicCallParam();
                ev.callBase(param, BattleDefine.Event.begin_run_logic);
            }
        }

        //暗龙变化信号，目前来自黑帝
        public void OnDragonChange(int groupIndex)
        {
            // Global set only, with no group filter despite the param carrying groupIndex;
            // listeners check the group themselves if they need to.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.dragon_change);
            foreach (var ev in records.Items())
            {
                BattleEventDragonChangeCallParam param = new BattleEventDragonChangeCallParam();
                param.groupIndex = groupIndex;
                ev.callBase(param, BattleDefine.Event.dragon_change);
            }
        }

        public void OnChangeLine(int groupIndex, int originLineId, int newLineId)
        {
            // Global set only, no filter; passes the old and new line ids with the group.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.change_line);
            foreach (var ev in records.Items())
            {
                BattleEventChangeLineCallParam param = new BattleEventChangeLineCallParam();
                param.groupIndex = groupIndex;
                param.originLineId = originLineId;
                param.newLineId = newLineId;
                ev.callBase(param, BattleDefine.Event.change_line);
            }
        }

        public void OnPassiveExecute(int entityId, int passiveId)
        {
            FifoSet<BattleEventParam> records;
            // Entity tier keyed by entityId. The passive id must match exactly, so a listener with
            // passiveId 0 only fires for passive 0.
            if (dicEventListener[BattleDefine.Event.execute_passive].TryGetValue(entityId, out records))
            {
                foreach (var ev in records.Items())
                {
                    //技能匹配
                    bool skillCheck = true;
                    if (ev.passiveId != passiveId)
                    {
                        skillCheck = false;
                    }

                    if (!skillCheck)
                    {
                        continue;
                    }

                    BattleEventPassiveExecutCallParam param = new BattleEventPassiveExecutCallParam();
                    param.entityId = entityId;
                    param.passiveId = passiveId;
                    ev.callBase(param, BattleDefine.Event.execute_passive);
                }
            }
        }

        public void OnOpenGrid(int grid, int groupIndex)
        {
            // Global set only, no filter; passes the opened grid and its group.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.open_grid);
            foreach (var ev in records.Items())
            {
                BattleEventOpenGridCallParam param = new BattleEventOpenGridCallParam();
                param.grid = grid;
                param.groupIndex = groupIndex;
                ev.callBase(param, BattleDefine.Event.open_grid);
            }
        }

        public void OnHitBarrier(int grid, int groupIndex)
        {
            // Global set only, no filter; passes the grid and group of the barrier hit.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.hit_barrier);
            foreach (var ev in records.Items())
            {
                BattleEventHitBarrierCallParam param = new BattleEventHitBarrierCallParam();
                param.grid = grid;
                param.groupIndex = groupIndex;
                ev.callBase(param, BattleDefine.Event.hit_barrier);
            }
        }

        public void OnMonsterTriggerMode(int targetId, List<int> buffIds, BattleDefine.MonsterTriggerMode mode)
        {
            FifoSet<BattleEventParam> records;
            // Entity tier keyed by targetId. The trigger mode must match exactly, and the buff id
            // list is passed by reference.
            if (dicEventListener[BattleDefine.Event.monster_trigger_mode].TryGetValue(targetId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if(ev.triggerMode != mode)
                    {
                        continue;
                    }
                    BattleEventMonsterTriggerModeCallParam param = new BattleEventMonsterTriggerModeCallParam();
                    param.targetId = targetId;
                    param.buffIds = buffIds;
                    ev.callBase(param, BattleDefine.Event.monster_trigger_mode);
                }
            }
        }
        //派发pvp召唤猪消息
        public void OnPvpSendPig(int round,int sendGroupIndex, int groupIndex)
        {
            // Global set only, no filter; carries both the sending group and the receiving group
            // plus the round.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.pvp_send_pig);
            foreach (var ev in records.Items())
            {
                BattleEventPvpSendPigCallParam param = new BattleEventPvpSendPigCallParam();
                param.round = round;
                param.sendGroupIndex = sendGroupIndex;
                param.groupIndex = groupIndex;
                ev.callBase(param, BattleDefine.Event.pvp_send_pig);
            }
        }

        public void OnUseRogue(int rogueId, int groupIndex)
        {
            // Global set with an exact group match and no 0 wildcard.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.use_rogue);
            foreach (var ev in records.Items())
            {
                if(ev.groupIndex != groupIndex)
                {
                    continue;
                }
                BattleEventUseRogueCallParam param = new BattleEventUseRogueCallParam();
                param.groupIndex = groupIndex;
                param.rogueId = rogueId;
                ev.callBase(param, BattleDefine.Event.use_rogue);
            }
        }

        /// <summary>
        /// Global set with groupIndex 0 as a wildcard. Every listener sees the caller's original
        /// resultValue, not a running total; the deltas are summed and added once, with no floor.
        /// Example: resultValue 50 and deltas -20 and -40 return -10.
        /// </summary>
        public long OnFixChangeLife(IEntityAble atkEntity, int groupIndex, long resultValue)
        {
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.fix_change_life);
            long dis = 0;
            foreach (var ev in records.Items())
            {
                if(ev.groupIndex !=0 && ev.groupIndex != groupIndex)
                {
                    continue;
                }
                long change = ev.callBase(new BattleEventFixChangeLifeCallParam() { atkEntity = atkEntity, groupIndex = groupIndex, resultValue = resultValue }, BattleDefine.Event.fix_change_life);
                if (change != 0)
                {
                    dis += change;
                }
            }

            return resultValue +dis;
        }

        public long OnFixChangeLifeEnd(IEntityAble atkEntity, int groupIndex, long resultValue)
        {
            // Same rule as OnFixChangeLife under the end event id: original value to each
            // listener, summed deltas added once, no floor.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.fix_change_life_end);
            long dis = 0;
            foreach (var ev in records.Items())
            {
                if (ev.groupIndex != 0 && ev.groupIndex != groupIndex)
                {
                    continue;
                }
                long change = ev.callBase(new BattleEventFixChangeLifeCallParam() { atkEntity = atkEntity, groupIndex = groupIndex, resultValue = resultValue }, BattleDefine.Event.fix_change_life_end);
                if (change != 0)
                {
                    dis = dis + change;
                }
            }

            return resultValue + dis;
        }



        public void OnRampartStrategyRel(int defenseId, int groupIndex,int triggerEnergy)
        {
            // Global set. groupIndex 0 and defenseId 0 on the listener each act as wildcards;
            // triggerEnergy is passed through.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.rampart_strategy_rel);
            foreach (var ev in records.Items())
            {
                if (ev.groupIndex != 0 && ev.groupIndex != groupIndex)
                {
                    continue;
                }

                if (ev.defenseId != 0 && ev.defenseId != defenseId)
                {
                    continue;
                }

                BattleEventRampartStrategyRelCallParam param = new BattleEventRampartStrategyRelCallParam();
                param.defenseId = defenseId;
                param.groupIndex = groupIndex;
                param.triggerEnergy = triggerEnergy;
                ev.callBase(param, BattleDefine.Event.rampart_strategy_rel);
            }
        }

        public bool OnInvincibleShieldCheck(IEntityAble targetEntity,int groupIndex)
        {
            // Global set with groupIndex 0 as a wildcard. The first listener returning any nonzero
            // value makes the check true and stops the loop.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.invincible_shield_check);
            foreach (var ev in records.Items())
            {
                if (ev.groupIndex != 0 && ev.groupIndex != groupIndex)
                {
                    continue;
                }
                long change = ev.callBase(new BattleEventInvincibleShieldCheckCallParam() { targetEntity = targetEntity, groupIndex = groupIndex}, BattleDefine.Event.invincible_shield_check);
                if (change != 0)
                {
                    return true;
                }
            }
            return false;
        }

        public int OnChangePassivePreProb(int passiveId, int groupIndex, int prob)
        {
            // Entity tier keyed by passiveId rather than an entity id, and filtered by group with
            // 0 as a wildcard. Each listener sees the original prob. The result is prob plus the
            // summed deltas, floored at 0 through Mathf.Max. Example: prob 30 with deltas -10 and
            // -25 gives -5, so 0 is returned.
            Dictionary<int, FifoSet<BattleEventParam>> dic = dicEventListener[BattleDefine.Event.change_passive_pre_prob];
            int changeProb = 0;
            FifoSet<BattleEventParam> records;
            if (dic.TryGetValue(passiveId, out records))
            {
                foreach (var ev in records.Items())
                {
                    if (ev.groupIndex != 0 && ev.groupIndex != groupIndex)
                    {
                        continue;
                    }

                    long change = ev.callBase(new BattleEventChangePassivePreProbCallParam() { passiveId = passiveId, groupIndex = groupIndex, prob = prob }, BattleDefine.Event.change_passive_pre_prob);
                    if (change != 0)
                    {
                        changeProb = (int)(changeProb + change);
                    }
                }
            }

            return Mathf.Max(0, changeProb + prob);
        }

        //墙减伤免疫技能，必须在卡死状态下，否则自动取消免疫逻辑
        public void OnWallImmunityTrigger(int atkId,int targetId, int groupIndex)
        {
            // Global set with groupIndex 0 as a wildcard; passes attacker and target ids.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.wall_immunity_trigger);
            foreach (var ev in records.Items())
            {
                if (ev.groupIndex != 0 && ev.groupIndex != groupIndex)
                {
                    continue;
                }

                BattleEventWallImmunityTriggerCallParam param = new BattleEventWallImmunityTriggerCallParam();
                param.atkId = atkId;
                param.targetId = targetId;
                ev.callBase(param, BattleDefine.Event.wall_immunity_trigger);
            }
        }

        public void OnVenomDevour(int groupIndex, int changeValue)
        {
            // Global set with groupIndex 0 as a wildcard; changeValue is passed through as the
            // caller gives it.
            FifoSet<BattleEventParam> records = eventListener.Get(BattleDefine.Event.venom_devour);
            foreach (var ev in records.Items())
            {
                if (ev.groupIndex != 0 && ev.groupIndex != groupIndex)
                {
                    continue;
                }

                BattleEventVenomDevourCallParam param = new BattleEventVenomDevourCallParam();
                param.groupIndex = groupIndex;
                param.changeValue = changeValue;
                ev.callBase(param, BattleDefine.Event.venom_devour);
            }
        }
    }
}
