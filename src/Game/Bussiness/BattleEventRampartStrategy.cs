/*
 * Places rampart strategy units on board grids for one group, and feeds an energy meter that
 * drives a skill on the group's main role. RampartStrategyEvent reads its grids and triggers in
 * OnAwake and creates the first units in OnExecute. Later, AddStrategyFun tops the units up on a
 * first 3 or 4 star merge, on base life loss, on a refill timer in OnUpdate, and its
 * OnOpenGridEvent handler moves landmines when grids open. Successful placements report defenseId,
 * groupIndex and triggerEnergy through battleEventCtrl.OnRampartStrategyRel.
 * RampartStrategyRelEvent handles rampart_strategy_rel events that carry those values, caps how
 * much each defense may give, and keeps buffs on the role strategy while energy covers the cost.
 * State carried across runs comes from battleTowerCtrl.towerInheritData, whose per-defense
 * dictionaries are walked by 1-based keys, some ending at a -1 marker.
 */
using System;
using System.Collections.Generic;
using Game.Bussiness;
using Game.BussinessData;
using Unity.Mathematics;

namespace Game.Bussiness
{
    /// <summary>
    /// Driven entirely by named config params. OnAwake picks the grids and subscribes handlers, and
    /// OnExecute places the initial units. Every handler then acts only for this event's
    /// groupIndex.
    /// </summary>
    public class RampartStrategyEvent : EventBase
    {
        bool isCooperate;
        bool isSingleTower;
        List<int> grids;//可放置的格子
        bool isPowerGrid;
        /// <summary>
        /// Null when "每局补充地雷" is absent. In that case no rel_skill handler is registered and the
        /// refill timer never starts.
        /// </summary>
        List<int> landmineAddParams;
        /// <summary>
        /// Landmine count used only by the refill logic. It starts at grids.Count, drops on each
        /// release of the tracked skill, and rises with each refill but is capped at grids.Count.
        /// </summary>
        int curLandmineCount;
        int checkCareer;
        /// <summary>
        /// One-shot flags, so each star step fires its handler at most once for the life of this
        /// event.
        /// </summary>
        bool addStar3, addStar4;
        /// <summary>
        /// Number of units requested from AddStrategyFun when a first star step is reached.
        /// </summary>
        int addStrategyNum;
        int skillId;
        int resetDefenseId;
        bool isMine;
        int lifeLimit;//判定的血量限制
        bool isBulletBoard;//是否接收箭塔助手buff
        /// <summary>
        /// Maps a grid to the landmine entity id placed on it, for unit 80003 only. It is created
        /// in OnExecute, so it is null before that or for other units.
        /// </summary>
        Dictionary<int, int> dicLandmineGrid;
        public override void OnAwake()
        {
            // With "城墙ID" set, this event becomes an energy source. defenseId is fixed, and
            // triggerEnergy is taken from that defense's weapon_skin_trigger_energy, later passed
            // to every OnRampartStrategyRel call.
            if (ExistsParams("城墙ID"))
            {
                this.defenseId = GetInt("城墙ID");
                this.isRampartStrategyRel = true;
                int energy = Game.BussinessData.DT.DefenseData.data_get_defense_base[defenseId].weapon_skin_trigger_energy;
                this.triggerEnergy = energy;
            }
            // Grid choice is layered. "格子" is the default; cooperative mode replaces it with
            // "合作格子"; group 2 in cooperative mode uses "合作2p格子" only when that key exists.
            grids = GetIntList("格子");
            isCooperate = battleProxy.IsCooperate();
            isSingleTower = battleProxy.IsSingleTower();
            if (isCooperate)
            {
                grids = GetIntList("合作格子");
            }
            if (isCooperate && groupIndex == 2)
            {
                if (ExistsParams("合作2p格子"))
                {
                    grids = GetIntList("合作2p格子");
                }
            }
            // Only defense 1002 with unit 80000 takes this path. Here every release of the first
            // skill in "技能列表" reports energy through OnRelPowerGridSkillEvent.
            isPowerGrid = defenseId == 1002 && GetInt("单位ID") == 80000;
            if (isPowerGrid)
            {
                var defense1002 = Game.BussinessData.DT.DefenseData.data_get_defense_base[defenseId];
                triggerEnergy = defense1002.weapon_skin_trigger_energy;
                List<List<int>> skills = GetInt2DList("技能列表");
                BattleEventParam param = new BattleEventParam();
                param.skillId = skills[0][0];
                param.callParam = new Func<BattleEventCallParam, int, long>(OnRelPowerGridSkillEvent);
                AddEvent(BattleDefine.Event.rel_skill, param);
            }
            //攻防互搏 变体核弹
            landmineAddParams = GetIntList("每局补充地雷");//等待时间 补充数量 初始补充次数
            if (landmineAddParams != null)
            {
                int updateUnlockIndex = 0;//大于0 表示该机关上次补充到第几次
                // Restores saved refill state for this defense. Keys from 1 are scanned for the
                // first -1; the key after it holds the remaining refill times and the next one the
                // pending timer. Example: {1:7,2:9,3:-1,4:2,5:3000} gives updateUnlockIndex 3,
                // curLandmineCount 2, curAddLandmineTimes 2, updateAddLandmineTime 3000.
                if (EventBase.battleTowerCtrl.towerInheritData.TryGetValue(defenseId, out var dyData))
                {
                    var dic = dyData.GetIntLongDictionary();
                    for (int i = 1; i <= dic.Count; i++)
                    {
                        if (dic[i] == -1)
                        {
                            updateUnlockIndex = i;
                            break;
                        }
                    }
                    if (updateUnlockIndex > 0)
                    {
                        int index = updateUnlockIndex - 1;
                        curLandmineCount = index < 0 ? 0 : index;
                        curAddLandmineTimes = (int)dic[updateUnlockIndex + 1];
                        updateAddLandmineTime = (int)dic[updateUnlockIndex + 2];
                    }
                }
                // With no saved marker, the battle starts with every grid counted as filled and
                // the configured starting refill count. No timer runs until a landmine is used.
                if (updateUnlockIndex == 0)
                {
                    curLandmineCount = grids.Count;
                    curAddLandmineTimes = landmineAddParams[2];
                }
                // Each release of the first skill in "技能列表" counts as one landmine used
                // (OnRelSkillEvent).
                BattleEventParam param = new BattleEventParam();
                List<List<int>> skills = GetInt2DList("技能列表");
                param.entityId = 0;
                param.skillId = skills[0][0];
                param.callParam = new Func<BattleEventCallParam, int, long>(OnRelSkillEvent);
                AddEvent(BattleDefine.Event.rel_skill, param);
            }

            // The branches below are exclusive, so at most one change_hero_step handler is
            // registered. checkCareer is the career value that HeroEnum.ConfigCareerName maps the
            // "首次职业" name to.
            if (ExistsParams("首次补充地雷"))
            {
                checkCareer = HeroEnum.ConfigCareerName[GetString("首次职业")];
                addStar3 = addStar4 = false;
                addStrategyNum = GetInt("首次补充地雷");
                AddEvent(BattleDefine.Event.change_hero_step, new BattleEventParam
                {
                    callParam = OnChangeHeroStep34Event,
                });
            }
            else if (ExistsParams("首次补充弹板"))
            {
                checkCareer = HeroEnum.ConfigCareerName[GetString("首次职业")];
                addStar3 = addStar4 = false;
                addStrategyNum = GetInt("首次补充弹板");
                AddEvent(BattleDefine.Event.change_hero_step, new BattleEventParam
                {
                    callParam = OnChangeHeroStep4Event,
                });
            }
            else if (GetString("首次3星") == "剧毒新星")
            {
                checkCareer = HeroEnum.ConfigCareerName[GetString("首次职业")];
                addStar3 = false;
                skillId = GetInt("技能ID");
                AddEvent(BattleDefine.Event.change_hero_step, new BattleEventParam
                {
                    callParam = OnChangeHeroStep234Event,
                });
            }
            else if (GetString("首次3星") == "爆燃改装")
            {
                checkCareer = HeroEnum.ConfigCareerName[GetString("首次职业")];
                addStar3 = false;
                resetDefenseId = GetInt("重置CD机关ID");
                // An empty grid list means OnExecute places no units for this config, and
                // AddStrategyFun would find nothing to fill. The event then only acts on the first
                // 3-star merge.
                grids = new List<int>();
                AddEvent(BattleDefine.Event.change_hero_step, new BattleEventParam
                {
                    callParam = OnChangeHeroFirstStep3BaoRanEvent,
                });
            }
            else if (GetString("首次3星") == "炮塔")
            {
                checkCareer = HeroEnum.ConfigCareerName[GetString("首次职业")];
                addStar3 = false;
                resetDefenseId = GetInt("重置CD机关ID");
                // As in the "爆燃改装" branch, grids is emptied so only the cooldown reset has an
                // effect.
                grids = new List<int>();
                AddEvent(BattleDefine.Event.change_hero_step, new BattleEventParam
                {
                    callParam = OnChangeHeroFirstStep3Event,
                });
            }
            // Landmines are added per chunk of lost base life. lifeLimit is CalPctValue of the
            // group's max life with "每血量百分比", and reduceLife starts at 0 to accumulate losses.
            if (ExistsParams("每降血补充地雷"))
            {
                isMine = true;
                int maxLife = (int)battlePvpProxy.GetMaxLife(groupIndex);
                lifeLimit = BattleHelper.CalPctValue(maxLife, GetInt("每血量百分比"));
                this.reduceLife = 0;
                BattleEventParam param = new BattleEventParam();
                param.groupIndex = groupIndex;
                param.callParam = new Func<BattleEventCallParam, int, long>(OnLifeChangeEvent);
                AddEvent(BattleDefine.Event.base_life_change, param);
            }
            // One-shot bounce board activation. In single-tower mode, saved inherit key 100004
            // equal to ActiveBullet marks an earlier activation, and then no handler is
            // registered.
            if (GetString("条件") == "激活弹板")
            {
                if (isSingleTower && ConfigUtils.GetParamInt(battleTowerCtrl.towerInheritData, 100004) == (int)BattleDefine.SingleTowerInheritType.ActiveBullet)
                {
                    return;
                }
                isBulletBoard = true;
                int maxLife = (int)battlePvpProxy.GetMaxLife(groupIndex);
                lifeLimit = BattleHelper.CalPctValue(maxLife, GetInt("数值百分比"));
                BattleEventParam param = new BattleEventParam();
                param.groupIndex = groupIndex;
                param.callParam = new Func<BattleEventCallParam, int, long>(OnLifeChangeEvent);
                AddEvent(BattleDefine.Event.base_life_change, param);
            }
        }
        //弹板：计算数值，满足弹板条件执行
        long OnLifeChangeEvent(BattleEventCallParam _param, int eventType)
        {
            // Returns 0 when the base has no life left or the change is not a loss, so healing is
            // never counted.
            BattleEventBaseLifeChangeCallParam param = (BattleEventBaseLifeChangeCallParam)_param;
            if (param.value <= 0)
                return 0;
            if (param.diff >= 0)
            {
                return 0;
            }
            //地雷
            if (isMine)
            {
                // diff is negative here, so reduceLife falls. nowReduce is the positive loss not
                // yet turned into landmines.
                this.reduceLife += param.diff;
                //降血线
                long nowReduce = -reduceLife;
                if (nowReduce >= lifeLimit)
                {
                    // Only whole chunks are converted and the remainder is kept. Example: with
                    // lifeLimit 100 and a total loss of 250, times is 2, twice the "每降血补充地雷" count
                    // is requested, and reduceLife is left at -50.
                    int times = (int)IntMath.Divide(nowReduce, lifeLimit);
                    bool isAdd = AddStrategyFun(GetInt("每降血补充地雷") * times);
                    reduceLife += (lifeLimit * times);
                    // Energy is reported only if at least one unit was actually placed and this
                    // event is an energy source.
                    if (isAdd && isRampartStrategyRel)
                    {
                        battleEventCtrl.OnRampartStrategyRel(defenseId, groupIndex, triggerEnergy);
                    }
                }
            }
            else if (isBulletBoard)
            {
                //何种条件下弹板激活
                bool active = false;
                long? value = param.value;
                // Compares the current life value with lifeLimit. An unrecognised "条件判断" leaves
                // active false, so the board never activates.
                switch (GetString("条件判断"))
                {
                    case "大于":
                        active = value > lifeLimit;
                        break;
                    case "小于":
                        active = value < lifeLimit;
                        break;
                    case "等于":
                        active = value == lifeLimit;
                        break;
                }
                if (active)
                {
                    int num = GetInt("激活个数");
                    if (AddStrategyFun(num) && isRampartStrategyRel)
                    {
                        battleEventCtrl.OnRampartStrategyRel(defenseId, groupIndex, triggerEnergy);
                    }
                    // In single-tower mode the activation is saved under inherit key 100004, which
                    // makes OnAwake skip the bounce board setup in the next run.
                    if (isSingleTower)
                    {
                        battleTowerCtrl.SetTowerInheritData(100004, (int)BattleDefine.SingleTowerInheritType.ActiveBullet);
                    }
                    // Clearing the flag makes the activation happen once. Later life changes fall
                    // through and return 1 without effect.
                    isBulletBoard = false;
                }
            }
            return 1;
        }
        // 四星推进器6002021-步进变化的时候 判断是否是首次履带进入3星 且判断主角
        long OnChangeHeroStep234Event(BattleEventCallParam _param, int eventType)
        {
            // Guards run in order: same group, the hero came from a random merge, the hero exists
            // with the checked career, and the step is 3 for the first time. Any failed guard
            // returns 0 with no side effects.
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_param;
            //判断groupindex(标记是否是传送门)
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }
            //合成才产生效果
            if (param.drawSource != BattleDefine.HeroSource.RandomMerge)
            {
                return 0;
            }
            //英雄类型是否符合
            BattleHeroEntity hero = (BattleHeroEntity)battleEntityProxy.GetEntity(param.heroUnionId);
            if (hero == null || hero.GetConfigData().career != checkCareer)
            {
                return 0;
            }
            //判定是否首次
            if (param.newStep == 3 && !addStar3)
            {
                addStar3 = true;
            }
            else
            {
                return 0;
            }
            // defenseId here comes from the event param and shadows the field. For each strategy
            // entity of that defense owning skillId, a ready skill gets one extra repeat;
            // otherwise it is made releasable with SetCanRel(true, 0).
            int defenseId = ConfigUtils.GetParamInt(this.param, "defenseId");
            var skillEntitys = battleStrategyProxy.GetStrategyEntity(groupIndex, defenseId);
            foreach (BattleBaseEntity v in skillEntitys)
            {
                var skill = v.GetSkillById(skillId);
                if (skill != null)
                {
                    if (skill.CanRelease())
                    {
                        skill.ChangeOnceRepeatNum(1);
                    }
                    else
                    {
                        skill.SetCanRel(true, 0);
                    }
                }
            }
            return 1;
        }
        long OnChangeHeroStep34Event(BattleEventCallParam _param, int eventType)
        {
            // Same guards as OnChangeHeroStep234Event, but it fires separately on the first step 3
            // and the first step 4. Each time it requests addStrategyNum units.
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_param;
            //判断groupindex(标记是否是传送门)
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }
            //合成才产生效果
            if (param.drawSource != BattleDefine.HeroSource.RandomMerge)
            {
                return 0;
            }
            //英雄类型是否符合
            BattleHeroEntity hero = (BattleHeroEntity)battleEntityProxy.GetEntity(param.heroUnionId);
            if (hero == null || hero.GetConfigData().career != checkCareer)
            {
                return 0;
            }
            //判定是否首次
            if (param.newStep == 3 && !addStar3)
            {
                addStar3 = true;
            }
            else if (param.newStep == 4 && !addStar4)
            {
                addStar4 = true;
            }
            else
            {
                return 0;
            }
            //判断拿选项 生成地雷
            if (AddStrategyFun(addStrategyNum) && isRampartStrategyRel)
            {
                battleEventCtrl.OnRampartStrategyRel(defenseId, groupIndex, triggerEnergy);
            }
            return 1;
        }
        long OnChangeHeroStep4Event(BattleEventCallParam _param, int eventType)
        {
            // Reacts only to the first step 4 of a matching-career hero in this group. Unlike the
            // other step handlers, it does not check drawSource, so any source of the step change
            // counts.
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_param;
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }
            //英雄类型是否符合
            BattleHeroEntity hero = (BattleHeroEntity)battleEntityProxy.GetEntity(param.heroUnionId);
            if (hero == null || hero.GetConfigData().career != checkCareer)
            {
                return 0;
            }
            //判定是否首次
            if (param.newStep == 4 && !addStar4)
            {
                addStar4 = true;
            }
            else
            {
                return 0;
            }
            //判断拿选项 生成地雷
            if (AddStrategyFun(addStrategyNum) && isRampartStrategyRel)
            {
                battleEventCtrl.OnRampartStrategyRel(defenseId, groupIndex, triggerEnergy);
            }
            return 1;
        }

        long OnChangeHeroFirstStep3BaoRanEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_param;
            //判断groupindex(标记是否是传送门)
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }
            //合成才产生效果
            if (param.drawSource != BattleDefine.HeroSource.RandomMerge)
            {
                return 0;
            }
            //英雄类型是否符合
            BattleHeroEntity hero = (BattleHeroEntity)battleEntityProxy.GetEntity(param.heroUnionId);
            if (hero == null || hero.GetConfigData().career != checkCareer)
            {
                return 0;
            }
            //判定是否首次
            if (param.newStep == 3 && !addStar3)
            {
                addStar3 = true;
            }
            else
            {
                return 0;
            }
            // On the first merge to step 3, sets coolingTime to 0 on the first rampart skill
            // record of this group whose defenseId equals resetDefenseId.
            foreach (var v in battlePvpProxy.dicGroupIndexRampartSkillDatas[groupIndex])
            {
                if (v.defenseId == resetDefenseId)
                {
                    v.coolingTime = 0;
                    break;
                }
            }
            return 1;
        }
        //首次3星重置冷却时间
        long OnChangeHeroFirstStep3Event(BattleEventCallParam _param, int eventType)
        {
            // Same behaviour as OnChangeHeroFirstStep3BaoRanEvent, registered for the "炮塔" config.
            BattleEventChangeHeroStepCallParam param = (BattleEventChangeHeroStepCallParam)_param;
            //判断groupindex(标记是否是传送门)
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }
            //合成才产生效果
            if (param.drawSource != BattleDefine.HeroSource.RandomMerge)
            {
                return 0;
            }
            //英雄类型是否符合
            BattleHeroEntity hero = (BattleHeroEntity)battleEntityProxy.GetEntity(param.heroUnionId);
            if (hero == null || hero.GetConfigData().career != checkCareer)
            {
                return 0;
            }
            //判定是否首次
            if (param.newStep == 3 && !addStar3)
            {
                addStar3 = true;
            }
            else
            {
                return 0;
            }
            foreach (var v in battlePvpProxy.dicGroupIndexRampartSkillDatas[groupIndex])
            {
                if (v.defenseId == resetDefenseId)
                {
                    v.coolingTime = 0;
                    break;
                }
            }
            return 1;
        }
        //生成地雷或弹板
        bool AddStrategyFun(int num)
        {
            // Fills free grids in list order and returns true if at least one unit was created;
            // callers use this to decide whether to report energy.
            bool success = false;
            int defenseId = ConfigUtils.GetParamInt(param, "defenseId");
            var skillEntitys = battleStrategyProxy.GetStrategyEntity(groupIndex, defenseId);
            // Grids already holding a strategy entity of this defense are skipped. Example: grids
            // [10,11,12] with 11 occupied and num 2 gives new units on 10 and 12.
            Dictionary<int, bool> dic = new Dictionary<int, bool>();
            foreach (BattleBaseEntity v in skillEntitys)
            {
                dic[v.curGrid] = true;
            }
            int id = GetInt("单位ID");
            List<List<int>> skills = GetInt2DList("技能列表");
            foreach (int v in grids)
            {
                if (!dic.ContainsKey(v))
                {
                    // Each new unit gets its attributes, the skills from "技能列表" and every
                    // defense_up buff of the config, in that order.
                    var strategy = battleCtrl.CreateStrategy<BattleRampartStrategyEntity>(id, v, null, null, groupIndex, null, 0, true, defenseId);
                    strategy.InitAttr();
                    strategy.InitSkills(skills);
                    //机关强化
                    foreach (int desginationBuffId in this.config.defense_up_buffIds)
                    {
                        var mBuff = BuffBase.Create(desginationBuffId, strategy);
                    }

                    // Records the grid for unit 80003 so a later grid opening can move the
                    // landmine.
                    CheckAddLandmineStrategy(id, v, strategy.entityData.id);
                    num--;
                    success = true;
                }
                if (num <= 0)
                {
                    break;
                }
            }
            return success;
        }
        protected override OptResult OnExecute()
        {
            int groupIndex = this.groupIndex;
            int id = GetInt("单位ID");
            int durTime = GetInt("存活时间");
            //雷达存活时间增加配置 {雷达ID,每X个射手星级增加的时间,最大增加值}
            int increaseTime = GetInt("存活时间增加");
            // Survival time bonus. Each archer of the group at or above step "每射手星级" counts once,
            // and the bonus is min(count × "存活时间增加", "最大增加值"). Example: 3 archers with 2000 and a
            // maximum of 5000 give 5000.
            if (durTime != 0 && increaseTime != 0)
            {
                int perArcherStar = GetInt("每射手星级");
                int maxIncreaseVal = GetInt("最大增加值");
                // The hero list is borrowed from a pool and handed back once counting is done.
                List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heros);
                int starCount = 0;
                foreach (var v in heros)
                {
                    if (v.IsArcher() && v.entityData.step >= perArcherStar)
                    {
                        starCount++;
                    }
                }
                FindHeroEntityPool.Release(heros);

                if (starCount > 0)
                {
                    var increaseResultValue = math.min(starCount * increaseTime, maxIncreaseVal);
                    durTime = durTime + increaseResultValue;
                }
            }
            //抽地雷事件
            if (id == 80003)
            {
                // Created before any unit is placed, so CheckAddLandmineStrategy can record each
                // one.
                this.dicLandmineGrid = new Dictionary<int, int>();
                BattleEventParam param = new BattleEventParam
                {
                    groupIndex = groupIndex,
                    callParam = new Func<BattleEventCallParam, int, long>(OnOpenGridEvent)
                };
                AddEvent(BattleDefine.Event.open_grid, param);
            }
            List<List<int>> skills = GetInt2DList("技能列表");
            List<int> buffIds = GetIntList("BUFFIDS");
            List<int> offsets = GetIntList("位置偏移");
            int row = GetInt("排数");
            List<int> grids = this.grids;
            // defenseId is read from the event param here, not from the field set in OnAwake.
            int defenseId = ConfigUtils.GetParamInt(param, "defenseId");
            //宝石次数
            var unlockDic = battleTowerCtrl.towerInheritData;
            // For defense 2001 in single-tower mode, the saved values up to the first -1 replace
            // the grid list.
            if (isSingleTower && defenseId == 2001 && unlockDic.TryGetValue(defenseId, out var dyVal))
            {
                var tempGrids = new List<int>();//初始化宝石并没有处理，只能在这里重拾
                var dic = dyVal.GetIntLongDictionary();
                for (int i = 1; i <= dic.Count; i++)
                {
                    if (dic[i] == -1)
                    {
                        break;
                    }
                    tempGrids.Add((int)dic[i]);
                }
                grids = tempGrids;
            }

            // For defense 2002 in single-tower mode, each saved value packs a grid and a count:
            // 123005 gives grid 123 and count 5. addStrongBuff stays true only when saved data
            // exists.
            bool addStrongBuff = isSingleTower && defenseId == 2002;
            Dictionary<int, int> strongBuffDic = new Dictionary<int, int>();
            if (addStrongBuff)
            {
                if (addStrongBuff = unlockDic.TryGetValue(defenseId, out var dyVal2))
                {
                    grids = new List<int>();
                    var dic = dyVal2.GetIntLongDictionary();
                    for (int i = 1; i <= dic.Count; i++)
                    {
                        int count = (int)dic[i];
                        int grid = IntMath.Divide(count, 1000);
                        grids.Add(grid);
                        strongBuffDic[grid] = count % 1000;
                    }
                }
            }
            if (grids == null)
                return OptResult.True;
            List<BattleRampartStrategyEntity> strategys = new List<BattleRampartStrategyEntity>();
            for (int i = 0; i < grids.Count; i++)
            {
                int grid = grids[i];
                VInt3 offset = null;
                // offsets is indexed in step with grids, so it needs one entry per grid.
                if (offsets != null)
                {
                    offset = new VInt3(offsets[i], 0, 0);
                }
                // In cooperative mode, group 2 places units 80006 and 80001 on grid 156 and
                // mirrors the x offset.
                if (isCooperate && groupIndex == 2)
                {
                    if (id == 80006 || id == 80001)
                    {//参加合作时，镜面叠加在156格子
                        grid = 156;
                        if (offset != null)
                        {
                            offset = -offset;
                        }
                    }
                }
                var strategy = battleCtrl.CreateStrategy<BattleRampartStrategyEntity>(id, grid, null, null, groupIndex, offset, 0, true, defenseId);
                strategy.InitAttr();
                // row from "排数" is passed to skill setup here, unlike the top-up path in
                // AddStrategyFun.
                strategy.InitSkills(skills, row);
                if (durTime != 0)
                {
                    strategy.SetLastingTime(durTime);
                }
                //机关强化
                foreach (int desginationBuffId in this.config.defense_up_buffIds)
                {
                    var mBuff = BuffBase.Create(desginationBuffId, strategy);
                }

                if (buffIds != null)
                {
                    foreach (int buffId in buffIds)
                    {
                        var mBuff = BuffBase.Create(buffId, strategy);
                    }
                }
                if (isCooperate)
                {
                    var cooperateBuffIds = GetIntList("合作BUFFIDS");
                    if (cooperateBuffIds != null)
                    {
                        foreach (int buffId in cooperateBuffIds)
                        {
                            var mBuff = BuffBase.Create(buffId, strategy);
                        }
                    }
                }
                // A nonzero packed count overrides condition.count on passives 6004101 and 6004102
                // when the unit has them.
                if (addStrongBuff && strongBuffDic[grid] != 0)
                {
                    var passive = strategy.GetPassive(6004101);
                    if (passive != null)
                    {
                        passive.condition.count = strongBuffDic[grid];
                    }
                    var passive2 = strategy.GetPassive(6004102);
                    if (passive2 != null)
                    {
                        passive2.condition.count = strongBuffDic[grid];
                    }
                }
                List<BattleRampartStrategyEntity> parentStrategys;
                // When another event created this one with "parentStrategys" (see the
                // EventBase.Create below), the new unit is linked to those parent units.
                if ((parentStrategys = (List<BattleRampartStrategyEntity>)ConfigUtils.GetParamObject(param, "parentStrategys")) != null)
                {
                    strategy.SetParentStrategys(parentStrategys);
                }
                CheckAddLandmineStrategy(id, grid, strategy.entityData.id);
                strategys.Add(strategy);
            }
            // "电网事件" spawns a follow-up event. It receives this group, the units just created as
            // "parentStrategys", and the same defenseId.
            int powerId = GetInt("电网事件");
            if (powerId != 0)
            {
                EventBase.Create(powerId, new Dictionary<string, object>()
                {
                    { "groupIndex",groupIndex},
                    { "parentStrategys",strategys},
                    {"defenseId",ConfigUtils.GetParamInt(param,"defenseId")}
                });
            }

            if (isRampartStrategyRel)
            {
                // The condition holds for every defense except 3005, so placement reports energy
                // unless the defense is 3005.
                if (defenseId != 3005
                    || (defenseId == 1002 && row != 0))
                {
                    battleEventCtrl.OnRampartStrategyRel(defenseId, groupIndex, triggerEnergy);
                }
            }
            return OptResult.True;
        }
        long OnOpenGridEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventOpenGridCallParam param = (BattleEventOpenGridCallParam)_param;
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }
            // Every entry of grids equal to the opened grid is moved to the grid above it. The
            // work is done on a copy, which is then swapped in.
            int newGrid = battleLevelProxy.GetGridByDir(param.grid, BattleDefine.Dir.up);
            List<int> tempGrids = CloneUtils.Copytab(grids);
            for (int i = 0; i < grids.Count; i++)
            {
                if (grids[i] == param.grid)
                {
                    tempGrids[i] = newGrid;
                }
            }
            grids = tempGrids;
            // A landmine recorded on the opened grid jumps to the new grid through the "地雷跳跃" buff
            // with targetGrid, unless newGrid is 0 or the landmine is mid-release. The old grid
            // entry is removed either way.
            if (dicLandmineGrid.TryGetValue(param.grid, out var unionId))
            {
                var entity = battleEntityProxy.GetEntity(unionId);
                if (entity != null)
                {
                    bool isRelSkill = entity.IsState(BattleDefine.EntityState.rel_skill);
                    if (newGrid != 0 && !isRelSkill)
                    {
                        //生成跳跃BUFF
                        var dic = new Dictionary<string, object>() { { "targetGrid", newGrid } };
                        BuffBase.Create(GetInt("地雷跳跃"), entity, dic);
                        dicLandmineGrid[newGrid] = unionId;
                    }
                }
                dicLandmineGrid.Remove(param.grid);
            }
            return 1;
        }
        void CheckAddLandmineStrategy(int strategyId, int grid, int unionId)
        {
            // Only unit 80003 is tracked. The null check covers placements made before OnExecute
            // creates the map, or for other units.
            if (strategyId == 80003)
            {
                if (dicLandmineGrid != null)
                {
                    dicLandmineGrid[grid] = unionId;
                }
            }
        }
        protected override void OnDestroy()
        {
            // On destruction, spawns the "移除事件ID" event for this group when it is configured.
            int eventId = GetInt("移除事件ID");
            if (eventId != 0)
            {
                EventBase.Create(eventId, new Dictionary<string, object>(){
                    {"groupIndex",groupIndex}
                });
            }
        }
        //自动合成 核弹 间隔增加地雷
        protected override void OnUpdate(int delta)
        {
            // Counts down the refill wait by frame delta. On expiry, one refill is used,
            // landmineAddParams[1] units are requested, and the count is capped at grids.Count
            // before deciding whether to wait again. Example: a 3000 wait with delta 16 fires on
            // the 188th update.
            if (updateAddLandmineTime > 0)
            {
                updateAddLandmineTime -= delta;
                if (updateAddLandmineTime <= 0)
                {
                    updateAddLandmineTime = 0;
                    curAddLandmineTimes--;
                    AddStrategyFun(landmineAddParams[1]);
                    curLandmineCount = math.min(curLandmineCount + landmineAddParams[1], grids.Count);
                    CheckNeedUpdateAddLandmine();
                }
            }
        }
        //当前地雷缓存+补充数量<总地雷数量&&没有补充中的定时器&&补充次数大于0
        void CheckNeedUpdateAddLandmine()
        {
            // Starts a wait of landmineAddParams[0] only when a full refill fits, no timer is
            // running and refills remain. Example: with 5 grids, 3 mines and 2 per refill, 5 ≤ 5
            // starts the timer; with 4 mines it does not.
            if (curLandmineCount + landmineAddParams[1] <= grids.Count && updateAddLandmineTime == 0 && curAddLandmineTimes > 0)
            {
                updateAddLandmineTime = landmineAddParams[0];
            }
        }
        long OnRelSkillEvent(BattleEventCallParam _param, int eventType)
        {
            // Each release of the tracked skill counts as one landmine gone, which may start a
            // refill wait.
            curLandmineCount--;
            CheckNeedUpdateAddLandmine();
            return 1;
        }
        long OnRelPowerGridSkillEvent(BattleEventCallParam _param, int eventType)
        {
            // Reports energy on every release, with no placement needed.
            battleEventCtrl.OnRampartStrategyRel(defenseId, groupIndex, triggerEnergy);
            return 1;
        }
    }

    //能量槽技能
    /// <summary>
    /// 参数：groupIndex,经营基地群组.
    /// </summary>
    public class RampartStrategyRelEvent : EventBase
    {
        bool isCooperate;
        /// <summary>
        /// Starts from the group's value in dicGroupIndexWeaponEnergy and goes down by needEnergy
        /// for each paid round.
        /// </summary>
        int energy;//当前能量
        int needEnergy;//需要的能量
        List<int> roleAddBuffIds;//注入到主角上的buff
        int skillId;//关联技能
        int againProb;//再次释放概率
        int fullEffectId;
        int addEffectId;
        int strengthenCount;//强化的次数

        /// <summary>
        /// True from HandleAddBuff until OnRelSkillCompleteEvent finds energy short and removes the
        /// role buffs.
        /// </summary>
        bool isRunning;//技能buff释放中
        UnitEffect fullEffect;//能量满特效
        BattleRoleStrategyEntity roleStrategy;//主角
        GeometryEntitySkill relSkill;//技能
        UnitEffect addEffect;//能量添加特效
        int againSkillId;
        GeometryEntitySkill againSkill;//再次释放技能
        /// <summary>
        /// Set by a successful repeat roll. It is consumed when the main skill next completes,
        /// which makes againSkill releasable.
        /// </summary>
        bool needAgain;//需要再次释放
        Dictionary<int, int> dicMaxStategyTriggerEnergy;//当局机关的可触发次数,大于0都可以触发,0为不可触发
        public override void OnAwake()
        {
            isCooperate = battleProxy.IsCooperate();
            energy = battlePvpProxy.dicGroupIndexWeaponEnergy[groupIndex];
            needEnergy = GetInt("需要能量值");
            roleAddBuffIds = GetIntList("主角BUFFID");
            skillId = GetInt("技能ID");
            againProb = GetInt("再次释放概率");
            againSkillId = GetInt("再次技能ID");
            fullEffectId = GetInt("满能量特效ID");
            addEffectId = GetInt("充能特效ID");
            dicMaxStategyTriggerEnergy = new Dictionary<int, int>();
            this.strengthenCount = 1;
            needAgain = false;
            isRunning = false;
            //充能事件
            BattleEventParam param = new BattleEventParam
            {
                callParam = new Func<BattleEventCallParam, int, long>(OnRampartStrategyRelEvent),
            };
            // Each rampart_strategy_rel event charges the meter through OnRampartStrategyRelEvent.
            AddEvent(BattleDefine.Event.rampart_strategy_rel, param);
            roleStrategy = battleChessProxy.GetRoleStrategyEntity(groupIndex);
            // The full-energy effect is created once, bound to the role strategy, played, then
            // hidden. HandleFullEffect only toggles its visibility afterwards.
            fullEffect = new UnitEffect(groupIndex);
            fullEffect.SetConfig(fullEffectId);
            fullEffect.BindEntity(roleStrategy, false);
            fullEffect.Play();
            fullEffect.SetActive(false);

            ShowAddEffect();
            HandleFullEffect();
            relSkill = roleStrategy.GetSkillById(skillId);
            if (againSkillId != 0)
            {
                againSkill = roleStrategy.GetSkillById(againSkillId);
            }

            Dictionary<int, bool> dic = new Dictionary<int, bool>();
            dic[skillId] = true;
            if (againSkillId != 0)
            {
                dic[againSkillId] = true;
            }
            // Watches completions of skillId on the role strategy entity, to either pay for
            // another round or end the run.
            BattleEventParam skillCompleteParam = new BattleEventParam();
            skillCompleteParam.entityId = roleStrategy.entityData.id;
            skillCompleteParam.skillId = skillId;
            skillCompleteParam.callParam = new Func<BattleEventCallParam, int, long>(OnRelSkillCompleteEvent);
            AddEvent(BattleDefine.Event.rel_skill_complete, skillCompleteParam);
            // If the starting energy already covers the cost, the buffs are applied right away.
            if (energy >= needEnergy)
            {
                HandleAddBuff();
            }
        }

        private long OnRelSkillCompleteEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventRelSkillCompleteCallParam param = (BattleEventRelSkillCompleteCallParam)_param;
            // Checks run in order. A pending repeat after the main skill enables againSkill and
            // stops. When idle, a run starts if affordable. When running and affordable, the cost
            // is paid again and the repeat chance rolled, keeping the buffs. Otherwise the role
            // buffs are removed and the run ends.
            if (needAgain && param.skillId == skillId)//主技能释放完成，继续释放再次技能。
            {
                needAgain = false;
                againSkill.SetCanRel(true, 0);
                return 0;
            }

            if (!isRunning)
            {
                if (energy >= needEnergy)
                {
                    HandleAddBuff();
                }
                return 0;
            }
            if (energy >= needEnergy)
            {
                energy -= needEnergy;
                if (ExistsParams("再次释放概率"))//重复释放技能
                {
                    if (BattleHelper.ProbPctValue(againProb))
                    {
                        needAgain = true;
                    }
                }
                return 0;
            }
            foreach (int relskillbuffId in roleAddBuffIds)
            {
                BuffBase buff = roleStrategy.GetBuffById(relskillbuffId);
                if (buff != null)
                {
                    buff.SetRemove(true);
                }
            }
            HandleFullEffect();
            isRunning = false;
            return 0;
        }

        int GetFixTriggerEnery(BattleEventRampartStrategyRelCallParam param)
        {
            // Each defense may give at most its weapon_skin_max_trigger_energy per battle, loaded
            // on first use. Example: with a cap of 30 and triggers of 20, the first grant is 20,
            // the second 10, and later ones 0, which the caller ignores.
            if (!dicMaxStategyTriggerEnergy.ContainsKey(param.defenseId))
            {
                int energy = Game.BussinessData.DT.DefenseData.data_get_defense_base[param.defenseId].weapon_skin_max_trigger_energy;
                dicMaxStategyTriggerEnergy[param.defenseId] = energy;
            }
            int realValue = 0;
            if (dicMaxStategyTriggerEnergy[param.defenseId] >= param.triggerEnergy)
            {
                dicMaxStategyTriggerEnergy[param.defenseId] -= param.triggerEnergy;
                realValue = param.triggerEnergy;
            }
            else
            {
                realValue = dicMaxStategyTriggerEnergy[param.defenseId];
                dicMaxStategyTriggerEnergy[param.defenseId] = 0;
            }
            return realValue;
        }
        long OnRampartStrategyRelEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventRampartStrategyRelCallParam param = (BattleEventRampartStrategyRelCallParam)_param;
            // In cooperative mode, triggers from every group charge this meter; otherwise only
            // this group's own triggers count.
            if (!isCooperate && groupIndex != param.groupIndex)
            {
                return 0;
            }
            int triggerEnergy = GetFixTriggerEnery(param);
            if (triggerEnergy <= 0)
            {
                return 0;
            }
            energy += triggerEnergy;
            PrintUtils.LogFormat("机关充能 机关id：{0}  充能能量：{1} 总能量：{2}", param.defenseId, triggerEnergy, this.energy);

            ShowAddEffect();
            HandleFullEffect();

            //检查状态，当前释放不需要检查
            int relId = roleStrategy.GetStateInt(BattleDefine.EntityState.rel_skill);
            if (relId != 0 && skillId == relId)
            {
                return 0;
            }

            if (!isRunning && energy >= needEnergy)
            {
                HandleAddBuff();
            }
            return 0;
        }
        void HandleAddBuff()
        {
            // The cost is paid up front. The repeat chance is rolled with againProb only when
            // "再次释放概率" is configured, and then every "主角BUFFID" buff is created on the role
            // strategy.
            energy -= needEnergy;
            isRunning = true;
            if (ExistsParams("再次释放概率"))//重复释放技能
            {
                if (BattleHelper.ProbPctValue(againProb))
                {
                    needAgain = true;
                }
            }
            foreach (int relskillbuffId in roleAddBuffIds)
            {
                BuffBase buff = BuffBase.Create(relskillbuffId, roleStrategy);
            }
        }

        void HandleFullEffect()
        {
            // The full effect is visible exactly when energy covers needEnergy.
            if (energy >= needEnergy)
            {
                fullEffect.SetActive(true);
                return;
            }
            fullEffect.SetActive(false);
        }

        void ShowAddEffect()
        {
            // Each charge replaces the charge effect. The previous one is deleted before a new one
            // is bound to the role and played; nothing is shown when energy is 0 or below.
            if (energy <= 0)
            {
                return;
            }
            if (addEffect != null)
            {
                addEffect.DeleteMe();
                addEffect = null;
            }
            addEffect = new UnitEffect(groupIndex);
            addEffect.SetConfig(addEffectId);
            addEffect.BindEntity(roleStrategy, false);
            addEffect.Play();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
