/*
 * Applies configured changes to one or more of the bound entity's skills, either to their
 * parameters or to their behaviour-tree nodes, and can undo those changes when the buff is
 * removed. OnAwake picks the target skill ids. OnExecute then passes every config entry whose name
 * appears in HandlesEnum to ChangeSkillTree. ChangeSkillTree turns the config value into an
 * additive delta (changeValue) or a replacement object (setValue), applies it to the skill and
 * appends a record to skillParams. OnDestroy walks those records only if OnExecute got past its
 * validity check, and then either negates and restores the changes or clears them, depending on
 * which removal flag the config carries.
 */
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    //改变技能树上的属性
    public class ChangeSkillTreeBuff : BuffBase
    {
        /// <summary>
        /// Record of one parameter change on one skill, kept in skillParams so OnDestroy can undo
        /// exactly what was applied. It captures the same key and value objects that were handed to
        /// the skill.
        /// </summary>
        private class ChangeSkillTreeParam
        {
            public int skillId;
            /// <summary>
            /// Behaviour-tree ids read from "行为树ID". When not null, the setValue went to just these
            /// trees rather than to the skill as a whole.
            /// </summary>
            public List<int> skillTreeIds;
            public string paramName;
            public string key;
            /// <summary>
            /// Delta that was added to the skill parameter. It is an int or, for the permille type,
            /// a float. OnDestroy subtracts it again.
            /// </summary>
            public DynamicValueInfo changeValue;
            /// <summary>
            /// Object that was written in place of the old parameter value. It is null for pure
            /// delta types and for the node open and close branches.
            /// </summary>
            public DynamicValueInfo setValue;
            /// <summary>
            /// Object that was stored under key just before setValue replaced it. It is filled only
            /// on the whole-skill path, where no 行为树ID list is configured, and it is what "移除还原"
            /// puts back.
            /// </summary>
            public DynamicValueInfo lastSetValue;
        }
        /// <summary>
        /// Resolved handler for one config name: the skill parameter key that gets written and the
        /// way the config value is turned into a change.
        /// </summary>
        private class SkillTreeParam
        {
            public string key;
            public SkillTreeParamType type;
        }

        /// <summary>
        /// Picks the branch in ChangeSkillTree. changeValue and changePermilleValue produce
        /// additive deltas, setValue produces a replacement object, and special uses per-name code
        /// that may do either or act on the skill directly.
        /// </summary>
        private enum SkillTreeParamType
        {
            changeValue = 1, //改变数值
            changePermilleValue = 2, //改变千分比数值
            setValue = 3, //设置值
            special = 4, //特殊处理
        }
        #region CLASH_DATA
        /// <summary>
        /// Set at the end of OnExecute once the validity check has passed. OnDestroy returns at
        /// once while it is false, so a buff that never applied anything also never undoes
        /// anything.
        /// </summary>
        private bool isExcute;

        /// <summary>
        /// Special names that share one array rule: start from the skill's current int array and
        /// overwrite every index whose config entry is nonzero. Each name here also appears in
        /// HandlesEnum with the special type.
        /// </summary>
        private static readonly HashSet<string> dicParamKey=new HashSet<string>(){ "特效参数", "额外特效参数", "召唤物资源参数" , "概率目标参数" , "音效参数" , "行为树特效参数", "镰刀蛛","光棱塔折射目标数" , "毒液手臂参数", "攻速转伤害", "火柱参数", "红莲火柱参数" , "攻速转火球概率参数" };

        /// <summary>
        /// Maps a config parameter name to the skill parameter key it edits and to its handling
        /// type. OnExecute ignores config entries whose names are missing here. "飞行特效ID",
        /// "动态飞行特效ID" and "档位飞行特效ID" all write the same key, flyEffectId, by different routes.
        /// "英雄特殊索敌参数" sits among the special entries but is handled as setValue.
        /// </summary>
        private Dictionary<string, SkillTreeParam> HandlesEnum = new Dictionary<string, SkillTreeParam>() {
            { "循环次数",new SkillTreeParam(){key="loopNum",type=SkillTreeParamType. changeValue } },
            { "循环次数倍数",new SkillTreeParam(){key="loopNumMultiple",type=SkillTreeParamType. changeValue } },
            { "循环1次概率",new SkillTreeParam(){key="loopOneProb",type=SkillTreeParamType. changeValue } },
            { "穿透次数",new SkillTreeParam(){key="penetrateNum",type=SkillTreeParamType. changeValue } },
            { "穿透次数倍数",new SkillTreeParam(){key="penetrateNumMultiple",type=SkillTreeParamType. changeValue } },
            { "反弹次数",new SkillTreeParam(){key="reboundNum",type=SkillTreeParamType. changeValue } },
            { "弹射次数",new SkillTreeParam(){key="catapultNum",type=SkillTreeParamType. changeValue } },
            { "攻击次数",new SkillTreeParam(){key="atkNum",type=SkillTreeParamType. changeValue } },
            { "连击次数",new SkillTreeParam(){key="comboNum",type=SkillTreeParamType. changeValue } },
            { "连击1次概率1",new SkillTreeParam(){key="comboOneProb1",type=SkillTreeParamType. changeValue } },
            { "连击1次概率2",new SkillTreeParam(){key="comboOneProb2",type=SkillTreeParamType. changeValue } },
            { "距离",new SkillTreeParam(){key="distance",type=SkillTreeParamType. changeValue } },
            { "持续时间",new SkillTreeParam(){key="lastingTime",type=SkillTreeParamType. changeValue } },
            { "延迟删除时间",new SkillTreeParam(){key="delayRemoveTime",type=SkillTreeParamType. changeValue } },
            { "间隔攻击时间",new SkillTreeParam(){key="attackIntervalTime",type=SkillTreeParamType. changeValue } },
            { "旋转角度Y",new SkillTreeParam(){key="rotateY",type=SkillTreeParamType. changeValue } },
            { "旋转速度",new SkillTreeParam(){key="rotateSpeed",type=SkillTreeParamType. changeValue } },
            { "动作速度",new SkillTreeParam(){key="animSpeed",type=SkillTreeParamType. changeValue } },
            { "闪电链次数",new SkillTreeParam(){key="cryLinkNum",type=SkillTreeParamType. changeValue } },
            { "额外闪电链次数",new SkillTreeParam(){key="extraCryLinkNum",type=SkillTreeParamType. changeValue } },
            { "跳跃次数",new SkillTreeParam(){key="jumpNum",type=SkillTreeParamType. changeValue } },
            { "跳跃1次概率",new SkillTreeParam(){key="jumpOneProb",type=SkillTreeParamType. changeValue } },
            { "滚动次数",new SkillTreeParam(){key="runningNum",type=SkillTreeParamType. changeValue } },
            { "飞行模型缩放",new SkillTreeParam(){key="flyEntityScale",type=SkillTreeParamType. changeValue } },
            { "滚动缩放",new SkillTreeParam(){key="runningScale",type=SkillTreeParamType. changeValue } },
            { "滚动增伤千分比",new SkillTreeParam(){key="runningDmg",type=SkillTreeParamType. changeValue } },
            { "滚动增伤上限",new SkillTreeParam(){key="runningDmgMax",type=SkillTreeParamType. changeValue } },
            { "最小速度",new SkillTreeParam(){key="minSpeed",type=SkillTreeParamType. changeValue } },
            { "弹道概率",new SkillTreeParam(){key="bulletProb",type=SkillTreeParamType. changeValue } },
            { "弹道速度",new SkillTreeParam(){key="bulletSpeed",type=SkillTreeParamType. changeValue } },
            { "弹道速度固定值",new SkillTreeParam(){key="bulletFixSpeed",type=SkillTreeParamType. changeValue } },
            { "段数",new SkillTreeParam(){key="extraStep",type=SkillTreeParamType. changeValue } },
            { "停留时间",new SkillTreeParam(){key="delayLastingTime",type=SkillTreeParamType. changeValue } },
            { "风刃飞出",new SkillTreeParam(){key="windBladeFlyOut",type=SkillTreeParamType. changeValue } },
            { "实时持续时间",new SkillTreeParam(){key="nowLastingTime",type=SkillTreeParamType. changeValue } },
            { "飞行时间",new SkillTreeParam(){key="flyTime",type=SkillTreeParamType. changeValue } },
            { "毒液手臂千分比",new SkillTreeParam(){key="venomArmWidePerMil",type=SkillTreeParamType. changeValue } },
            { "被动触发次数",new SkillTreeParam(){key="passiveTriggerCount",type=SkillTreeParamType. changeValue } },
            { "轰击次数",new SkillTreeParam(){key="boomCount",type=SkillTreeParamType. changeValue } },
            { "飞行特效缩放",new SkillTreeParam(){key="flyEffectScale",type=SkillTreeParamType. changePermilleValue } },
            { "特效缩放",new SkillTreeParam(){key="effectScale",type=SkillTreeParamType. changePermilleValue } },
            { "特效缩放X",new SkillTreeParam(){key="effectScaleX",type=SkillTreeParamType. changePermilleValue } },
            { "特效缩放Y",new SkillTreeParam(){key="effectScaleY",type=SkillTreeParamType. changePermilleValue } },
            { "特效缩放Z",new SkillTreeParam(){key="effectScaleZ",type=SkillTreeParamType. changePermilleValue } },
            { "目标特效缩放",new SkillTreeParam(){key="targetEffectScale",type=SkillTreeParamType. changeValue } },
            { "实体特效ID",new SkillTreeParam(){key="staticEffectId",type=SkillTreeParamType. setValue } },
            { "飞行特效ID",new SkillTreeParam(){key="flyEffectId",type=SkillTreeParamType. setValue } },
            { "单次飞行特效ID",new SkillTreeParam(){key="oneFlyEffectId",type=SkillTreeParamType. setValue } },
            { "目标位置特效ID",new SkillTreeParam(){key="targetPosEffectId",type=SkillTreeParamType. setValue } },
            { "开始位置特效ID",new SkillTreeParam(){key="startPosEffectId",type=SkillTreeParamType. setValue } },
            { "消失特效ID",new SkillTreeParam(){key="hideEffectId",type=SkillTreeParamType. setValue } },
            { "LineRenderer特效ID",new SkillTreeParam(){key="lineRendererEffectId",type=SkillTreeParamType. setValue } },
            { "档位",new SkillTreeParam(){key="flyLv",type=SkillTreeParamType. setValue } },
            { "音效ID",new SkillTreeParam(){key="soundId",type=SkillTreeParamType. setValue } },
            { "目标位置音效ID",new SkillTreeParam(){key="targetPosSoundId",type=SkillTreeParamType. setValue } },
            { "受击特效ID",new SkillTreeParam(){key="hitEffectId",type=SkillTreeParamType. setValue } },
            { "受击音效ID",new SkillTreeParam(){key="hitSoundId",type=SkillTreeParamType. setValue } },
            { "移动终点特效ID",new SkillTreeParam(){key="moveEndEffectId",type=SkillTreeParamType. setValue } },
            { "闪电链特效ID",new SkillTreeParam(){key="cryLinkEffectId",type=SkillTreeParamType. setValue } },
            { "动画名字",new SkillTreeParam(){key="animName",type=SkillTreeParamType. setValue } },
            { "连击次数倍数",new SkillTreeParam(){key="comboNumMultiple",type=SkillTreeParamType. setValue } },
            { "持续时间倍数",new SkillTreeParam(){key="lastingTimeMultiple",type=SkillTreeParamType. setValue } },
            { "闪电链次数倍数",new SkillTreeParam(){key="cryLinkNumMultiple",type=SkillTreeParamType. setValue } },
            { "凤凰弹道",new SkillTreeParam(){key="isFenghuangBullect",type=SkillTreeParamType. setValue } },
            { "召唤单位ID",new SkillTreeParam(){key="summonBaseId",type=SkillTreeParamType. setValue } },
            { "单位开始特效",new SkillTreeParam(){key="unitStartEffectId",type=SkillTreeParamType. setValue } },
            { "单位结束特效",new SkillTreeParam(){key="unitEndEffectId",type=SkillTreeParamType. setValue } },
            { "折射穿透",new SkillTreeParam(){key="reflectPenetrate",type=SkillTreeParamType. setValue } },
            { "分裂技能ID",new SkillTreeParam(){key="splitSkillId",type=SkillTreeParamType. setValue } },
            { "落地特效ID",new SkillTreeParam(){key="downEffectId",type=SkillTreeParamType. setValue } },
            { "轨迹特效ID",new SkillTreeParam(){key="trackEffectId",type=SkillTreeParamType. setValue } },
            { "最后一段距离",new SkillTreeParam(){key="finalDistance",type=SkillTreeParamType. setValue } },
            { "目标优先类型",new SkillTreeParam(){key="setPriorityType",type=SkillTreeParamType. setValue } },
            { "二级目标优先类型",new SkillTreeParam(){key="setSecondPriorityType",type=SkillTreeParamType. setValue } },
            { "扩散毒数值",new SkillTreeParam(){key="spreadPoison",type=SkillTreeParamType. setValue } },
            { "大漠龙吟",new SkillTreeParam(){key="isZhaoYunSkin",type=SkillTreeParamType. setValue } },
            { "是否返回",new SkillTreeParam(){key="isReturn",type=SkillTreeParamType. setValue } },
            { "地震波召唤增加范围",new SkillTreeParam(){key="addShockWaveRange",type=SkillTreeParamType. setValue } },
            { "地震波增加最大范围",new SkillTreeParam(){key="maxAddShockWaveRange",type=SkillTreeParamType. setValue } },
            { "红莲轰击次数",new SkillTreeParam(){key="redDoomCount",type=SkillTreeParamType. setValue } },
            { "切换扫荡",new SkillTreeParam(){key="canSweep",type=SkillTreeParamType. setValue } },
            { "召唤物优先",new SkillTreeParam(){key="isSummonPriority",type=SkillTreeParamType. setValue } },
            { "附身控制怪物",new SkillTreeParam(){key="checkBeControlMonster",type=SkillTreeParamType. setValue } },
            { "手臂暴击率",new SkillTreeParam(){key="venomCrit",type=SkillTreeParamType. setValue } },
            { "共生体吞噬",new SkillTreeParam(){key="canDevour",type=SkillTreeParamType. setValue } },
            { "标记特效spineID",new SkillTreeParam(){key="venomEffectSpineID",type=SkillTreeParamType. setValue } },


            { "特效参数",new SkillTreeParam(){key="effectParam",type=SkillTreeParamType. special } },
            { "额外特效参数",new SkillTreeParam(){key="extraEffectParam",type=SkillTreeParamType. special } },
            { "召唤物资源参数",new SkillTreeParam(){key="summonResourceParam",type=SkillTreeParamType. special } },
            { "动态飞行特效ID",new SkillTreeParam(){key="flyEffectId",type=SkillTreeParamType. special } },
            { "档位飞行特效ID",new SkillTreeParam(){key="flyEffectId",type=SkillTreeParamType. special } },
            { "关闭结点",new SkillTreeParam(){key="closeNodes",type=SkillTreeParamType. special } },
            { "开启结点",new SkillTreeParam(){key="openNodes",type=SkillTreeParamType. special } },
            { "概率目标参数",new SkillTreeParam(){key="probTarget",type=SkillTreeParamType. special } },
            { "音效参数",new SkillTreeParam(){key="soundParam",type=SkillTreeParamType. special } },
            { "交错飞行特效ID",new SkillTreeParam(){key="interlaceFlyEffectIds",type=SkillTreeParamType. special } },
            { "实时循环次数",new SkillTreeParam(){key="realTimeLoopNum",type=SkillTreeParamType. special } },
            { "红鱼姬参数",new SkillTreeParam(){key="redFishParam",type=SkillTreeParamType. special } },
            { "行为树特效参数",new SkillTreeParam(){key="skillTreeEffectParam",type=SkillTreeParamType. special } },
            { "镰刀蛛",new SkillTreeParam(){key="probPosionTargetParam",type=SkillTreeParamType. special } },
            { "光棱塔折射目标数",new SkillTreeParam(){key="towerRefracteParam",type=SkillTreeParamType. special } },
            { "毒液手臂参数",new SkillTreeParam(){key="venomArmParam",type=SkillTreeParamType. special } },
            { "攻速转伤害",new SkillTreeParam(){key="atkSpeedToDmg",type=SkillTreeParamType. special } },
            { "火柱参数",new SkillTreeParam(){key="fireFixArg",type=SkillTreeParamType. special } },
            { "红莲火柱参数",new SkillTreeParam(){key="redFireFixArg",type=SkillTreeParamType. special } },
            { "攻速转火球概率参数",new SkillTreeParam(){key="atkSpeedToFireProbArg",type=SkillTreeParamType. special } },
            { "英雄特殊索敌参数",new SkillTreeParam(){key="heroSpecialTargetingParam",type=SkillTreeParamType. setValue } },
            { "轰击次数参数",new SkillTreeParam(){key="boomCountArg",type=SkillTreeParamType. special } },
        };

        /// <summary>
        /// Ids of the skills this buff edits, fixed in OnAwake. An id whose skill the entity does
        /// not have is skipped at execution time.
        /// </summary>
        private List<int> changeSkillIds;
        /// <summary>
        /// One record per applied parameter per skill, in application order. This list is the only
        /// source OnDestroy uses to undo changes.
        /// </summary>
        private List<ChangeSkillTreeParam> skillParams = new List<ChangeSkillTreeParam>();
        /// <summary>
        /// Divisor from "每龙魂层数". When it is 0, the dragon-count bonus in ChangeSkillTree is
        /// disabled, which also avoids dividing by zero.
        /// </summary>
        private int dragonNum;
        #endregion
        #region override
        public override void OnAwake()
        {
            // An explicit "技能ID" list takes priority. The fallback below is used only when that
            // list is absent.
            changeSkillIds = GetIntList("技能ID");
            // Read once here, so later config changes do not affect the divisor.
            dragonNum = GetInt("每龙魂层数", 0);
            if (changeSkillIds == null)//如果没有技能ID，默认是主技能
            {
                //兼容一个技能多棵技能树的情况
                changeSkillIds = GetIntList("额外主技能");
                // The fallback list may start from "额外主技能", and the entity's main skill is always
                // appended to it. With no extra skills configured, only the main skill is
                // targeted.
                if(changeSkillIds==null)
                  changeSkillIds = new List<int>();
                // The cast requires the bound entity to be a BattleHeroEntity whenever "技能ID" is
                // missing.
                changeSkillIds.Add(((BattleHeroEntity)bindEntity).GetConfigData().main_skillId);
            }
        }

        //改技能树
        protected override bool OnExecute()
        {
            // When the buff's validity condition fails for this entity, nothing is changed and
            // isExcute stays false. The method still returns true.
            if (!BuffValid.Instance.IsValid(this, config.valid_cond, new BuffValidParam() { entityId = bindEntity.entityData.id }))
            {
                return true;
            }
            // Outer loop over skills and inner loop over config entries, so each targeted skill
            // receives every handled parameter. A skill the entity lacks is skipped silently.
            foreach (var skillId in changeSkillIds)
            {
                GeometryEntitySkill skill = bindEntity.GetSkillById(skillId);
                if (skill != null)
                {
                    foreach (var kv in configParam)
                    {
                        string paramName = kv.Key;
                        if (HandlesEnum.TryGetValue(paramName, out var data))
                        {
                            // Each call handles one config name on one skill and normally appends
                            // one record to skillParams.
                            ChangeSkillTree(skill, paramName, data);
                        }
                    }
                }
            }
            // Marks that records may now exist, which enables undo in OnDestroy.
            isExcute = true;
            return true;
        }

        private void ChangeSkillTree(GeometryEntitySkill skill, string paramName, SkillTreeParam handleData)
        {
            // The same 行为树ID list is re-read for every parameter, so all setValue changes from
            // this buff go either to those trees or to the whole skill.
            List<int> skillTreeIds = ConfigUtils.GetParamIntArray(configParam, "行为树ID");
            int skillId = skill.skillId;
            string key = handleData.key;
            DynamicValueInfo changeValue = null;
            DynamicValueInfo setValue = null;
            // Safe lookup, because paramName comes from iterating configParam itself.
            DynamicValueInfo value = configParam[paramName];
            // Optional override of the raw config int. The three checks below run in order and a
            // later match replaces an earlier one, so the dragon-count rule wins over "修正数值",
            // which wins over the "弹道速度" rule.
            int? newValue = null;
            if (paramName == "弹道速度")
            {
                // Scales the bullet speed by "addNum", which defaults to 1. For example, a config
                // value of 300 with addNum 2 gives 600.
                int addNum = ConfigUtils.GetParamInt(param, "addNum", 1);
                newValue = value.GetInt() * addNum;
            }
            // Whenever "修正数值" is present, every handled parameter of this buff is multiplied by
            // "fixValue" (default 1), not only a specific one.
            if(ExistsParam("修正数值"))
            {
                int fixValue = ConfigUtils.GetParamInt(param, "fixValue", 1);
                newValue = value.GetInt() * fixValue;
            }
            // This check looks at whether the config holds "连击次数", not at the current paramName,
            // so the dragon bonus is added to each handled parameter. For example, a value of 5,
            // with 7 as the over count and dragonNum 3, adds the DivideFloor quotient of 7 and 3
            // to 5.
            if (ExistsParam("连击次数")&&dragonNum!=0)
            {
                int _num = (battlePvpProxy.GetDragonOverNum(bindEntity.entityData.id)).DivideFloor(dragonNum);
                newValue = value.GetInt()+_num;
            }

            // Plain delta: either a fresh int built from newValue or the config's own
            // DynamicValueInfo object.
            if (handleData.type == SkillTreeParamType.changeValue)//间接改数值
            {
                if (newValue != null)
                {
                    if (changeValue == null)
                        changeValue = new DynamicValueInfo();
                    changeValue.SetInt(newValue.Value);
                }
                else
                {
                    changeValue = value;
                }
            }
            else if (handleData.type == SkillTreeParamType.changePermilleValue)//间接改数值千分比
            {
                // Config ints are read as permille. For example, 200 becomes the float delta 0.2,
                // which ChangeSkillParamsFloat later adds.
                if (changeValue == null)
                    changeValue = new DynamicValueInfo();
                if (newValue != null)
                {
                    changeValue.SetFloat(newValue.Value * 0.001f);
                }
                else
                {
                    changeValue.SetFloat(value.GetInt() * 0.001f);
                }
            }
            else if (handleData.type == SkillTreeParamType.setValue)//间接设置值
            {
                // Replacement value: the adjusted int when one was computed, otherwise the config
                // object itself.
                if (newValue !=null)
                {
                    if (setValue == null)
                        setValue = new DynamicValueInfo();
                    setValue.SetInt(newValue.Value);
                }
                else
                {
                    setValue = value;
                }
            }
            else if (handleData.type == SkillTreeParamType.special)//特殊处理
            {
                // Builds the new array from the skill's current one, or an empty list when the key
                // is missing. A config entry of 0 keeps the existing value at its index, and any
                // other entry is written there. For example, current [3,4,5] with config [0,9]
                // gives 9 at index 1 and keeps the rest.
                if (dicParamKey.Contains(paramName))//只能加
                {
                    List<int> oldParam = skill.GetSkillParamsArrayInt(key) ?? new List<int>();
                    if (setValue == null)
                        setValue = new DynamicValueInfo();
                    setValue.SetArrayInt(CloneUtils.Copytab(oldParam));
                    for (int i = 0; i < value.GetArrayInt().Count; i++)
                    {
                        int increaseNum = value.GetArrayInt()[i];
                        if (increaseNum != 0)
                        {
                            setValue.SetArrayIntValue(i, increaseNum);
                        }
                    }
                }
                else if (paramName == "轰击次数参数")
                {
                    // Adds config entries scaled by "fixValue" onto the existing counts, and
                    // treats indexes beyond the current array as 0. For example, current [2] with
                    // config [1,3] and fixValue 2 writes 4 at index 0 and 6 at index 1.
                    List<int> oldParam = skill.GetSkillParamsArrayInt(key);
                    if (oldParam != null)
                        oldParam = CloneUtils.Copytab(oldParam);
                    else
                        oldParam = new List<int>();
                    setValue = new DynamicValueInfo(oldParam);
                    for (int i = 0; i < value.GetArrayInt().Count; i++)
                    {
                        int increaseNum = value.GetArrayInt()[i];
                        int oldNum = setValue.GetArrayInt().Count > i ? setValue.GetArrayInt()[i] : 0;
                        int fixValue = ConfigUtils.GetParamInt(param, "fixValue", 1);
                        setValue.SetArrayIntValue(i, oldNum + (increaseNum * fixValue));
                    }
                }
                else if (paramName == "红鱼姬参数")
                {
                    // An absent array starts as [0,0]. Each nonzero config entry is added to the
                    // value at the same index; zero entries leave that index unchanged.
                    List<int> oldParam = skill.GetSkillParamsArrayInt(key);//复用这条字段，所以可能为空
                    if (oldParam == null)
                    {
                        oldParam = new List<int>() { 0, 0 };
                    }
                    if (setValue == null)
                        setValue = new DynamicValueInfo();
                    setValue.SetArrayInt(CloneUtils.Copytab(oldParam));
                    List<int> newArrayInt = setValue.GetArrayInt();//超额的数据

                    for (int i = 0; i < value.GetArrayInt().Count; i++)
                    {
                        int addNum = value.GetArrayInt()[i];
                        if (addNum != 0)
                        {
                            int curNum = newArrayInt[i];
                            setValue.SetArrayIntValue(i, curNum + addNum);
                        }
                    }
                }
                else if (paramName == "档位飞行特效ID")
                {
                    // Uses the key mapped for "档位" to read the current level (default 1) and picks
                    // that 1-based entry from the config array. For example, level 2 selects the
                    // second id.
                    string _key = HandlesEnum["档位"].key;
                    int flyLv = skill.GetSkillParamsInt(_key, 1);
                    int changevalue = value.GetArrayInt()[flyLv - 1];
                    if (setValue == null)
                        setValue = new DynamicValueInfo();
                    setValue.SetInt(changevalue);
                    // Raises the flag that "动态飞行特效ID" checks, so later dynamic fly-effect changes
                    // are accepted only once this level branch has run on the skill.
                    skill.SetSkillParamsBool("dynamicFlyEffectId", true);
                }
                else if (paramName == "动态飞行特效ID")
                {
                    // Without the flag, setValue stays null and the record carries no change.
                    if (skill.ExistsSkillParams("dynamicFlyEffectId"))
                    {
                        setValue = value;
                    }
                }
                //关闭节点
                else if (paramName == "关闭结点")
                {
                    // Node flags are switched on the skill directly. No changeValue or setValue is
                    // produced, so the stored record holds nulls for both.
                    foreach (int _skillTreeId in value.GetArrayInt())
                    {
                        skill.SetSkillTreeNodeParams(_skillTreeId, false);
                    }
                }
                //开启节点
                else if (paramName == "开启结点")
                {
                    foreach (int _skillTreeId in value.GetArrayInt())
                    {
                        skill.SetSkillTreeNodeParams(_skillTreeId, true);
                    }
                }
                else if (paramName == "交错飞行特效ID")
                {
                    // Appends the configured id to the existing list, or starts a one-element list
                    // when none exists. Repeated applications keep growing the list.
                    List<int> oldParam = skill.GetSkillParamsArrayInt(key);
                    if (oldParam == null)
                    {
                        if (setValue == null)
                            setValue = new DynamicValueInfo();
                        setValue.SetArrayInt(new List<int>() { value.GetInt() });
                    }
                    else
                    {
                        List<int> newArrayInt = CloneUtils.Copytab(oldParam);
                        newArrayInt.Add(value.GetInt());
                        if (setValue == null)
                            setValue = new DynamicValueInfo();
                        setValue.SetArrayInt(newArrayInt);
                    }
                }
                else if (paramName == "实时循环次数")
                {
                    // Raises the loop cap on the live loop decorator, if the skill has one. The
                    // early return skips the record, so this change is never undone, and it also
                    // skips the "实时修改" and "行为树特效参数" steps below.
                    var decorator = skill.GetLoopDecorator();
                    if (decorator != null)
                    {
                        decorator.loopMaxNum += value.GetInt();
                    }
                    return;
                }
            }
            // lastSetValue is filled in below only on the whole-skill set path.
            var data = new ChangeSkillTreeParam()
            {
                skillId = skill.skillId,
                skillTreeIds = skillTreeIds,
                paramName = paramName,
                key = key,
                changeValue = changeValue,
                setValue = setValue,
            };
            // Applies the delta by type. A DynamicValueInfo that is neither int nor float is only
            // logged and leaves the parameter unchanged.
            if (changeValue != null)//间接改数值
            {
                if (changeValue.IsInt())
                {
                    skill.ChangeSkillParamsInt(key, changeValue.GetInt());
                }
                else if (changeValue.IsFloat())
                {
                    skill.ChangeSkillParamsFloat(key, changeValue.GetFloat());
                }
                else
                {
                    PrintUtils.LogError("存在其他类型");
                }
                // With "延迟实体时间", a lastingTime delta also extends the bound entity's own remaining
                // time, but only while that time is positive. For example, 1500 plus a delta of
                // 500 becomes 2000.
                if (ExistsParam("延迟实体时间") && key == "lastingTime")
                {
                    int nowLastingTime = bindEntity.lastingTime;
                    if (nowLastingTime > 0)//已经销毁
                    {
                        int newVal = nowLastingTime + changeValue.GetInt();
                        bindEntity.SetLastingTime(newVal);
                    }
                }
            }
            if (setValue != null)//间接设置值
            {
                // Tree-specific sets do not capture a previous value, so lastSetValue stays null
                // for these records.
                if (skillTreeIds != null)
                {
                    foreach (int skillTreeId in skillTreeIds)
                    {
                        skill.SetSkillTreeParams(skillTreeId, key, setValue);
                    }
                }
                else
                {
                    // Captures the previous object before overwriting it. OnDestroy uses it to
                    // restore the value and to match pending resets.
                    data.lastSetValue = skill.GetSkillParamsDynamicObject(key);
                    skill.SetSkillParamsObject(key, setValue);
                }
            }
            // Recorded even when both values are null, which happens for node open and close or a
            // dynamic fly effect that was not flagged.
            skillParams.Add(data);

            // Runs for each handled parameter whenever the config has a non-empty "实时修改". It
            // recomputes effect scale and effect resources for effects of this skill that are
            // already playing.
            if (!string.IsNullOrEmpty(ConfigUtils.GetParamString(configParam, "实时修改")))//临时特殊处理镰刀蛛...麻痹的,参数复用了
            {
                // Each axis starts at 1 and adds its own axis parameter, then the shared
                // effectScale. For example, effectScaleX 0.2 with effectScale 0.1 gives X 1.3 and
                // Y and Z 1.1 each.
                float effectScaleX = 1;
                float effectScaleY = 1;
                float effectScaleZ = 1;
                float effectScaleX_1 = skill.GetSkillParamsFloat("effectScaleX");
                float effectScaleY_1 = skill.GetSkillParamsFloat("effectScaleY");
                float effectScaleZ_1 = skill.GetSkillParamsFloat("effectScaleZ");
                float effectScale = skill.GetSkillParamsFloat("effectScale");
                if (effectScaleX_1 != 0)
                {
                    effectScaleX += effectScaleX_1;
                }
                if (effectScaleY_1 != 0)
                {
                    effectScaleY += effectScaleY_1;
                }
                if (effectScaleZ_1 != 0)
                {
                    effectScaleZ += effectScaleZ_1;
                }
                if (effectScale != 0)
                {
                    effectScaleX += effectScale;
                    effectScaleY += effectScale;
                    effectScaleZ += effectScale;
                }
                List<int> effectIds = skill.GetSkillParamsArrayInt("effectParam");
                List<int> extraEffectIds = skill.GetSkillParamsArrayInt("extraEffectParam");
                // The resource refresh is skipped when neither array exists, but the scale pass
                // below still runs.
                if (effectIds != null || extraEffectIds != null)
                {
                    //刷新特效资源
                    if (extraEffectIds != null)
                    {
                        if (effectIds == null)
                        {
                            // Base used when only extra effect parameters exist.
                            effectIds = new List<int>() { 1, 1, 1 };
                        }
                        else
                        {
                            effectIds = CloneUtils.Copytab(effectIds);
                        }
                        // Adds the extra entries index by index. Indexes past the base length are
                        // appended as 1 plus the extra. For example, base [2,1] with extra [1,0,3]
                        // gives [3,1,4].
                        for (int i = 0; i < extraEffectIds.Count; i++)
                        {
                            int checkKey = extraEffectIds[i];
                            if (effectIds.Count > i)
                            {
                                effectIds[i] = effectIds[i]+ checkKey;
                            }
                            else
                            {
                                effectIds.Add(1+ checkKey);
                            }
                        }
                    }
                    foreach (var kv in bindEntity.effectPlays)
                    {
                        EffectBase effect = kv.Value;
                        if (effect.skillId == skillId)
                        {
                            // Resolves the asset from hero base id, skill and parameter array. A
                            // result of 0 or the asset already loaded causes no reload. The cast
                            // assumes each matching effect is a UnitEffect.
                            int effectId = BattleUtils.GetEffectIdByParam(bindEntity.entityData.baseId, skillId, effectIds, effect.assetId);
                            if (effectId != 0 && effectId != effect.assetId)
                            {
                                string path = UtilsPath.GetSkillEffect(effectId);
                                ((UnitEffect)effect).ReloadEffect(path, effectId);
                            }
                        }
                    }
                }
                // Applies the computed scale to every playing effect of this skill, whether or not
                // it was reloaded.
                foreach (var kv in bindEntity.effectPlays)
                {
                    EffectBase effect = kv.Value;
                    if (effect.skillId == skillId)
                    {
                        effect.SetScale(effectScaleX, effectScaleY, effectScaleZ);
                    }
                }
            }

            if (paramName == "行为树特效参数")
            {
                // Reads up to three selector values. A missing or zero entry counts as 1, so [2,0]
                // selects 2, 1, 1.
                List<int> commomList = skill.GetSkillParamsArrayInt(key);
                // Looks up a preset table for the hero's base id and skill. When that skill has an
                // entry, the innermost dictionary's int parameters are written directly onto the
                // skill and are not recorded for undo.
                if (BattleDefine.HeroParamsSkillTreeParams[bindEntity.entityData.baseId].TryGetValue(skillId, out Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<string, int>>>> dic))
                {
                    int type1 = 0;
                    int type2 = 0;
                    int type3 = 0;
                    if (commomList.Count == 0 || commomList[0] == 0) { type1 = 1; }
                    else { type1 = commomList[0]; }

                    if (commomList.Count <= 1 || commomList[1] == 0) { type2 = 1; }
                    else { type2 = commomList[1]; }

                    if (commomList.Count <= 2 || commomList[2] == 0) { type3 = 1; }
                    else { type3 = commomList[2]; }
                    // The first two levels are indexed directly; only the third is checked with
                    // TryGetValue.
                    if (dic[type1][type2].TryGetValue(type3, out Dictionary<string, int> dicData))
                    {
                        foreach (var kw in dicData)
                        {
                            string setKey = kw.Key;
                            int setVal = kw.Value;
                            skill.SetSkillParamsInt(setKey, setVal);
                        }
                    }
                }
            }
        }

        //移除技能树作用
        protected override void OnDestroy()
        {
            // Nothing was applied when the validity check failed or OnExecute never ran.
            if (!isExcute)
                return;
            // "移除还原" reverses each record. "移除清理" zeroes or clears instead. With neither flag, the
            // changes stay on the skill.
            if (ExistsParam("移除还原"))
            {
                // "直接加减" switches set values to arithmetic undo by subtracting the configured
                // array, instead of restoring stored objects.
                bool allowSetIntArrayMebStrAdd = GetBool("直接加减");
                foreach (var skillParam in skillParams)
                {
                    GeometryEntitySkill skill = bindEntity.GetSkillById(skillParam.skillId);
                    if (skill != null)
                    {
                        string paramName = skillParam.paramName;
                        string key = skillParam.key;
                        DynamicValueInfo changeValue = skillParam.changeValue;
                        DynamicValueInfo setValue = skillParam.setValue;
                        DynamicValueInfo lastSetValue = skillParam.lastSetValue;
                        // The negation mirrors the apply step: int deltas are subtracted as ints
                        // and float deltas as floats.
                        if (changeValue != null)
                        {
                            if (changeValue.IsInt())
                            {
                                skill.ChangeSkillParamsInt(key, -changeValue.GetInt());
                                // For this specific buff id and the extraStep key, the undo also
                                // calls ChangeDragonEffect(true) on another buff looked up by a
                                // fixed id, if the entity has it.
                                if (key == "extraStep" && buffId == 1270151)
                                {
                                    AmplifyDmgBuff amplifyDmgBuff = (AmplifyDmgBuff)bindEntity.GetBuffById(1270011);
                                    if (amplifyDmgBuff != null) amplifyDmgBuff.ChangeDragonEffect(true);
                                }
                            }
                            else if (changeValue.IsFloat())
                            {
                                skill.ChangeSkillParamsFloat(key, -changeValue.GetFloat());
                            }
                            else
                            {
                                PrintUtils.LogError("存在其他类型");
                            }
                        }
                        if (setValue != null)
                        {
                            if (allowSetIntArrayMebStrAdd)//按配置值倒推移除
                            {
                                // Subtracts each configured entry from the array the skill returns
                                // for the key, index by index.
                                List<int> changevalue = GetIntList(paramName);
                                List<int> oldparam = skill.GetSkillParamsArrayInt(key);
                                for (int i = 0; i < changevalue.Count; i++)
                                {
                                    int num = changevalue[i];
                                    oldparam[i] -= num;
                                }
                            }
                            else if (skill.GetSkillParamsObject(key) == setValue)
                            {
                                // This buff's value is still on top, so the previous object is put
                                // back. The loop below then unwinds pending resets. For example,
                                // buff A sets v1 over v0 and buff B sets v2 over v1. A is removed
                                // first and queues (v1→v0). When B is removed, B restores v1, then
                                // the queued entry matches v1 and restores v0.
                                skill.SetSkillParamsObject(key, lastSetValue);
                                List<WaitResetSkillTreeParamsElement> waitResetParams = skill.GetWaitResetSkillTreeParams();
                                bool isLoop = true;//避免有闪烁
                                // Repeats until no pending entry matches the value just restored,
                                // so chains of any length unwind in one pass. The break restarts
                                // the scan after each RemoveAt, so no indexes are skipped.
                                while (isLoop)
                                {
                                    isLoop = false;
                                    for (int i = 0; i < waitResetParams.Count; i++)
                                    {
                                        var waitResetParamsItem = waitResetParams[i];
                                        if (waitResetParamsItem.key == key && waitResetParamsItem.value == lastSetValue)
                                        {
                                            skill.SetSkillParamsObject(key, waitResetParamsItem.lastSetValue);
                                            lastSetValue = waitResetParamsItem.lastSetValue;
                                            waitResetParams.RemoveAt(i);
                                            isLoop = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A later set covers this one, so the restore is queued. It runs
                                // when the covering value is removed through the branch above.
                                skill.AddWaitResetSkillTreeParams(key, setValue, lastSetValue);
                            }

                            // After the set value is handled, node flags listed under "开启结点" are
                            // reset to null.
                            switch (paramName)
                            {
                                case "开启结点":
                                    foreach (int _skillTreeId in ConfigUtils.GetParamIntArray(configParam, paramName))
                                    {
                                        skill.SetSkillTreeNodeParams(_skillTreeId,null);
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            else if (ExistsParam("移除清理"))
            {
                // Cleanup mode: deltas are subtracted as ints, and set values are cleared rather
                // than restored.
                foreach (var skillParam in skillParams)
                {
                    GeometryEntitySkill skill = bindEntity.GetSkillById(skillParam.skillId);
                    if (skill != null)
                    {
                        string paramName = skillParam.paramName;
                        string key = skillParam.key;
                        DynamicValueInfo changeValue = skillParam.changeValue;
                        DynamicValueInfo setValue = skillParam.setValue;
                        if (changeValue != null)
                        {
                            skill.ChangeSkillParamsInt(key, -changeValue.GetInt());
                        }
                        if (setValue != null)
                        {
                            // For "特效参数", only the indexes this buff's config touched with a
                            // nonzero entry are zeroed, and the other entries are kept. For
                            // example, current [3,9,5] with config [0,7] becomes [3,0,5].
                            if (paramName == "特效参数")
                            {
                                List<int> changevalue = ConfigUtils.GetParamIntArray(configParam, paramName);

                                List<int> oldparam = skill.GetSkillParamsArrayInt(key) ?? new List<int>();
                                DynamicValueInfo newValue = new DynamicValueInfo();
                                newValue.SetArrayInt(CloneUtils.Copytab(oldparam));
                                for (int i = 0; i < changevalue.Count; i++)
                                {
                                    if (changevalue[i] != 0)
                                    {
                                        newValue.SetArrayIntValue(i, 0);
                                    }
                                }
                                skill.SetSkillParamsObject(key, newValue);
                            }
                            else
                            {
                                // Every other set parameter is cleared to null, whatever value lay
                                // under it before.
                                skill.SetSkillParamsObject(key, null);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
