/*
 * Evaluates a skill's configured precondition. IsComplete reads the condition name from the
 * parameter table and dispatches to the handler registered for that name in the constructor. Each
 * handler reads its own parameters from the same table and checks the skill's bound entity or the
 * battle state. The single Instance holds this registry and the entity, PvP and battle proxies. It
 * fetches the proxies when it is built, which happens on first use of the type.
 */
using Game.BussinessData;
using Game.Logic;
using System;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class SkillPreCond : BaseClass
    {
        BattleEntityProxy battleEntityProxy;
        BattlePvpProxy battlePvpProxy;
        BattleProxy battleProxy;
        /// <summary>
        /// Maps a condition name to its handler; every handler takes the skill and the raw
        /// parameter table.
        /// </summary>
        Dictionary<string, Func<GeometrySkillBase, Dictionary<string, DynamicValueInfo>, bool>> condHandles = new Dictionary<string, Func<GeometrySkillBase, Dictionary<string, DynamicValueInfo>, bool>>();
        public static SkillPreCond Instance = new SkillPreCond();

        private SkillPreCond()
        {
            condHandles["概率"] = Prob;
            condHandles["英雄星数"] = CheckHeroStep;
            condHandles["暴击率"] = Crit;
            condHandles["不移动"] = IsNotMove;
            condHandles["移动"] = IsMove;
            condHandles["没召唤"] = NotSummon;
            condHandles["动态概率"] = DynamicProb;
            condHandles["存在BUFF"] = ExistBuff;
            condHandles["城墙血量"] = CheckRampartHp;
            condHandles["距离城墙距离"] = RampartLength;
            condHandles["当前模型ID"] = CheckModel;

            if (battleEntityProxy == null)
            {
                battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            }

            if (battlePvpProxy == null)
            {
                battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            }

            if (battleProxy == null)
            {
                battleProxy = Facade.GetProxy<BattleProxy>();
            }
        }

        public bool IsComplete(GeometrySkillBase skill, Dictionary<string, DynamicValueInfo> preParam)
        {
            string condName = ConfigUtils.GetParamString(preParam, "条件");
            // A name with no registered handler counts as met, so it never blocks the skill.
            if (!condHandles.TryGetValue(condName, out Func<GeometrySkillBase, Dictionary<string, DynamicValueInfo>, bool> condFunc)) return true;
            return condFunc(skill, preParam);
        }

        /// <summary>
        /// Passes the configured 概率 value straight to Condition.Prob.
        /// </summary>
        bool Prob(GeometrySkillBase skill, Dictionary<string, DynamicValueInfo> preParam)
        {
            int prob = ConfigUtils.GetParamInt(preParam, "概率");
            return Condition.Prob(prob);
        }

        /// <summary>
        /// Counts heroes in both groups that are frozen or carry buff 82001812. It then takes the
        /// probability from the first [min, max, prob] row whose inclusive range holds that count;
        /// if no row matches, the probability is 0. For example, a count of 3 with rows [0,2,10]
        /// and [3,5,40] gives 40. A failed roll also calls ComputeCoolingTime on the skill.
        /// </summary>
        bool DynamicProb(GeometrySkillBase skill, Dictionary<string, DynamicValueInfo> preParam)
        {
            int groupIndex = skill.bindEntity.entityData.groupIndex;
            var oppGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
            int num = 0;
            int buffId = 82001812;
            // One pooled list serves both groups: it is cleared between them and released at the
            // end.
            var findList = FindEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, findList);
            foreach (var entity in findList)
            {
                if(entity.IsState(BattleDefine.EntityState.frozen) || entity.GetBuffById(buffId) != null)
				{
                    num++;
				}
            }
            findList.Clear();
            battleEntityProxy.GetHeroListByGroupIndex(oppGroupIndex, findList);
            foreach (var entity in findList)
            {
                if (entity.IsState(BattleDefine.EntityState.frozen) || entity.GetBuffById(buffId) != null)
                {
                    num++;
                }
            }
            FindEntityPool.Release(findList);

            var prob = 0;
            var data = ConfigUtils.GetParamIntArrayArray(preParam, "冰冻概率");
            foreach (var item in data)
            {
                if (num >= item[0] && num <= item[1])
                {
                    prob = item[2];
                    break;
                }
            }
            var result = Condition.Prob(prob);
            if (result == false)
            {
                skill.ComputeCoolingTime();
            }
            return result;
        }

        /// <summary>
        /// Passes when a roll from BattleHelper.Random(1, 1000) is at most the total crit
        /// attribute; with crit 250, rolls up to 250 pass. Crit of 0 or less always fails. The roll
        /// is drawn before that check, so the random sequence advances either way.
        /// </summary>
        bool Crit(GeometrySkillBase skill, Dictionary<string, DynamicValueInfo> preParam)
        {
            var selfCrit = skill.bindEntity.GetTotalAttr(BattleDefine.Attr.crit);
            var rand = BattleHelper.Random(1, 1000);
            if (selfCrit <= 0)
            {
                return false;
            }
            return rand <= selfCrit;
        }

        /// <summary>
        /// Compares the entity's step with 数值: 大于 means greater and 小于 means less. Any other 方式
        /// value fails.
        /// </summary>
        bool CheckHeroStep(GeometrySkillBase skill, Dictionary<string, DynamicValueInfo> preParam)
        {
            int num = ConfigUtils.GetParamInt(preParam, "数值");
            string way = ConfigUtils.GetParamString(preParam, "方式");
            if (way == "大于")
            {
                return skill.bindEntity.entityData.step > num;
            }
            else if (way == "小于")
            {
                return skill.bindEntity.entityData.step < num;
            }
            return false;
        }

        /// <summary>
        /// True while the entity is in the disable_move state; IsMove returns the opposite.
        /// </summary>
        bool IsNotMove(GeometrySkillBase skill, Dictionary<string, DynamicValueInfo> preParam)
        {
            return skill.bindEntity.IsState(BattleDefine.EntityState.disable_move);
        }

        bool IsMove(GeometrySkillBase skill, Dictionary<string, DynamicValueInfo> preParam)
        {
            return !skill.bindEntity.IsState(BattleDefine.EntityState.disable_move);
        }

        /// <summary>
        /// True when the entity has no summoned children; a null list counts as none.
        /// </summary>
        bool NotSummon(GeometrySkillBase skill, Dictionary<string, DynamicValueInfo> preParam)
        {
            var list = skill.bindEntity.GetSummonChildEntitys();
            return list == null || list.Count == 0;
        }
        /// <summary>
        /// Met when the entity currently carries the buff given by BUFFID.
        /// </summary>
        bool ExistBuff(GeometrySkillBase skill, Dictionary<string, DynamicValueInfo> preParam) {
            int buffId = ConfigUtils.GetParamInt(preParam, "BUFFID");
            return skill.bindEntity.GetBuffById(buffId) != null;
        }
        /// <summary>
        /// Takes the wall life of the entity's own side or of the enemy side, as IsMe decides, as
        /// an integer percentage of its maximum (4000 of 8000 gives 50). It compares that with 数值
        /// using the 判断 operator. An unrecognised operator yields false.
        /// </summary>
        bool CheckRampartHp(GeometrySkillBase skill, Dictionary<string, DynamicValueInfo> preParam)
        {
            int num = ConfigUtils.GetParamInt(preParam, "数值");
            int groupIndex = skill.bindEntity.entityData.groupIndex;
            long hp = 0;
            long maxHp = 0;
            if (battlePvpProxy.IsMe(groupIndex))
            {
                maxHp = battlePvpProxy.GetSelfMaxLife();
                hp = battlePvpProxy.GetSelfLife();
            }
            else
            {
                maxHp = battlePvpProxy.GetEnemyMaxLife();
                hp = battlePvpProxy.GetEnemyLife();
            }

            long result = IntMath.Divide(hp * 100, maxHp);
            bool flag = false;
            string way = ConfigUtils.GetParamString(preParam, "判断");
            if (way == "大于")
            {
                flag = result > num;

            }
            else if (way == "小于")
            {
                flag = result < num;

            }
            else if (way == "等于")
            {
                flag = result == num;

            }
            else if (way == "不等于")
            {
                flag = result != num;

            }
            else if (way == "大于等于")
            {
                flag = result >= num;

            }
            else if (way == "小于等于")
            {
                flag = result <= num;
            }
            return flag;
        }
        /// <summary>
        /// Mounted entities get their distance from the grid they stand on, through BattleProxy,
        /// and fail when curGrid is 0. Other entities use their own rampartLength. The comparison
        /// uses the same 判断 operators as CheckRampartHp.
        /// </summary>
        bool RampartLength(GeometrySkillBase skill, Dictionary<string, DynamicValueInfo> preParam)
        {
            int num = ConfigUtils.GetParamInt(preParam, "数值");
            var entity = skill.bindEntity;
            var result = entity.rampartLength;
            if (entity.entityData.isMount)
            {
                if (entity.curGrid == 0)
                {
                    return false;
                }
                result = battleProxy.GetRampartLength(entity.curGrid);
            }
            bool flag = false;
            string way = ConfigUtils.GetParamString(preParam, "判断");
            if (way == "大于")
            {
                flag = result > num;
            }
            else if (way == "小于")
            {
                flag = result < num;
            }
            else if (way == "等于")
            {
                flag = result == num;

            }
            else if (way == "不等于")
            {
                flag = result != num;
            }
            else if (way == "大于等于")
            {
                flag = result >= num;
            }
            else if (way == "小于等于")
            {
                flag = result <= num;
            }
            return flag;
        }

        /// <summary>
        /// Met only when the entity's model id equals 模型ID.
        /// </summary>
        bool CheckModel(GeometrySkillBase skill, Dictionary<string, DynamicValueInfo> preParam)
        {
            if(skill.bindEntity.modelId == ConfigUtils.GetParamInt(preParam, "模型ID"))
            {
                return true;
            }
            return false;
        }
    }
}
